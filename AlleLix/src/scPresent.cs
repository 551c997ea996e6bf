/*
 * Runs the gift box screen. The constructor loads the "Present" layout, applies the language,
 * shows the gold and grape totals from PlayerPrefs, tiles the background and builds the gift list.
 * OnLoadWeb either refills PItems and rebuilds the list, or credits a received gift and calls
 * main.GiftRead. Clicks on an item or on receive-all call main.GiftReceive with a gift id read
 * back from a button Tag. The owning scStartMenu drives Update and OnGUI, and this screen reads
 * that menu's zPlayTime and PresentOpen flag.
 */
using UnityEngine;
using System.Collections.Generic;
using AlleLix;
using zPresent = AlleLix.zPresent;
using zMainPage = AlleLix.zMainPage;


public class scPresent
{
	public GUISkin MainSkin;
	public zInterFaceCtrl UICtrl;
	public zWebData zWebdata;

	scStartMenu main;

	/// <summary>
	/// Raw gift records, one comma-separated string each, kept only when longer than four
	/// characters. PresentListRefresh parses them and also counts them for the main page badge.
	/// </summary>
	public List<string> PItems= new List<string>();

	public scPresent(scStartMenu main)
	{
		this.main= main;
		MainSkin=main.MainSkin;
		UICtrl= new zInterFaceCtrl(new Vector2(640,960),null,onScrollButtonClick,true);
		UICtrl.LoadXML("Present",null);
		SetLanguage();

		UICtrl.PrjLst[(int)zPresent.Proj.Presents].Objlst[(int)zPresent.OJ_Presents.txGold].FileName= PlayerPrefs.GetInt("GoldCnt",0).ToString("#,0");
		UICtrl.PrjLst[(int)zPresent.Proj.Presents].Objlst[(int)zPresent.OJ_Presents.txGrape].FileName= PlayerPrefs.GetInt("GrapeCnt",0).ToString("#,0");

		zWebdata= new zWebData(OnLoadWeb,null,null);
		//배경만들기
		for(int y=0; y<15; y++)
		{
			for(int x=0; x<10; x++)
			{
				// Each tile is a clone of the template bgpattern object placed on a 64-pixel grid,
				// so 10 columns by 15 rows cover the 640 by 960 layout.
				zObject obj =UICtrl.PrjLst[(int)zPresent.Proj.BackGround].Objlst[(int)zPresent.OJ_BackGround.bgpattern].Clone();
				obj.x= x*64;
				obj.y= y*64;
				UICtrl.PrjLst[(int)zPresent.Proj.BackGround].Objlst.Add(obj);
			}
		}

		PresentListRefresh();
	}

	public void init()
	{
		UICtrl.PrjLst[(int)zPresent.Proj.Presents].Objlst[(int)zPresent.OJ_Presents.txGold].FileName= PlayerPrefs.GetInt("GoldCnt",0).ToString("#,0");
		UICtrl.PrjLst[(int)zPresent.Proj.Presents].Objlst[(int)zPresent.OJ_Presents.txGrape].FileName= PlayerPrefs.GetInt("GrapeCnt",0).ToString("#,0");
	}

	public void SetLanguage()
	{
		// InitLanguage returns the skin for the current language. The title's Page selects its
		// localized image, and any language other than the three listed uses page 1.
		MainSkin=zLanguage.InitLanguage(UICtrl);
		switch(zLanguage.eLang)
		{
		case zLanguage.Language._Korean:
			UICtrl.PrjLst[(int)zPresent.Proj.Presents].Objlst[(int)zPresent.OJ_Presents.giftbox_title].Page=0;
			break;
		case zLanguage.Language._Japanese:
			UICtrl.PrjLst[(int)zPresent.Proj.Presents].Objlst[(int)zPresent.OJ_Presents.giftbox_title].Page=2;
			break;
		case zLanguage.Language._Chinese:
			UICtrl.PrjLst[(int)zPresent.Proj.Presents].Objlst[(int)zPresent.OJ_Presents.giftbox_title].Page=3;
			break;
		default:
			UICtrl.PrjLst[(int)zPresent.Proj.Presents].Objlst[(int)zPresent.OJ_Presents.giftbox_title].Page=1;
			break;
		}
	}

