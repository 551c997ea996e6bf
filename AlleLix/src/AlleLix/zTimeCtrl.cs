using UnityEngine;
using System;
namespace AlleLix
{
	/// <summary>
	/// Refills a counter by one every RefreshTime minutes, up to MaxCnt. The count is saved under
	/// KeyName and the next refill time under KeyName + "Time".
	/// </summary>
	public class zTimeCtrl
	{
		public string KeyName;
		DateTime NextRefill;
		public int TimeCnt;
		/// <summary>
		/// 남은 시간을 문자열로 표시합니다
		/// </summary>
		public string TimeStr;
		/// <summary>
		/// 시간을 계산합니다
		/// </summary>
		public System.TimeSpan Timespan;
		/// <summary>
		/// 최대값을 정해줍니다
		/// </summary>
		public int MaxCnt;
		/// <summary>
		/// 회복 시간을 정해줍니다
		/// </summary>
		int RefreshTime;
		/// <summary>
		/// 생성자
		/// </summary>
		/// <param name="KeyName">저장할 Key의 이름</param>
		/// <param name="RefreshTime">복구에 걸리는 시간</param>
		/// <param name="MaxCnt">최대값</param>
		/// <param name="InitCnt">초기 설정값</param>
		public zTimeCtrl(string KeyName,int RefreshTime,int MaxCnt,int InitCnt = 0)
		{
			this.KeyName = KeyName;		
			this.RefreshTime = RefreshTime;
			
			// A missing time key means first use, so the count starts at InitCnt and the refill
			// time at now.
			if(PlayerPrefs.GetString(KeyName + "Time", " ") == " ")
			{
				Debug.Log("ini");
				TimeStr = "---.--";
				PlayerPrefs.SetInt(KeyName, InitCnt);
				PlayerPrefs.SetString(KeyName + "Time", DateTime.Now.ToString("o"));
			}
			Debug.Log( PlayerPrefs.GetString(KeyName + "Time"));
			// The time is written in the round-trip format, so a change of the device's language
			// or region keeps it readable.
			NextRefill = zUtil.ParseTime( PlayerPrefs.GetString(KeyName + "Time"));
			TimeCnt = PlayerPrefs.GetInt(KeyName);
			Debug.Log(PlayerPrefs.GetInt("RouletteCnt"));
			this.MaxCnt = MaxCnt;
		}
		/// <summary>
		/// 회수를 더합니다
		/// </summary>
		/// <param name="cnt">추가할 정수</param>
		/// <returns>반환값은 현재 회수입니다</returns>
		public int AddCnt(int cnt)
		{
			TimeCnt += cnt;
			PlayerPrefs.SetInt(KeyName, TimeCnt);
			return TimeCnt;
		}
		/// <summary>
		/// 시간회수를 구해서 반영합니다
		/// </summary>
		public void Update () {

				// NextRefill is when the next refill is due; a negative span means it is overdue.
				Timespan = NextRefill-DateTime.Now ;
			if(TimeCnt >= MaxCnt)
			{
				TimeStr = "---.--";
				// While full, the refill time keeps moving RefreshTime minutes ahead, so a full
				// countdown starts once the count drops below MaxCnt.
				NextRefill = DateTime.Now.AddMinutes(RefreshTime);
				PlayerPrefs.SetString(KeyName + "Time", NextRefill.ToString("o"));
			}
			else if (Timespan.TotalSeconds < 0 )
			{
				TimeStr = "---.--";
				
				if(TimeCnt > MaxCnt)
				{
					NextRefill = NextRefill.AddMinutes(RefreshTime);
					PlayerPrefs.SetString(KeyName + "Time", NextRefill.ToString("o"));
				}
				else
				{
					TimeCnt++;
					PlayerPrefs.SetInt(KeyName, TimeCnt);
					// Stepping from the old NextRefill rather than from now catches up missed intervals
					// one per call. For example, 30 minutes overdue with RefreshTime 10 adds three
					// over three calls.
					NextRefill = NextRefill.AddMinutes(RefreshTime);
					PlayerPrefs.SetString(KeyName + "Time", NextRefill.ToString("o"));
				}

			}
			else
			{
				// For example, 125 seconds left shows as 2:05.
				TimeStr = ((int)Timespan.TotalSeconds / 60).ToString("0") + ":" + ((int)Timespan.TotalSeconds % 60).ToString("00");
			}
		}
	}
}
