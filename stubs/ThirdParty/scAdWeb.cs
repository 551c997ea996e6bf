// Stand-in for the offerwall ad client: its offer list is always empty, so nothing is shown or rewarded.
using System.Collections.Generic;
using UnityEngine;

public class adItem
{
	public string AppKey;
	public Texture2D Texture;
	public string Name;
	public string Introduce;
}

public class scAdWeb : MonoBehaviour
{
	public static scAdWeb handle;
	public static List<adItem> AdList = new List<adItem>();
	public bool isUseAdWeb;

	void Awake()
	{
		handle = this;
	}

	/// <summary>
	/// Hands the offer list, here empty, to the join screen as the client does once it arrives.
	/// </summary>
	public void Get_GetList()
	{
		AdList.Clear();
		scStartMenu.handle.sAdJoin.AdSetting();
	}

	/// <summary>
	/// Answers "0": the click is not confirmed, so no page is opened.
	/// </summary>
	public void Get_Click(string appKey)
	{
		scStartMenu.handle.sAdJoin.AfterClick(new string[] { "0" });
	}

	// No offer was completed, so there is no reward to claim.
	public void Get_GetReward(int idx)
	{
	}
}
