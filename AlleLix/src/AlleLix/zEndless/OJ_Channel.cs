/*
 * Indexes thirty-eight named objects from zero to thirty-seven. After the first four, six runs of
 * five entries follow, each numbered 01 to 05: LastRecord, BestRec, Rank1, Rank2, Rank3 and
 * MyRank. Four single entries close the list.
 */
using UnityEngine;
using AlleLix; 
namespace AlleLix.zEndless
{
	public enum OJ_Channel
	{
		 endless=0
		,back=1
		,go_mark=2
		,meter_text=3
		,LastRecord01=4
		,LastRecord02=5
		,LastRecord03=6
		,LastRecord04=7
		,LastRecord05=8
		,BestRec01=9
		,BestRec02=10
		,BestRec03=11
		,BestRec04=12
		,BestRec05=13
		,Rank1_01=14
		,Rank1_02=15
		,Rank1_03=16
		,Rank1_04=17
		,Rank1_05=18
		,Rank2_01=19
		,Rank2_02=20
		,Rank2_03=21
		,Rank2_04=22
		,Rank2_05=23
		,Rank3_01=24
		,Rank3_02=25
		,Rank3_03=26
		,Rank3_04=27
		,Rank3_05=28
		,MyRank01=29
		,MyRank02=30
		,MyRank03=31
		,MyRank04=32
		,MyRank05=33
		,gamecenterIcon=34
		,buy_icon=35
		,NUM1=36
		,NUM2=37
	}
}
