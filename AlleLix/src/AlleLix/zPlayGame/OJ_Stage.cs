namespace AlleLix.zPlayGame
{
	/// <summary>
	/// The Channel panel's objects under the older names scRunFox uses. Digit runs stay
	/// consecutive: Point_font 3 digits, Speed_font 2, Record_font 6, ReachMeter 5, S_04_0_0 and
	/// Top_Char_2 3 each. ThounandMeter and S_Font_s also serve as digit spacings. The item
	/// buttons timeup and speeddown show their counts as pages, hence s_04 and S_02.
	/// </summary>
	public enum OJ_Stage
	{
		Cho2	= OJ_Channel.but_right,
		Cho3	= OJ_Channel.timeup,
		Cho4	= OJ_Channel.speeddown,
		CharView	= OJ_Channel.LengthItem,
		Flash	= OJ_Channel.AddSec,
		ItemView1	= OJ_Channel.Buf1,
		ItemView2	= OJ_Channel.Buf2,
		ItemView3	= OJ_Channel.Buf3,
		NewIcon	= OJ_Channel.banner,
		NewIcon1	= OJ_Channel.newrecord_text,
		Pause	= OJ_Channel.Pause,
		Point_font	= OJ_Channel.LimitTime1,
		ReachMeter	= OJ_Channel.DistCnt01,
		Record_font	= OJ_Channel.Dist1,
		S_01	= OJ_Channel.Speed2,
		S_02	= OJ_Channel.speeddown,
		S_04_0_0	= OJ_Channel.StageNum1,
		S_04_0_1	= OJ_Channel.StageNum2,
		S_04_0_2	= OJ_Channel.StageNum3,
		S_04_1_2	= OJ_Channel.black,
		S_Font_s	= OJ_Channel.Buf1_Item,
		Speed1	= OJ_Channel.Speed1,
		Speed_font	= OJ_Channel.SpeedTime1,
		Stage_Icon	= OJ_Channel.STAGEICON,
		Stop	= OJ_Channel.Pause_Img,
		TIME_Img_1	= OJ_Channel.TimeEnd,
		TIME_Img_2	= OJ_Channel.limit,
		ThounandMeter	= OJ_Channel.meter_text,
		Time1	= OJ_Channel.Time1,
		Time2	= OJ_Channel.Time2,
		Top_Char_1	= OJ_Channel.Stage,
		Top_Char_2	= OJ_Channel.StagN01,
		Top_Char_3	= OJ_Channel.StagN02,
		Top_Char_4	= OJ_Channel.StagN03,
		but_jump	= OJ_Channel.but_jump,
		but_left	= OJ_Channel.but_left,
		s_04	= OJ_Channel.timeup,
		s_04_0	= OJ_Channel.notail,
		s_04_1	= OJ_Channel.lowspeed,
		s_04_1_1	= OJ_Channel.speeddown_message
	}
}
