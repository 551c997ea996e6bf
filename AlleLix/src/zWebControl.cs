/*
 * Queues HTTP form posts and hands each finished response to the OnWebFinish callback given to the
 * constructor. Each web_ method builds a WWW request, tags it with an eHttpPage value and adds it
 * to CallWebList. The owner must call Update regularly. Update passes each completed response to
 * the callback, then disposes of it and removes it. HaveConnect separately pings the server host
 * to keep thereIsConnection current.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public enum eHttpPage
{
	_None = 0
	,_Version
	,_Notice
	,_Ranking
	,_Recording
	,_FoxRank
};

public class zWebControl  {

	private static string baseIP = "www.game-server.example";
	private static string baseUrl = "http://"+baseIP+":8844/Client/";
	
	
	private OnWebFinish onWebFinish;

	public List<CallWeb> CallWebList = new List<CallWeb>();
	
	public zWebControl(OnWebFinish onWebfinish)
	{
		onWebFinish = onWebfinish;
	}
	
	public delegate void OnWebFinish(eHttpPage pg, string ResultString);
	
	public class CallWeb
	{
		public WWW Http;
		public eHttpPage Page;
	}
	
	public bool thereIsConnection;
	/// <summary>
	/// This loop never ends and must be run as a coroutine by a MonoBehaviour. Each round starts a
	/// new ping and marks the connection lost if the ping takes more than 2 seconds of frame time.
	/// </summary>
	public IEnumerator HaveConnect()  {
		float timeTaken = 0;
		float maxTime = 2.0f;
		while(true) {
			Ping testPing = new Ping (baseIP);
			timeTaken = 0;
			while (!testPing.isDone) {
				timeTaken += Time.deltaTime;
				if (timeTaken>maxTime) {
					thereIsConnection = false;
					break;
				}
				yield return null;
			}
			// A ping that finishes within the limit sets the flag true. A timed-out ping leaves it
			// false until a later round succeeds.
			if(timeTaken <= maxTime)thereIsConnection = true;
			yield return null;
		}
	}
	
	/// <summary>
	/// Splits a response on '|' and logs each piece for the notice, ranking and recording pages.
	/// For other pages only the whole string is logged.
	/// </summary>
	private void HttpReadDone(eHttpPage pg, string ResultString)
	{
				
		Debug.Log(ResultString);
		string[] ss = ResultString.Split('|');
		
		
		switch(pg)
		{
		case eHttpPage._Notice:
			foreach(string s in ss)
			{
				Debug.Log(s);
			}
			break;
			
		case eHttpPage._Ranking:
		
			foreach(string s in ss)
			{
			
				Debug.Log(s);
			}
		
			break;
		case eHttpPage._Recording:
			
			foreach(string s in ss)
			{
			
				Debug.Log(s);
			}
		break;
		}
	}
	
	public void Update () {
		
		// The list is walked from the end, so RemoveAt never shifts an entry that has not been
		// checked yet.
		int i=CallWebList.Count;
		while(i>0)
		{
			i--;
			if(CallWebList[i].Http.isDone)
			{
				// A failed request is logged and dropped without calling onWebFinish, so the
				// callback sees only successful responses.
				if(CallWebList[i].Http.error != null)
				Debug.Log(CallWebList[i].Http.error);
				else
				{
				onWebFinish.Invoke(CallWebList[i].Page,System.Text.Encoding.UTF8.GetString(CallWebList[i].Http.bytes));
				}
				CallWebList[i].Http.Dispose();
				CallWebList[i].Http = null;
				CallWebList.RemoveAt(i);
				
			}
		}
	
	}
	
	
	
	public void web_Notice(int GameIndex)
	{
		CallWeb cw = new CallWeb();
		
		
		WWWForm form = new WWWForm();
		form.AddField("GameIndex", GameIndex.ToString());
		cw.Http = new WWW(baseUrl+"Notice.aspx", form);
		
		cw.Page = eHttpPage._Notice;
		CallWebList.Add(cw);
		
	}
	
	public void web_Version(string HtmlName)
	{
		
		CallWeb cw = new CallWeb();
		
		
		WWWForm form = new WWWForm();
		
		// The URL comes whole from HtmlName, without baseUrl, and the form has no fields.
		cw.Http = new WWW(HtmlName, form);
		
		cw.Page = eHttpPage._Version;
		CallWebList.Add(cw);
		
	}
	
	
	public void web_Ranking(int GameIndex, string DeviceID,int LastRecord)
	{
		
		DeviceID=SystemInfo.deviceUniqueIdentifier;
			
		CallWeb cw = new CallWeb();
		
		
		WWWForm form = new WWWForm();
		form.AddField("GameIndex", GameIndex.ToString());
		form.AddField("DeviceID", DeviceID);
		form.AddField("LastRecord", LastRecord.ToString());
		cw.Http = new WWW(baseUrl+"NowRank.aspx", form);
		
		cw.Page = eHttpPage._Ranking;
		CallWebList.Add(cw);
		
	}
	
	/// <summary>
	/// Posts the same fields as web_Ranking but to UpRank.aspx, tagged _Recording, so the callback
	/// tells the two apart only by the page value.
	/// </summary>
	public void web_Recording(int GameIndex, string DeviceID,int LastRecord)
	{
		DeviceID=SystemInfo.deviceUniqueIdentifier;
			
		CallWeb cw = new CallWeb();
		
		
		WWWForm form = new WWWForm();
		form.AddField("GameIndex", GameIndex.ToString());
		form.AddField("DeviceID", DeviceID);
		form.AddField("LastRecord", LastRecord.ToString());
		cw.Http = new WWW(baseUrl+"UpRank.aspx", form);
		
		cw.Page = eHttpPage._Recording;
		CallWebList.Add(cw);
	}
	
	
	public void web_FoxRank(int GameIndex,int BestRecord ,bool isRecord)
	{
		string DeviceID=SystemInfo.deviceUniqueIdentifier;
		
		CallWeb cw = new CallWeb();
		
		
		WWWForm form = new WWWForm();
		form.AddField("GameIndex", GameIndex.ToString());
		form.AddField("DeviceID", DeviceID);
		form.AddField("BestRecord", BestRecord.ToString());
		// isRecord is sent as the integer 1 or 0.
		form.AddField("isRecord", isRecord ? 1 : 0);
		cw.Http = new WWW(baseUrl+"FoxRank.aspx", form);
		cw.Page = eHttpPage._FoxRank;
		CallWebList.Add(cw);
		
		
	}	
}