	/// <summary>
	/// Callback from zWebData. ReturnIndex is cast to eWebText to pick the reply kind, and a failed
	/// request is only logged. Replies are '|'-separated, with the payload in the second field.
	/// </summary>
	public void OnLoadWeb(bool Sucess,int ReturnIndex,object ReturnValue)
	{
		string ret= (string)ReturnValue;
		eWebText WebMode= (eWebText)ReturnIndex;
		Debug.Log(WebMode+"  "+Sucess+" /"+ret);
		if(!Sucess) return;
		string[] Item= ret.Split(new char[]{'|'});
		if(Item.Length<1) return;
		switch(WebMode)
		{
		case eWebText._ItemReceive:
			// A first field of "0" credits nothing and skips GiftRead.
			if (Item[0]=="0")
			{
				return;
			}
			else
			{
				{//Server Return Value   "1|150,0,0,0"
					// The four amounts are grape, gold, tail count and spin count, in that order.
					// With "1|150,0,0,0" only 150 grapes are added, and the message holds the
					// grape label followed by 150.
					string[] ReceiveValus= Item[1].Split(new char[]{','});
					string GiftText= string.Empty;

					if (int.Parse(ReceiveValus[0])!=0)//포도
					{
						GiftText+= zLanguage.txText["cs_grape"]+" "+ ReceiveValus[0]+" , ";
						PlayerPrefs.SetInt("GrapeCnt",PlayerPrefs.GetInt("GrapeCnt",0)+int.Parse(ReceiveValus[0]));
						UICtrl.PrjLst[(int)zPresent.Proj.Presents].Objlst[(int)zPresent.OJ_Presents.txGrape].FileName= PlayerPrefs.GetInt("GrapeCnt",0).ToString("#,0");
					}
					if (int.Parse(ReceiveValus[1])!=0)//코인
					{
						GiftText+= zLanguage.txText["cs_gold"]+" "+ ReceiveValus[1]+" , ";
						PlayerPrefs.SetInt("GoldCnt",PlayerPrefs.GetInt("GoldCnt",0)+int.Parse(ReceiveValus[1]));
						UICtrl.PrjLst[(int)zPresent.Proj.Presents].Objlst[(int)zPresent.OJ_Presents.txGold].FileName= PlayerPrefs.GetInt("GoldCnt",0).ToString("#,0");
					}
					if (int.Parse(ReceiveValus[2])!=0)//꼬리감옥카드
					{
						GiftText+= zLanguage.txText["cs_tail"]+" "+ ReceiveValus[2]+" , ";
						main.zPlayTime.AddTailCnt(int.Parse(ReceiveValus[2]));
					}
					if (int.Parse(ReceiveValus[3])!=0)//스핀횟수
					{
						GiftText+= zLanguage.txText["cs_Spin"]+" "+ ReceiveValus[3]+" , ";
						PlayerPrefs.SetInt("TotRouletteCnt",PlayerPrefs.GetInt("TotRouletteCnt",0)+int.Parse(ReceiveValus[3]));
					}
					Debug.Log(GiftText);
					this.UICtrl.PrjLst[(int)zPresent.Proj.MsgBox].Objlst[(int)zPresent.OJ_MsgBox.txText].FileName= GiftText;
					this.UICtrl.PrjLst[(int)zPresent.Proj.MsgBox].visible=true;

				}
				this.main.GiftRead();
			}
			break;
		case eWebText._Present:
			//선물아이디,보낸사람,내용,날짜,양,종류
			string[] Str=Item[1].Split(new char[]{'$'});
			PItems.Clear();
			foreach(string one in Str)
			{
				if (one.Length>4)
				{
					PItems.Add(one);
				}
			}
			PresentListRefresh();
		break;
		}
	}

	/// <summary>
	/// Maps a scroll item position to the gift id stored in its button Tag. A position of -1, or
	/// one past the list, gives 0.
	/// </summary>
	int GetPresentIndex(int index)
	{
		if (index==-1) return 0;
		if (UICtrl.PrjLst[(int)zPresent.Proj.PresentScroll].Objlst.Count<=index) return 0;
		return UICtrl.GroupLst[UICtrl.PrjLst[(int)zPresent.Proj.PresentScroll].Objlst[index].index].Objlst[(int)zPresent.GP_ScrollItem.btGifts].Tag;
	}

