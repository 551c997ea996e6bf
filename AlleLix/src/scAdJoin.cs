/*
 * Runs the ad-participation screen as a plain class owned by scStartMenu. Because it is not a
 * MonoBehaviour, its Update and onGUI run only when the owner calls them. The constructor loads
 * the "AdJoin" layout into a 640×960 zInterFaceCtrl. AdSetting clones the AdScroll group template
 * once for each entry in scAdWeb.AdList, attaches that ad's texture, title and text, and lists the
 * clone in the AdList project. Update handles taps on ad rows and on the back button, and
 * AfterClick acts on the result code returned for a click.
 */
using System;
using System.Linq;
using UnityEngine;
using AlleLix;
using zAdJoin = AlleLix.zAdJoin;
using zMainPage = AlleLix.zMainPage;
using System.Collections.Generic;

// 광고 참여 창 UI
public class scAdJoin
{
	public GUISkin MainSkin;
	
	AlleLix.zInterFaceCtrl UICtrl; // 메인 컨텐츠 영역
	zAdJoin.Proj LastIndex; // 마지막 인덱스
	scStartMenu main; // 메인 메뉴
	
	int StartObjIdx;
	
	// 생성자 - 메인 메뉴 참조
	public scAdJoin(scStartMenu main)
	{
		this.main = main;			
		MainSkin = main.MainSkin;
		// Start is an ordinary method here and runs only because the constructor calls it; it
		// replaces the MainSkin set just above with the result of zLanguage.InitLanguage.
		Start();
	}
	
	
	// 특정페이지를 포커스를 준다.
	void SetProjectFocus(zAdJoin.Proj PrjIdx, bool clear = false)
	{
		// 기본페이지를 초기화하여 다 꺼버린다.
		if (clear)
		{
			// With clear set, every project is hidden first, so only PrjIdx remains visible.
			foreach (zProject lst in UICtrl.PrjLst)
				lst.visible = false;
		}
		
		// 마지막 인덱스를 설정
		LastIndex = PrjIdx;
		
		// 해당 페이지를 화면에 보여준다.	
		UICtrl.PrjLst[(int)PrjIdx].visible = true;
		
		switch (PrjIdx)
		{
		}
	}
	
	//버튼이 클릭되었을 때 발생하는 이벤트
	void onScrollButtonClick(int PrjIdx, int index, int x, int y)
	{
	}
	
	
	// 프로젝트별로 그려질때 발생하는 이벤트
	void OnPrjDrawFinish(int PrjIndex, bool BeforeDraw)
	{
	}
	
