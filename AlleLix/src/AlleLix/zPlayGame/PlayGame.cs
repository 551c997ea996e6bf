/*
 * Numbers the entries of eight enums from zero with no gaps. OJ_Channel is the largest, with 55
 * entries from 0 to 54. Proj names seven entries, one for each OJ_ enum's suffix.
 */
namespace AlleLix.zPlayGame
{
	public enum OJ_BuyWin
	{
		black	= 0,
		buying	= 1,
		CancelBt	= 2,
		BuyBt	= 3
	}
	public enum OJ_Channel
	{
		banner_tail	= 0,
		distance	= 1,
		limit	= 2,
		speed	= 3,
		STAGEICON	= 4,
		LimitTime1	= 5,
		LimitTime2	= 6,
		LimitTime3	= 7,
		SpeedTime1	= 8,
		SpeedTime2	= 9,
		/// <summary>
		/// Numbered runs sit at fixed offsets: DistN is N + 9 and DistCnt0N is N + 18, so Dist3 is
		/// 12 and DistCnt03 is 21.
		/// </summary>
		Dist1	= 10,
		Dist2	= 11,
		Dist3	= 12,
		Dist4	= 13,
		Dist5	= 14,
		Dist6	= 15,
		banner	= 16,
		newrecord_text	= 17,
		TimeEnd	= 18,
		DistCnt01	= 19,
		DistCnt02	= 20,
		DistCnt03	= 21,
		DistCnt04	= 22,
		DistCnt05	= 23,
		meter_text	= 24,
		StageNum1	= 25,
		StageNum2	= 26,
		StageNum3	= 27,
		black	= 28,
		Pause	= 29,
		Pause_Img	= 30,
		AddSec	= 31,
		Stage	= 32,
		StagN01	= 33,
		StagN02	= 34,
		StagN03	= 35,
		but_left	= 36,
		but_jump	= 37,
		but_right	= 38,
		notail	= 39,
		lowspeed	= 40,
		speeddown_message	= 41,
		/// <summary>
		/// Each BufN_Item is BufN + 3, so Buf2 is 43 and Buf2_Item is 46.
		/// </summary>
		Buf1	= 42,
		Buf2	= 43,
		Buf3	= 44,
		Buf1_Item	= 45,
		Buf2_Item	= 46,
		Buf3_Item	= 47,
		timeup	= 48,
		speeddown	= 49,
		Speed1	= 50,
		Speed2	= 51,
		Time1	= 52,
		Time2	= 53,
		LengthItem	= 54
	}
	public enum OJ_GameOver
	{
		BtNext	= 0,
		BtReplay	= 1,
		BtSelect	= 2,
		gameover	= 3,
		chain1	= 4,
		chain2	= 5,
		charge	= 6,
		buy_icon	= 7,
		NUM1	= 8,
		NUM2	= 9,
		Bonus	= 10,
		tail1	= 11,
		tail2	= 12,
		txSelect01	= 13,
		txRetry	= 14,
		txnext	= 15
	}
	public enum OJ_GetItemView
	{
		/// <summary>
		/// foxtail_letter0N is N - 1 here, unlike OJ_BuyItem in AlleLix.zItemStart, where
		/// foxtail_letter01 is 12. The unnumbered foxtail_letter comes last at 7.
		/// </summary>
		foxtail_letter01	= 0,
		foxtail_letter02	= 1,
		foxtail_letter03	= 2,
		foxtail_letter04	= 3,
		foxtail_letter05	= 4,
		foxtail_letter06	= 5,
		foxtail_letter07	= 6,
		foxtail_letter	= 7
	}
	public enum OJ_Loading
	{
		black	= 0,
		loading	= 1
	}
	public enum OJ_RatingWin
	{
		black	= 0,
		MsgBox	= 1,
		BtCancel	= 2,
		BtOk	= 3,
		txText	= 4,
		txOk	= 5,
		txCancel	= 6
	}
	public enum OJ_StageClear
	{
		story_result	= 0,
		txLeaveTime	= 1,
		txGetCoin	= 2,
		txClearPoint	= 3,
		txTotalGetGold	= 4,
		txLeaveTime01	= 5,
		txLeaveTime02	= 6,
		txLeaveTime03	= 7,
		txLeaveTime04	= 8
	}
	public enum Proj
	{
		GameOver	= 0,
		StageClear	= 1,
		Channel	= 2,
		GetItemView	= 3,
		Loading	= 4,
		BuyWin	= 5,
		RatingWin	= 6
	}
}