	void onScrollButtonClick(int PrjIdx,int index,int x,int y)
	{
		// Clicks are ignored while a web request is still running.
		if(zWebdata.RunCnt!=0)return;
		int OjIdx;
		// Hit-tests the template ScrollItem group at the click point. Its object indices match
		// those of every cloned item, so OjIdx tells which button was hit and index tells which
		// item.
		if (UICtrl.GetObjectFromPosition(UICtrl.GroupLst[(int)zPresent.Group.ScrollItem].Objlst,x,y,out OjIdx,true,zAttrib.aButton))
		{
			if (OjIdx==(int)zPresent.GP_ScrollItem.btGifts)
			{
				main.GiftReceive(GetPresentIndex(index));
			}
		}
	}

	void PresentListRefresh()
	{
		// The previous scroll and its item objects are removed before rebuilding, so repeated
		// refreshes do not stack rows.
		if (UICtrl.ScrollCtr.Scrolls.ContainsKey((int)zPresent.Proj.Presents))
		{
			UICtrl.ScrollCtr.RemoveScroll((int)zPresent.Proj.Presents,true);
		}
		UICtrl.PrjLst[(int)zPresent.Proj.PresentScroll].Objlst.Clear();		
		UICtrl.ScrollCtr.AddScroll((int)zPresent.Proj.Presents,UICtrl.PrjLst[(int)zPresent.Proj.Presents].Objlst[(int)zPresent.OJ_Presents.rtPresentScroll].rect,UICtrl.GroupLst[(int)zPresent.Group.ScrollItem].Width,90,false);
		// The badge counts every stored record, including the ones skipped below as expired or as
		// having too few fields.
		main.UICtrl.PrjLst[(int)zMainPage.Proj.Channel].Objlst[(int)zMainPage.OJ_Channel.MessageCnt].FileName= PItems.Count.ToString();
		foreach(string Str in PItems)
		{
			string[] vs=Str.Split(new char[]{','});
			if (vs.Length<5) continue;
			System.DateTime p;
			// A gift expires three days after its date field. An unparsable date leaves p at
			// DateTime.MinValue, which is still past after three days, so that record is skipped.
			System.DateTime.TryParse(vs[3],out p);
			p= p.AddDays(3);
			if (p< System.DateTime.Now) continue;
			
			System.TimeSpan ts = p-System.DateTime.Now;
			// The largest whole unit is used: 26 hours left shows "1Day", 5 hours 40 minutes shows
			// "5Hour", and 40 minutes shows "40Min".
			if (ts.Days >=1 )
			{
				UICtrl.GroupLst[(int)zPresent.Group.ScrollItem].Objlst[(int)zPresent.GP_ScrollItem.txDay].FileName= ts.Days +"Day";
			}
			else if (ts.Hours >=1 )
			{
				UICtrl.GroupLst[(int)zPresent.Group.ScrollItem].Objlst[(int)zPresent.GP_ScrollItem.txDay].FileName= ts.Hours +"Hour";
			}
			else 
			{
				UICtrl.GroupLst[(int)zPresent.Group.ScrollItem].Objlst[(int)zPresent.GP_ScrollItem.txDay].FileName= ts.Minutes +"Min";
			}

			// The label is written into the template before cloning, so the clone carries it. The
			// new group goes last in GroupLst and is wrapped as one object in the PresentScroll
			// list.
			UICtrl.GroupLst.Add(UICtrl.GroupLst[(int)zPresent.Group.ScrollItem].Clone(null));
			UICtrl.AddGroupObj(UICtrl.PrjLst[(int)zPresent.Proj.PresentScroll].Objlst,UICtrl.GroupLst.Count-1,
			                   "nn", "nn",0, 0,
			                   UICtrl.GroupLst[(int)zPresent.Group.ScrollItem].Width, UICtrl.GroupLst[(int)zPresent.Group.ScrollItem].Height,true);
			
			UICtrl.GroupLst[UICtrl.GroupLst.Count-1].Objlst[(int)zPresent.GP_ScrollItem.txCnt].FileName= vs[4];
			UICtrl.GroupLst[UICtrl.GroupLst.Count-1].Objlst[(int)zPresent.GP_ScrollItem.icons].Page= int.Parse(vs[5]);
			UICtrl.GroupLst[UICtrl.GroupLst.Count-1].Objlst[(int)zPresent.GP_ScrollItem.btGifts].Tag= int.Parse(vs[0]);
			string MsgHeader= string.Empty;
			// The seventh field selects the button image and the item name: 1 grape, 2 gold, 3
			// tail, 4 spin. Any other value keeps the template's page and an empty name.
			switch(int.Parse(vs[6]))
			{
			case 1:
				UICtrl.GroupLst[UICtrl.GroupLst.Count-1].Objlst[(int)zPresent.GP_ScrollItem.btGifts].Page= 4;
				MsgHeader= zLanguage.txText["cs_grape"];
				break;
			case 2:
				UICtrl.GroupLst[UICtrl.GroupLst.Count-1].Objlst[(int)zPresent.GP_ScrollItem.btGifts].Page= 6;
				MsgHeader= zLanguage.txText["cs_gold"];
				break;
			case 3:
				UICtrl.GroupLst[UICtrl.GroupLst.Count-1].Objlst[(int)zPresent.GP_ScrollItem.btGifts].Page= 5;
				MsgHeader= zLanguage.txText["cs_tail"];
				break;
			case 4:
				UICtrl.GroupLst[UICtrl.GroupLst.Count-1].Objlst[(int)zPresent.GP_ScrollItem.btGifts].Page= 8;
				MsgHeader= zLanguage.txText["cs_Spin"];
				break;
			}

			// Fills gb_giftmessage with the second field and with the item name plus the amount,
			// e.g. the gold label followed by "(500)".
			UICtrl.GroupLst[UICtrl.GroupLst.Count-1].Objlst[(int)zPresent.GP_ScrollItem.txDetail].FileName= 
			string.Format (zLanguage.txText["gb_giftmessage"],vs[1],
			               MsgHeader+"("+vs[4]+")");

		}
		UICtrl.ScrollCtr.AddScrollItems((int)zPresent.Proj.Presents,ref UICtrl.PrjLst[(int)zPresent.Proj.PresentScroll].Objlst); //오브잭트를 스크롤리스트에 추가합니다.
	}

