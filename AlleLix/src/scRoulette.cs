/*
 * Runs the roulette screen. The constructor loads the "Roulette" layout, puts the wheel's rotation
 * pivot at its center, tiles the background and fills Roul with eight wheel segments. Update reads
 * button hits and starts a spin, paid from the persisted spin counts or with one grape.
 * FixedUpdate eases RotAngle toward the chosen segment, and on arrival it credits the prize to
 * PlayerPrefs or main.zPlayTime and reports it through main.WWW_SetSpin. onPrjDrawFinish draws the
 * wheel rotated by RotAngle. Spin counts, grapes and gold are shared with other screens through
 * PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;
using AlleLix;
using zRoulette = AlleLix.zRoulette;

/// <summary>
/// One wheel segment. Part is the prize kind credited in FixedUpdate (1 tail count, 2 grape, 3
/// gold, 4 spins), Cnt is the amount, and Index is the image page shown in the result box.
/// </summary>
public class RouletteItem
{
	public int Part;
	public int Cnt;
	public int Index;
	public RouletteItem(int Part,int Cnt,int Index)
	{
		this.Part=Part;
		this.Cnt=Cnt;
		this.Index=Index;
	}
}

public class scRoulette
{
	public GUISkin MainSkin;
	public zInterFaceCtrl UICtrl;
	/// <summary>
	/// Index into Roul of the segment picked for the current spin. It stays set so that FixedUpdate
	/// can award that segment on arrival.
	/// </summary>
	int LastWin;
	public zWebData zWebdata;
	//data
	float SpinProgress;
	bool NowSpin= false;
	/// <summary>
	/// Set when the first grape-paid press shows the alert. Nothing here clears it again.
	/// </summary>
	bool FreeSpinAlert= false;
	scStartMenu main;
	public zTimeCtrl ztc;

	/// <summary>
	/// Start and end angles of the current spin in degrees. despos is 1080 plus 45 degrees per
	/// segment index.
	/// </summary>
	float stpos,despos;
	double BlinkTimer;
	float RotAngle;
	List<RouletteItem> Roul= new List<RouletteItem>();

	public scRoulette(scStartMenu main)
	{
		PlayerPrefs.SetInt("Store",2);
		this.main=main;
		MainSkin=main.MainSkin;
		UICtrl= new zInterFaceCtrl(new Vector2(640,960),onPrjDrawFinish,onScrollButtonClick,true);
		UICtrl.LoadXML("Roulette",null);

		ztc= new zTimeCtrl("RouletteCnt",59,3,3);

		SetLanguage();
		
		zWebdata= new zWebData(OnLoadWeb,null,null);

		InitStore();
		UICtrl.PrjLst[(int)zRoulette.Proj.Roulette].Objlst[(int)zRoulette.OJ_Roulette.roulette].RotOffect = new Vector2(UICtrl.PrjLst[(int)zRoulette.Proj.Roulette].Objlst[(int)zRoulette.OJ_Roulette.roulette].width/2,UICtrl.PrjLst[(int)zRoulette.Proj.Roulette].Objlst[(int)zRoulette.OJ_Roulette.roulette].height/2);
		//배경만들기
		for(int y=0; y<15; y++)
		{
			for(int x=0; x<10; x++)
			{
				zObject obj =UICtrl.PrjLst[(int)zRoulette.Proj.BackGround].Objlst[(int)zRoulette.OJ_BackGround.bgpattern].Clone();
				obj.x= x*64;
				obj.y= y*64;
				UICtrl.PrjLst[(int)zRoulette.Proj.BackGround].Objlst.Add(obj);
			}
		}

		// Each entry's position in the list is its place on the wheel, 45 degrees apart, because
		// despos is built from LastWin*45.
		Roul.Add(new RouletteItem(1,1,6));
		Roul.Add(new RouletteItem(3,80,2));
		Roul.Add(new RouletteItem(4,2,1));
		Roul.Add(new RouletteItem(2,3,5));
		Roul.Add(new RouletteItem(1,3,7));
		Roul.Add(new RouletteItem(3,200,3));
		Roul.Add(new RouletteItem(4,1,0));
		Roul.Add(new RouletteItem(2,1,4));

		// The free label uses page 1 when either the total or the daily spin count is zero, which
		// means the next spin costs a grape.
		if (PlayerPrefs.GetInt("TotRouletteCnt")==0 || PlayerPrefs.GetInt("RouletteCnt")==0)
		{
			UICtrl.PrjLst[(int)zRoulette.Proj.Roulette].Objlst[(int)zRoulette.OJ_Roulette.free].Page=1;
		}
		else
		{
			UICtrl.PrjLst[(int)zRoulette.Proj.Roulette].Objlst[(int)zRoulette.OJ_Roulette.free].Page=0;
		}
	}

	void onScrollButtonClick(int PrjIdx,int index,int x,int y)
	{

	}

	void OnLoadWeb(bool Sucess,int ReturnIndex,object ReturnValue)
	{
		string ret= (string)ReturnValue;
		eWebText WebMode= (eWebText)ReturnIndex;
		Debug.Log(WebMode+" / "+Sucess+"--"+ret);
		if(!Sucess) return;
		string[] Item= ret.Split(new char[]{'|'});
		if(Item.Length<1) return;
		switch(WebMode)
		{
		case eWebText._GetItem:
			break;
		}
	}

	public void NeedAdCheck()//광고 요청
	{
		if(PlayerPrefs.GetInt("TotRouletteCnt")!=0 && PlayerPrefs.GetInt("RouletteCnt")==0)
		{
			
		}
	}

	/// <summary>
	/// Copies the spin counts and currency totals from PlayerPrefs into their labels. Gold and
	/// grape use "#,0" grouping.
	/// </summary>
	public void InitStore()
	{

		this.UICtrl.PrjLst[(int)zRoulette.Proj.Roulette].Objlst[(int)zRoulette.OJ_Roulette.Total].FileName= PlayerPrefs.GetInt("TotRouletteCnt").ToString();

		this.UICtrl.PrjLst[(int)zRoulette.Proj.Roulette].Objlst[(int)zRoulette.OJ_Roulette.ToDay].FileName=PlayerPrefs.GetInt("RouletteCnt").ToString();
		this.UICtrl.PrjLst[(int)zRoulette.Proj.ViewChar].Objlst[(int)zRoulette.OJ_ViewChar.txGold].FileName= PlayerPrefs.GetInt("GoldCnt",0).ToString("#,0");//코인x999,999,999
		this.UICtrl.PrjLst[(int)zRoulette.Proj.ViewChar].Objlst[(int)zRoulette.OJ_ViewChar.txGrape].FileName=PlayerPrefs.GetInt("GrapeCnt",0).ToString("#,0");//포도

	}

	public void SetLanguage()
	{
		MainSkin=zLanguage.InitLanguage(UICtrl);
		
		switch(zLanguage.eLang)
		{
		case zLanguage.Language._Korean:
			UICtrl.PrjLst[(int)zRoulette.Proj.Roulette].Objlst[(int)zRoulette.OJ_Roulette.roulette_title].Page=0;
			break;
		case zLanguage.Language._Japanese:
			UICtrl.PrjLst[(int)zRoulette.Proj.Roulette].Objlst[(int)zRoulette.OJ_Roulette.roulette_title].Page=2;
			break;
		case zLanguage.Language._Chinese:
			UICtrl.PrjLst[(int)zRoulette.Proj.Roulette].Objlst[(int)zRoulette.OJ_Roulette.roulette_title].Page=3;
			break;
		default:
			UICtrl.PrjLst[(int)zRoulette.Proj.Roulette].Objlst[(int)zRoulette.OJ_Roulette.roulette_title].Page=1;
			break;
		}
	}

	public void FixedUpdate()
	{
		// BlinkTimer gains 10 per second, so the eye shows only while the timer is between 15 and
		// 16. That is about 0.1 seconds out of every 1.6, after which the eye hides and the timer
		// restarts.
		BlinkTimer+= Time.deltaTime*10;
		if (BlinkTimer>16)
		{
			UICtrl.PrjLst[(int)zRoulette.Proj.ViewChar].Objlst[(int)zRoulette.OJ_ViewChar.foxeye].visible= false;
			BlinkTimer=0;
		}
		else if (BlinkTimer>15)
		{
			UICtrl.PrjLst[(int)zRoulette.Proj.ViewChar].Objlst[(int)zRoulette.OJ_ViewChar.foxeye].visible= true;
		}
		//회전중일때
		if (NowSpin)
		{
			// SmoothStep nears despos only at the very end, so arrival counts as being within one
			// degree. The prize is credited once because NowSpin is cleared in the same step.
			if (RotAngle>despos-1)//산포 도착
			{
				switch(Roul[LastWin].Part)
				{
				case 1:
					// WWW_SetSpin gets a kind code that differs from Part: tail 3, grape 1, gold
					// 2, spins 4. The tail count goes through zPlayTime so its 999 cap applies.
					this.main.zPlayTime.AddTailCnt(Roul[LastWin].Cnt);
					this.main.WWW_SetSpin(3,Roul[LastWin].Cnt);
					break;
				case 2:
					PlayerPrefs.SetInt("GrapeCnt",PlayerPrefs.GetInt("GrapeCnt",0)+Roul[LastWin].Cnt);
					this.UICtrl.PrjLst[(int)zRoulette.Proj.ViewChar].Objlst[(int)zRoulette.OJ_ViewChar.txGrape].FileName=PlayerPrefs.GetInt("GrapeCnt",0).ToString("#,0");//포도
					this.main.WWW_SetSpin(1,Roul[LastWin].Cnt);
					break;
				case 3:
					PlayerPrefs.SetInt("GoldCnt",PlayerPrefs.GetInt("GoldCnt",0)+Roul[LastWin].Cnt);
					this.UICtrl.PrjLst[(int)zRoulette.Proj.ViewChar].Objlst[(int)zRoulette.OJ_ViewChar.txGold].FileName= PlayerPrefs.GetInt("GoldCnt",0).ToString("#,0");//코인x999,999,999
				    this.main.WWW_SetSpin(2,Roul[LastWin].Cnt);
					break;
				case 4:
					PlayerPrefs.SetInt("TotRouletteCnt",PlayerPrefs.GetInt("TotRouletteCnt",0)+Roul[LastWin].Cnt);
					this.UICtrl.PrjLst[(int)zRoulette.Proj.Roulette].Objlst[(int)zRoulette.OJ_Roulette.Total].FileName=PlayerPrefs.GetInt("TotRouletteCnt").ToString();
					this.main.WWW_SetSpin(4,Roul[LastWin].Cnt);
					break;
				}
				this.main.PlaySound(1);
				// Restores the spin button from the dimmed color it was given when the spin
				// started.
				this.UICtrl.PrjLst[(int)zRoulette.Proj.Roulette].Objlst[(int)zRoulette.OJ_Roulette.spinbutton].color = new Color(1,1,1,1);
				this.UICtrl.PrjLst[(int)zRoulette.Proj.MsgBox].visible= true;
				NowSpin= false;
			}
			else
			{
				// SpinProgress runs from 0 toward 1 as the easing fraction, 0.005 per fixed step,
				// about 200 steps; SmoothStep eases in and out.
				RotAngle= Mathf.SmoothStep(stpos,despos, SpinProgress);
				SpinProgress+= 0.005f;
			}
		}
	}


	public void Update ()
	{
		// ztc.Update runs every frame, even during a spin, so the refill countdown and the daily
		// count labels keep moving.
		ztc.Update();

		UICtrl.PrjLst[(int)zRoulette.Proj.Roulette].Objlst[(int)zRoulette.OJ_Roulette.txRefrashTime].FileName= ztc.TimeStr;

		UICtrl.PrjLst[(int)zRoulette.Proj.Roulette].Objlst[(int)zRoulette.OJ_Roulette.ToDay].FileName= PlayerPrefs.GetInt("RouletteCnt").ToString();
		if (PlayerPrefs.GetInt("TotRouletteCnt")==0 || PlayerPrefs.GetInt("RouletteCnt")==0)
		{
			UICtrl.PrjLst[(int)zRoulette.Proj.Roulette].Objlst[(int)zRoulette.OJ_Roulette.free].Page=1;
		}
		else
		{
			UICtrl.PrjLst[(int)zRoulette.Proj.Roulette].Objlst[(int)zRoulette.OJ_Roulette.free].Page=0;
		}

		this.UICtrl.SetNumberCenter((int)zRoulette.Proj.ViewChar,(int)zRoulette.OJ_ViewChar.NUM1,this.main.zPlayTime.TimeCnt,3,17);
		UICtrl.PrjLst[(int)zRoulette.Proj.ViewChar].Objlst[(int)zRoulette.OJ_ViewChar.txTailTime].FileName=this.main.zPlayTime.TimeStr ;

		// Input and UICtrl.Update are skipped for the whole spin, so no button works until
		// FixedUpdate lands the wheel.
		if (NowSpin) return;//회전중엔 퇴장
		int Prjidx,OjIdx;
		if(UICtrl.GetObjectFromPosition(out Prjidx,out OjIdx,true,true,zAttrib.aButton))
		{
			Debug.Log(((zRoulette.Proj)Prjidx)+" / "+OjIdx);
			switch((zRoulette.Proj)Prjidx)
			{
			case zRoulette.Proj.Alert:
				switch((zRoulette.OJ_Alert)OjIdx)
				{
				case zRoulette.OJ_Alert.SmallBt:
					this.UICtrl.PrjLst[(int)zRoulette.Proj.Alert].visible=false;
					break;
				}
				break;
			case zRoulette.Proj.GoStore:
				switch((zRoulette.OJ_GoStore)OjIdx)
				{
				case zRoulette.OJ_GoStore.btCancel:
					this.UICtrl.PrjLst[(int)zRoulette.Proj.GoStore].visible=false;
					break;
				case zRoulette.OJ_GoStore.SmallBt:
					Application.LoadLevel("Store"); 
					break;
				}
				break;
			case zRoulette.Proj.Roulette:
				switch((zRoulette.OJ_Roulette)OjIdx)
				{
				case zRoulette.OJ_Roulette.back:
					scStartMenu.sRouletteOpen=false;
					break;
				case zRoulette.OJ_Roulette.spinbutton:
					bool PaidWithGrape=false;
					// A spin is free only when both the total and the daily count are above zero.
					// Otherwise it costs one grape, and with no grapes the store prompt opens
					// instead.
					if (PlayerPrefs.GetInt("TotRouletteCnt")==0 || PlayerPrefs.GetInt("RouletteCnt")==0)
					{
						if (PlayerPrefs.GetInt("GrapeCnt",0)==0)//포도가 없으면
						{
							UICtrl.PrjLst[(int)zRoulette.Proj.GoStore].visible=true;
							return;
						}
						// The first grape-paid press only shows the alert and returns. The next
						// press goes on to spend the grape, reported as kind 1 with amount -1.
						if (!FreeSpinAlert)
						{
							UICtrl.PrjLst[(int)zRoulette.Proj.Alert].visible=true;
							FreeSpinAlert=true;
							return;
						}
						PaidWithGrape= true;
						PlayerPrefs.SetInt("GrapeCnt",PlayerPrefs.GetInt("GrapeCnt")-1);
						UICtrl.PrjLst[(int)zRoulette.Proj.ViewChar].Objlst[(int)zRoulette.OJ_ViewChar.txGrape].FileName=PlayerPrefs.GetInt("GrapeCnt",0).ToString("#,0");//포도

						this.main.WWW_SetSpin(1,-1);
					}
					else
					{
						PlayerPrefs.SetInt("TotRouletteCnt",PlayerPrefs.GetInt("TotRouletteCnt")-1);
						ztc.AddCnt(-1);
						UICtrl.PrjLst[(int)zRoulette.Proj.Roulette].Objlst[(int)zRoulette.OJ_Roulette.Total].FileName=PlayerPrefs.GetInt("TotRouletteCnt").ToString();
						UICtrl.PrjLst[(int)zRoulette.Proj.Roulette].Objlst[(int)zRoulette.OJ_Roulette.ToDay].FileName=PlayerPrefs.GetInt("RouletteCnt").ToString();
						if (PlayerPrefs.GetInt("TotRouletteCnt")==0 || PlayerPrefs.GetInt("RouletteCnt")==0)
						{
							UICtrl.PrjLst[(int)zRoulette.Proj.Roulette].Objlst[(int)zRoulette.OJ_Roulette.free].Page=1;
						}
						else
						{
							UICtrl.PrjLst[(int)zRoulette.Proj.Roulette].Objlst[(int)zRoulette.OJ_Roulette.free].Page=0;
						}
					}
					// Range with int bounds excludes the maximum, so LastWin is 0 to 7, one value
					// per Roul entry.
					LastWin= UnityEngine.Random.Range(0,8);
					if (!PaidWithGrape)
					{
						// Free spins re-roll until the result is neither 3 nor 4, so those two
						// segments can be won only with a grape.
						if (LastWin==3 || LastWin==4)
						{
							Debug.Log("무료회전");
							while(LastWin==3 || LastWin==4)
							{
								LastWin= UnityEngine.Random.Range(0,8);
							}
						}
					}	
	
					UICtrl.PrjLst[(int)zRoulette.Proj.MsgBox].Objlst[(int)zRoulette.OJ_MsgBox.roulette_icon].Page= Roul[LastWin].Index;//룰렛 당첨 그림넘기기
					Debug.Log("당첨번호:"+LastWin);

					// Keeping the start under one turn means every spin covers more than two full
					// turns. For example, from 30 degrees with LastWin 2, despos is 1170 and the
					// wheel stops at 90, which is segment 2's slot.
					RotAngle%= 360;
					
					stpos= RotAngle;
					this.UICtrl.PrjLst[(int)zRoulette.Proj.Roulette].Objlst[(int)zRoulette.OJ_Roulette.spinbutton].color = new Color(0.5f,0.5f,0.5f,1);
					despos= 720+(LastWin*45)+360;
					SpinProgress= 0.005f;
					this.NowSpin=true;
					this.main.PlaySound(0);
					break;
				}
				break;
			case zRoulette.Proj.MsgBox:
				switch((zRoulette.OJ_MsgBox)OjIdx)
				{
				case zRoulette.OJ_MsgBox.SmallBt:
					this.UICtrl.PrjLst[(int)zRoulette.Proj.MsgBox].visible=false;
					break;
				}
			break;
			case zRoulette.Proj.ViewChar:
				switch((zRoulette.OJ_ViewChar)OjIdx)
				{
				case zRoulette.OJ_ViewChar.shop: //상점이동
				case zRoulette.OJ_ViewChar.charge: //충전
					Application.LoadLevel("Store"); 
					break;
				}
				break;
			}

		}
		this.UICtrl.Update();
	}	

	/// <summary>
	/// Resets GUI.matrix to identity so positions are raw screen pixels around the screen center.
	/// Only the wheel is rotated by RotAngle, not the pin, and the saved matrix is then restored
	/// for the rest of the layout.
	/// </summary>
	void onPrjDrawFinish(int PrjIndex,bool BeforeDraw)
	{
		switch ((zRoulette.Proj)PrjIndex)
		{
		case zRoulette.Proj.BackGround:
			Matrix4x4 SavedMatrix= GUI.matrix;
			GUI.matrix = Matrix4x4.identity;
			GUIUtility.RotateAroundPivot(RotAngle,new Vector2(Screen.width / 2,Screen.height / 2));
			UICtrl.DrawObject(UICtrl.PrjLst[(int)zRoulette.Proj.Roulette].Objlst[(int)zRoulette.OJ_Roulette.roulette],Screen.width/2-256,Screen.height/2-256);
			GUI.matrix = Matrix4x4.identity;
			UICtrl.DrawObject(UICtrl.PrjLst[(int)zRoulette.Proj.Roulette].Objlst[(int)zRoulette.OJ_Roulette.roulette_pin],Screen.width/2-38,Screen.height/2-356);
			GUI.matrix = SavedMatrix;

			break;
		case zRoulette.Proj.Roulette:

			break;
		case zRoulette.Proj.MsgBox:
			
			break;

		}
	}

	public void OnGUI()
	{
		GUI.skin=MainSkin;
		this.UICtrl.DrawAllObject(true);
		
	}

	/// <summary>
	/// Members map to zWebData ReturnIndex values by position, as cast in OnLoadWeb.
	/// </summary>
	public enum eWebText
	{
		_GetItem ,
		_SetSpin,
	}

}
