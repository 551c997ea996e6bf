/*
 * Keeps a counter that refills by one every nine minutes while it is below five, storing the count
 * under "TailCnt" and the next refill moment under "datetime" in PlayerPrefs. Update must run each
 * frame to apply refills and rebuild TimeStr.
 */
using UnityEngine;
using AlleLix;

public class scPlayTimeCheck {
	System.DateTime NextRefill;
	public int TimeCnt;
	public string TimeStr;
	public System.TimeSpan Timespan;

	public scPlayTimeCheck()
	{
		// A missing key returns the " " default, so the first run seeds the refill moment with the
		// current time.
		if (PlayerPrefs.GetString("datetime"," ")==" ")
		{
			PlayerPrefs.SetString("datetime",System.DateTime.Now.ToString("o"));			
		}
		NextRefill= zUtil.ParseTime(PlayerPrefs.GetString("datetime"));
		TimeCnt= PlayerPrefs.GetInt("TailCnt");
	}

	public void AddTailCnt(int cnt)
	{
		TimeCnt+= cnt;
		if (TimeCnt>999)
			TimeCnt= 999;
		PlayerPrefs.SetInt("TailCnt",TimeCnt);
	}

	public bool DecTailCnt(int cnt)
	{
		if (TimeCnt-cnt<0)
		{
			return false;
		}
		else
		{
			TimeCnt-= cnt;
			PlayerPrefs.SetInt("TailCnt",TimeCnt);
			return true;
		}
	}



	public void Update()
	{
		// At five or more, the refill moment keeps sliding five minutes ahead, so the countdown
		// starts only after the count drops below five.
		this.Timespan=NextRefill - System.DateTime.Now;
		if (TimeCnt>=5)
		{
			TimeStr="---.--";
			NextRefill=System.DateTime.Now.AddMinutes(5);
			PlayerPrefs.SetString("datetime",NextRefill.ToString("o"));
		}
		else if(Timespan.TotalSeconds<0)
		{
			TimeStr="---.--";
			if (TimeCnt>4)
			{
				NextRefill= NextRefill.AddMinutes(9);
				PlayerPrefs.SetString("datetime",NextRefill.ToString("o"));
			}
			else
			{
				TimeCnt++;
				PlayerPrefs.SetInt("TailCnt",TimeCnt);
				NextRefill= NextRefill.AddMinutes(9);
				PlayerPrefs.SetString("datetime",NextRefill.ToString("o"));
			}
		}
		else
		{
			// Shown as minutes:seconds, so 125 seconds left gives "2:05".
			TimeStr=((int)Timespan.TotalSeconds/60).ToString("0")+":"+
				((int)Timespan.TotalSeconds%60).ToString("00");
		}
	}

}