	void onPrjDrawFinish(int PrjIdx)
	{
		switch((zPresent.Proj)PrjIdx)
		{
		case zPresent.Proj.BackGround:
			break;
		case zPresent.Proj.Presents:
			break;
		case zPresent.Proj.PresentScroll:
			break;
		}
	}

	/// <summary>
	/// Tail count and countdown are mirrored every frame before the early return. Input and
	/// UICtrl.Update are skipped until a pending request finishes.
	/// </summary>
	public void Update ()
	{
		this.UICtrl.SetNumberCenter((int)zPresent.Proj.Presents,(int)zPresent.OJ_Presents.NUM01,this.main.zPlayTime.TimeCnt,3,17);
		UICtrl.PrjLst[(int)zPresent.Proj.Presents].Objlst[(int)zPresent.OJ_Presents.txTailTime].FileName=this.main.zPlayTime.TimeStr;
		if(zWebdata.RunCnt!=0)return;
		int Prjidx,OjIdx;
		if(UICtrl.GetObjectFromPosition(out Prjidx,out OjIdx,true,true,zAttrib.aButton))
		{
			Debug.Log(((zPresent.Proj)Prjidx)+" / "+OjIdx);
			switch((zPresent.Proj)Prjidx)
			{
			case zPresent.Proj.MsgBox:
				switch((zPresent.OJ_MsgBox)OjIdx)
				{
				case zPresent.OJ_MsgBox.SmallBt:
					UICtrl.PrjLst[(int)zPresent.Proj.MsgBox].visible= false;
					break;
				}
				break;
			case zPresent.Proj.Presents:
				switch((zPresent.OJ_Presents)OjIdx)
				{
				case zPresent.OJ_Presents.shop: //상점이동
				case zPresent.OJ_Presents.charge: //충전
					break;
				case zPresent.OJ_Presents.bt_recieveall:
					if (PItems.Count>0)
					{
						this.main.GiftReceive(0);
					}
					break;
				case zPresent.OJ_Presents.back:
					// Clearing the static flag stops OnGUI from drawing this screen.
					scStartMenu.PresentOpen=false;
					break;
				}
				break;
			}
			
		}
		this.UICtrl.Update();
	}

	public void OnGUI()
	{
		if (!scStartMenu.PresentOpen) return;	
		GUI.skin=MainSkin;
		this.UICtrl.DrawAllObject(true);

	}

	/// <summary>
	/// Members map to zWebData ReturnIndex values by position: 0 is _Present and 1 is _ItemReceive.
	/// </summary>
	public enum eWebText
	{
		_Present,
		_ItemReceive
	}


}
