/*
 * Gives fixed integer values to named entries: 0 to 42 in OJ_GameResult and 0 in Proj, with each
 * enum counting up by one from zero with no gaps.
 */
namespace AlleLix.zGameResult
{
	public enum OJ_GameResult
	{
		black	= 0,
		Panel	= 1,
		txLastPoint	= 2,
		/// <summary>
		/// The value is 11 minus the digit, so innerA8 is 3 and innerA0 is 11.
		/// </summary>
		innerA8	= 3,
		innerA7	= 4,
		innerA6	= 5,
		innerA5	= 6,
		innerA4	= 7,
		innerA3	= 8,
		innerA2	= 9,
		innerA1	= 10,
		innerA0	= 11,
		txBestPoint	= 12,
		princess	= 13,
		letsrun_fox	= 14,
		Title	= 15,
		rtReplay	= 16,
		rtMain	= 17,
		txGold	= 18,
		item_icon1	= 19,
		item_icon2	= 20,
		x	= 21,
		NUM1	= 22,
		x2	= 23,
		NUM2	= 24,
		innerB8	= 25,
		innerB7	= 26,
		innerB6	= 27,
		innerB5	= 28,
		innerB4	= 29,
		innerB3	= 30,
		innerB2	= 31,
		innerB1	= 32,
		innerB0	= 33,
		txText	= 34,
		gpgp	= 35,
		txSaveCoin	= 36,
		txRank	= 37,
		txReady	= 38,
		txGetGoild	= 39,
		txLast	= 40,
		txBest	= 41,
		gamecenterIcon	= 42
	}
	public enum Proj
	{
		GameResult	= 0
	}
}