	void Start()
	{		
		//XML의 메뉴갯수와 스코프와 프로젝트와 그룹 등을 설정합니다.
		UICtrl = new zInterFaceCtrl(new Vector2(640, 960), null, null, true);
		UICtrl.LoadXML("AdJoin");
		
		UICtrl.NonClickResIndex.Add(UICtrl.GetResourceIndex("grapeicon", false));
		
		MainSkin = zLanguage.InitLanguage(UICtrl);
	}
	public void Update()
	{
		int index,pj;
		
		// GetObjectFromPosition(프로젝트 IndexOut, 오브젝트 IndexOut, 해상도에 의하여 터치 포지션 보정? , 프로젝트 정지의 유무, 터치방법)
		if (UICtrl.GetObjectFromPosition(out pj, out index, true, true, zAttrib.aButton))
		{
			Debug.Log(((zAdJoin.Proj)pj) + " / " + index + " / " + UICtrl.LastGroupObj);
			switch ((zAdJoin.Proj)pj)
			{
				// A row counts as untouched while its group object 1 lacks the dark overlay
				// colour; setting that colour marks it, so tapping the same row again does not
				// call Get_Click a second time. The tapped object index is used directly as the
				// position in scAdWeb.AdList.
				case zAdJoin.Proj.AdList :
				
					// 배경 보여주기
					if(UICtrl.LastGroupObj == 1 && 
					   UICtrl.GroupLst[UICtrl.PrjLst[pj].Objlst[index].index].Objlst[UICtrl.LastGroupObj].color !=  new Color(0.1f,0.1f,0.1f,0.95f) )
					{
						UICtrl.GroupLst[UICtrl.PrjLst[pj].Objlst[index].index].Objlst[UICtrl.LastGroupObj].color = new Color(0.1f,0.1f,0.1f,0.95f);
						scAdWeb.handle.Get_Click(scAdWeb.AdList[index].AppKey);
					}
					
					break;
				case zAdJoin.Proj.AvPj : 

					switch (((zAdJoin.OJ_AvPj)index))
					{
						case zAdJoin.OJ_AvPj.back2 : scStartMenu.FreeGrapesOpen = false; break;
					}	
					break;
			}
		}
		
		// UICtrl.Update runs every frame after any tap has been handled.
		UICtrl.Update();		
	}
	public void onGUI()
	{
		GUI.skin = MainSkin;		
		UICtrl.DrawAllObject(true);
	}
	//광고 설정
	public bool AdSetting()
	{
		// 광고가 등록되어 있지않으면
		if( scAdWeb.AdList.Count() == 0 ) return false;		
		
		
		//프로젝트 리스트 페이지를 보여줌
		main.UICtrl.PrjLst[(int)zMainPage.Proj.FreeAd].visible = true;		
		
		//AdScroll1에서 복제를 떠서 AdScroll2 그룹들을 새로 만들고		
		int Cnt = 0;
		foreach (adItem Ad in scAdWeb.AdList)
		{			
			// The clone is appended to GroupLst, so NG below, taken right after the Add, is its
			// index.
			zGroup Group = UICtrl.GroupLst[(int)zAdJoin.Group.AdScroll].Clone();
			UICtrl.GroupLst.Add(Group);
			int NG = UICtrl.GroupLst.Count - 1;
			
			//광고 텍스쳐를 추가하고 연결합니다.
			zResource Res = new zResource(Ad.AppKey, Ad.Texture, 1,1,1 ); 
			UICtrl.ResLst.Add(Res);
			Group.Objlst[(int)zAdJoin.GP_AdScroll.icon].Resource = Res;			
			// The icon's index points at the resource appended just above, which holds only
			// because the resource is added right before this line.
			Group.Objlst[(int)zAdJoin.GP_AdScroll.icon].index = UICtrl.ResLst.Count-1;
			Group.Objlst[(int)zAdJoin.GP_AdScroll.txTitle].TxtAnchor = TextAnchor.MiddleLeft;
			Group.Objlst[(int)zAdJoin.GP_AdScroll.txExplain].TxtAnchor = TextAnchor.MiddleLeft;
			// but_green's Tag stores this ad's position Cnt in AdList.
			Group.Objlst[(int)zAdJoin.GP_AdScroll.but_green].Tag = Cnt;
			Group.Objlst[(int)zAdJoin.GP_AdScroll.txTitle].FileName = Ad.Name;
			Group.Objlst[(int)zAdJoin.GP_AdScroll.txExplain].FileName = Ad.Introduce;			
			
			//각 추가된 그룹을 AdScroll1 리스트에 추가함
			main.UICtrl.AddGroupObj(UICtrl.PrjLst[(int)zAdJoin.Proj.AdList].Objlst, NG ,
					"AdScroll", "AdScroll",
					(int)UICtrl.PrjLst[(int)zAdJoin.Proj.AvPj].Objlst[(int)zAdJoin.OJ_AvPj.rtAd].x, (int)UICtrl.PrjLst[(int)zAdJoin.Proj.AvPj].Objlst[(int)zAdJoin.OJ_AvPj.rtAd].y + Cnt*85,
					Group.Width, Group.Height,true);
			
			// Each row sits 85 pixels below the previous one, starting at rtAd's position; for
			// example the third ad (Cnt = 2) is placed at rtAd.y + 170.
			Cnt++;
		}		
		
		// Returns false only when AdList is empty, in which case nothing is shown or added.
		return true;
	}
	public void AfterClick(string[] Result)
	{
		// Result[0] is a status code; only "1" acts, closing the screen, setting the Get_GetReward
		// preference and opening Result[1] as a URL.
		if(Result[0] == "0")
		{
			// 광고 몇개 확인중임 URL 이동 못함
		}
		else if(Result[0] == "1")
		{
			// 광고 몇개 확인했고 URL 하나입니다. 이동 
			scStartMenu.FreeGrapesOpen = false;
			PlayerPrefs.SetInt("Get_GetReward",1);
			// PlayerPrefs.Save writes the flag to storage before OpenURL is called.
			PlayerPrefs.Save();
			Application.OpenURL(Result[1]);
		}
		else if(Result[0] == "2")
		{
			// 아직 모든 광고를 다보지 않았음
		}
		else if(Result[0] == "3")
		{
			// 광고 다봤으니 최종 URL 받아갈수있음
		}
	}
}
