/*
 * Runs the game-result screen as a plain class whose Update and OnGUI are called by its owner. The
 * constructor loads the GameResult layout and hides the game-center icon. SetText fills in the
 * score, coin and item fields and adds the reward to the saved gold. Update turns taps into scene
 * loads.
 */
using UnityEngine;
using AlleLix;
using zGameResult = AlleLix.zGameResult;

public class scGameResult 
{
	public GUISkin MainSkin;
	
	public AlleLix.zInterFaceCtrl UICtrl;
	
	public scGameResult()
	{
		UICtrl = new zInterFaceCtrl(new Vector2(640, 960), null, null, true);
		UICtrl.LoadXML("GameResult");
		MainSkin = zLanguage.InitLanguage(UICtrl);
		
		UICtrl.PrjLst[(int)zGameResult.Proj.GameResult].Objlst[(int)zGameResult.OJ_GameResult.gamecenterIcon].visible = false;
		
		
	}
	
	public void SetText(int GetCoin,int item1,int item2)
	{
		// Records are shown with thousands separators, for example 12345 as 12,345.
		UICtrl.PrjLst[(int)zGameResult.Proj.GameResult].Objlst[(int)zGameResult.OJ_GameResult.txLastPoint].FileName = (PlayerPrefs.GetInt("LastRecord")).ToString("#,0");
		UICtrl.PrjLst[(int)zGameResult.Proj.GameResult].Objlst[(int)zGameResult.OJ_GameResult.txBestPoint].FileName = (PlayerPrefs.GetInt("BestRecord")).ToString("#,0");
		UICtrl.PrjLst[(int)zGameResult.Proj.GameResult].Objlst[(int)zGameResult.OJ_GameResult.txGold].FileName = GetCoin.ToString();
		// Page presumably selects the digit image shown for each item count.
		UICtrl.PrjLst[(int)zGameResult.Proj.GameResult].Objlst[(int)zGameResult.OJ_GameResult.NUM1].Page = item1;
		UICtrl.PrjLst[(int)zGameResult.Proj.GameResult].Objlst[(int)zGameResult.OJ_GameResult.NUM2].Page = item2;	

		// Each item1 is worth 40 coins and each item2 60; for example GetCoin 10, item1 2 and
		// item2 1 add 10 + 80 + 60 = 150 to GoldCnt. Calling SetText twice adds the reward twice.
		UICtrl.PrjLst[(int)zGameResult.Proj.GameResult].Objlst[(int)zGameResult.OJ_GameResult.txSaveCoin].FileName = (item1*40 + item2*60).ToString();
		PlayerPrefs.SetInt("GoldCnt",PlayerPrefs.GetInt("GoldCnt",0)+GetCoin+ item1*40 + item2*60);
	}
	
	public void Update()
	{
		int index,pj;
		
		if (UICtrl.GetObjectFromPosition(out pj, out index, true, true, zAttrib.aButton))
		{
			Debug.Log(((zGameResult.Proj)pj) + " / " + index);
			
			switch ((zGameResult.Proj)pj)
			{
				case zGameResult.Proj.GameResult : 
					switch ((zGameResult.OJ_GameResult)index)
					{
						case zGameResult.OJ_GameResult.gamecenterIcon : break;
						case zGameResult.OJ_GameResult.rtMain : Application.LoadLevel("ItemReady");break;
						case zGameResult.OJ_GameResult.rtReplay : Application.LoadLevel("NewRank");break;	
					}
					break;
			}
			
		}
		else
		{			
		}
		// Runs every frame, whether or not a button was tapped.
		UICtrl.Update();
	}
	
	public void OnGUI()
	{
		GUI.skin = MainSkin;
        UICtrl.DrawAllObject(true);
	}
}
