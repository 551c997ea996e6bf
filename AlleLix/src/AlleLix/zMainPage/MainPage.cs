/*
 * Assigns zero-based, gapless integer values to the entries of seventeen enums. GP_ReBox2 and
 * GP_ReEditBox hold nine-entry runs whose trailing digit counts down while the value counts up.
 * OJ_Channel, OJ_FirstBackup and OJ_FirstTimeReg repeat such runs at other offsets. Group names
 * four entries matching the GP_ enum suffixes, and Proj names eleven entries matching the OJ_ enum
 * suffixes.
 */
namespace AlleLix.zMainPage
{
	public enum GP_ReBox
	{
		innerB	= 0
	}
	/// <summary>
	/// The value is 8 minus the digit, so innerB8 is 0 and innerB0 is 8. GP_ReEditBox uses the same
	/// layout for its innerA entries.
	/// </summary>
	public enum GP_ReBox2
	{
		innerB8	= 0,
		innerB7	= 1,
		innerB6	= 2,
		innerB5	= 3,
		innerB4	= 4,
		innerB3	= 5,
		innerB2	= 6,
		innerB1	= 7,
		innerB0	= 8
	}
	public enum GP_ReEditBox
	{
		innerA8	= 0,
		innerA7	= 1,
		innerA6	= 2,
		innerA5	= 3,
		innerA4	= 4,
		innerA3	= 5,
		innerA2	= 6,
		innerA1	= 7,
		innerA0	= 8
	}
	public enum GP_RegText
	{
		txText	= 0
	}
	/// <summary>
	/// Values come from the initializers, not from declaration order: RegText is 0 here even though
	/// GP_RegText is declared last of the four GP_ enums.
	/// </summary>
	public enum Group
	{
		RegText	= 0,
		ReBox	= 1,
		ReBox2	= 2,
		ReEditBox	= 3
	}
	public enum OJ_Channel
	{
		button01	= 0,
		button02	= 1,
		button03	= 2,
		button04	= 3,
		btn_info	= 4,
		maintitle	= 5,
		present	= 6,
		Adbanner	= 7,
		ItemCount	= 8,
		MessageCnt	= 9,
		tiny_roulette	= 10,
		RouletteCount	= 11,
		txRCnt	= 12,
		btn_home	= 13,
		/// <summary>
		/// These have the same names as GP_ReBox2 but are offset by 14. innerB8 is 14 here and 0
		/// there, so a number taken from one enum needs adjusting before it can be used with the
		/// other.
		/// </summary>
		innerB8	= 14,
		innerB7	= 15,
		innerB6	= 16,
		innerB5	= 17,
		innerB4	= 18,
		innerB3	= 19,
		innerB2	= 20,
		innerB1	= 21,
		innerB0	= 22,
		checkbutton	= 23,
		SoundOFF	= 24,
		txButton1	= 25,
		txButton2	= 26,
		txButton3	= 27,
		txButton4	= 28,
		foxtailsmalltitle	= 29,
		rtChartor	= 30
	}
	public enum OJ_Dev
	{
		black	= 0,
		EventPage	= 1
	}
	/// <summary>
	/// Ninety entries, 0 to 89, fall in nine-entry runs whose digit counts down. Each entry's value
	/// is its run's last value minus the digit: inner1A8 is 9 - 8 = 1, innerB25 is 27 - 5 = 22 and
	/// nblack3 is 60 - 3 = 57.
	/// </summary>
	public enum OJ_FirstBackup
	{
		black	= 0,
		inner1A8	= 1,
		inner1A7	= 2,
		inner1A6	= 3,
		inner1A5	= 4,
		inner1A4	= 5,
		inner1A3	= 6,
		inner1A2	= 7,
		inner1A1	= 8,
		inner1A0	= 9,
		innerA8	= 10,
		innerA7	= 11,
		innerA6	= 12,
		innerA5	= 13,
		innerA4	= 14,
		innerA3	= 15,
		innerA2	= 16,
		innerA1	= 17,
		innerA0	= 18,
		innerB28	= 19,
		innerB27	= 20,
		innerB26	= 21,
		innerB25	= 22,
		innerB24	= 23,
		innerB23	= 24,
		innerB22	= 25,
		innerB21	= 26,
		innerB20	= 27,
		innerB38	= 28,
		innerB37	= 29,
		innerB36	= 30,
		innerB35	= 31,
		innerB34	= 32,
		innerB33	= 33,
		innerB32	= 34,
		innerB31	= 35,
		innerB30	= 36,
		txText	= 37,
		txArgee	= 38,
		edEmail	= 39,
		edNickName	= 40,
		ok	= 41,
		cancel	= 42,
		eblack8	= 43,
		eblack7	= 44,
		eblack6	= 45,
		eblack5	= 46,
		eblack4	= 47,
		eblack3	= 48,
		eblack2	= 49,
		eblack1	= 50,
		eblack0	= 51,
		nblack8	= 52,
		nblack7	= 53,
		nblack6	= 54,
		nblack5	= 55,
		nblack4	= 56,
		nblack3	= 57,
		nblack2	= 58,
		nblack1	= 59,
		nblack0	= 60,
		ReBox	= 61,
		txNic	= 62,
		txEmail	= 63,
		txEmailDetail	= 64,
		txNickDetail	= 65,
		checkbutton	= 66,
		rtScroll	= 67,
		inner_b48	= 68,
		inner_b47	= 69,
		inner_b46	= 70,
		inner_b45	= 71,
		inner_b44	= 72,
		inner_b43	= 73,
		inner_b42	= 74,
		inner_b41	= 75,
		inner_b40	= 76,
		inner_nB48	= 77,
		inner_nB47	= 78,
		inner_nB46	= 79,
		inner_nB45	= 80,
		inner_nB44	= 81,
		inner_nB43	= 82,
		inner_nB42	= 83,
		inner_nB41	= 84,
		inner_nB40	= 85,
		txsup	= 86,
		txSupDetail	= 87,
		edSupport	= 88,
		txDetail	= 89
	}
	public enum OJ_FirstScroll
	{
		txAtext	= 0
	}
	/// <summary>
	/// Many names here also appear in OJ_FirstBackup with other values, such as edEmail at 3 here
	/// and 39 there.
	/// </summary>
	public enum OJ_FirstTimeReg
	{
		black	= 0,
		Img36	= 1,
		ReBox2	= 2,
		edEmail	= 3,
		ok	= 4,
		cancel	= 5,
		nblack8	= 6,
		nblack7	= 7,
		nblack6	= 8,
		nblack5	= 9,
		nblack4	= 10,
		nblack3	= 11,
		nblack2	= 12,
		nblack1	= 13,
		nblack0	= 14,
		txNic	= 15,
		txNickDetail	= 16,
		checkbutton	= 17,
		inner_b48	= 18,
		inner_b47	= 19,
		inner_b46	= 20,
		inner_b45	= 21,
		inner_b44	= 22,
		inner_b43	= 23,
		inner_b42	= 24,
		inner_b41	= 25,
		inner_b40	= 26,
		txsup	= 27,
		txSupDetail	= 28,
		txDetail	= 29,
		LevelUp_wing	= 30,
		ReEditBox	= 31,
		edNickName	= 32,
		ReEditBox2	= 33,
		edSupport	= 34,
		LevelUp_wing2	= 35,
		txCancel	= 36,
		txOk	= 37,
		txOption	= 38
	}
	public enum OJ_FreeAd
	{
		bigbut	= 0,
		grapeicon	= 1,
		txGrapes	= 2
	}
	public enum OJ_Help
	{
		PackObject	= 0,
		back	= 1
	}
	/// <summary>
	/// This shares its type name with OJ_Loading in other namespaces but has six more entries.
	/// Importing two of those namespaces with using makes the bare name ambiguous, so code that
	/// does so must qualify it.
	/// </summary>
	public enum OJ_Loading
	{
		black	= 0,
		loading	= 1,
		txLoading01	= 2,
		txLoading02	= 3,
		txLoading03	= 4,
		txLoadingdx01	= 5,
		txLoadingdx02	= 6,
		txLoadingdx03	= 7
	}
	public enum OJ_LoadingInfo
	{
		black	= 0,
		LoadingMsg	= 1,
		foxbody	= 2,
		foxbody_tail	= 3
	}
	public enum OJ_MsgBox
	{
		black	= 0,
		MsgBox	= 1,
		SmallBt	= 2,
		txText	= 3,
		txbb	= 4
	}
	public enum OJ_NeedUpdate
	{
		black	= 0,
		MsgBox	= 1,
		SmallBt	= 2,
		txText	= 3,
		txOk	= 4
	}
	public enum Proj
	{
		Channel	= 0,
		Help	= 1,
		Dev	= 2,
		Loading	= 3,
		NeedUpdate	= 4,
		FirstTimeReg	= 5,
		FirstBackup	= 6,
		MsgBox	= 7,
		LoadingInfo	= 8,
		FirstScroll	= 9,
		FreeAd	= 10,
	}
}
