/*
 * Runs the store scene: Start builds the UI from the "Store" layout, tiles the background and
 * fills the item rows for the first tab, then Update polls button hits each frame and routes them
 * by project and object index. Tail and gold are paid for with the grape balance kept in
 * PlayerPrefs, while grapes go through an in-app billing component whose callbacks onIAB_OK and
 * onIAB_Canceled finish the flow. SelectTab and SelectItem, set by the tab and row buttons, are
 * read by the buy checks, the confirm dialog and PucheseItem when OK is pressed. Each completed
 * purchase is posted through WWW_Buy, and the reply comes back in OnLoadWeb.
 */
using UnityEngine;
using AlleLix;
using zStore = AlleLix.zStore;
using P31RestKit;
using scAndroidIAB = SamsungIAB;

public class scStore : MonoBehaviour {

	public GUISkin MainSkin;
	public zInterFaceCtrl UICtrl;
	private scPlayTimeCheck  zPlayTime;

	public zWebData zWebdata;
	enum eWebText : int {
		_Buy,
	}
	private int SelectTab = 0;
	private int SelectItem = 0;
	private string[] igrapePay;
	/// <summary>
	/// Pairs of (amount, grape cost) per row: the even slot is the tail granted and the odd slot
	/// the grapes charged, so row 1 reads iTail[2]=30 tail for iTail[3]=12 grapes.
	/// </summary>
	private int[] iTail={10,5,30,12,80,28,150,52};
	/// <summary>
	/// Same pair layout as iTail, for gold: row 0 gives 500 gold for 5 grapes.
	/// </summary>
	private int[] iGold={500,5,2500,24,5000,45,25000,200};
	/// <summary>
	/// Pairs of (grapes granted, price) for the four billing rows; only the even slots are read,
	/// for the amount credited and shown.
	/// </summary>
	private int[] igrape={10,1000,55,5000,120,10000,650,50000};

	void Start () {
		zWebdata = new zWebData (OnLoadWeb); 

		zPlayTime = new scPlayTimeCheck();

		// The canvas is 640x960. UICtrl must exist before SetLanguage and Tab, because both write
		// into its projects.
		UICtrl = new zInterFaceCtrl(new Vector2(640f,960f), null, onScrollButtonClick);
		UICtrl.LoadXML("Store",null);
		SetLanguage ();

		UICtrl.PrjLst[(int)zStore.Proj.WaitData].visible = false;

		// The "#,0" format adds group separators and drops decimals, so 25000 shows as 25,000 in
		// cultures that use a comma.
		UICtrl.PrjLst[(int)zStore.Proj.Store].Objlst[(int)zStore.OJ_Store.txGold].FileName = PlayerPrefs.GetInt ("GoldCnt", 0).ToString("#,0");
		UICtrl.PrjLst[(int)zStore.Proj.Store].Objlst[(int)zStore.OJ_Store.txGrape].FileName = PlayerPrefs.GetInt ("GrapeCnt", 0).ToString("#,0");

		// Clones the pattern tile into a 10 by 15 grid of 64-pixel cells, which covers the 640x960
		// canvas exactly; the clones are appended after the original in the BackGround list.
		for (int y=0;y<15;y++) {
			for (int x=0;x<10;x++) {
				zObject zobj;
				zobj = UICtrl.PrjLst[(int)zStore.Proj.BackGround].Objlst[(int)zStore.OJ_BackGround.bgpattern].Clone();
				zobj.x = x*64;
				zobj.y = y*64;
				UICtrl.PrjLst[(int)zStore.Proj.BackGround].Objlst.Add(zobj);
			}
		}
		// SelectTab starts at 0, so the tail rows are shown first.
		Tab ();
	}
	
	public void SetLanguage() {
		// Any language other than the three listed below gets the English title page.
		MainSkin = zLanguage.InitLanguage (UICtrl);

		switch (zLanguage.eLang) {
		case zLanguage.Language._Korean: UICtrl.PrjLst[(int)zStore.Proj.Store].Objlst[(int)zStore.OJ_Store.shop_title].Page=(int)zLanguage._Language._txt_store_ko;break;
		case zLanguage.Language._Japanese: UICtrl.PrjLst[(int)zStore.Proj.Store].Objlst[(int)zStore.OJ_Store.shop_title].Page=(int)zLanguage._Language._txt_store_ja;break;
		case zLanguage.Language._Chinese: UICtrl.PrjLst[(int)zStore.Proj.Store].Objlst[(int)zStore.OJ_Store.shop_title].Page=(int)zLanguage._Language._txt_store_cn;break;
		default: UICtrl.PrjLst[(int)zStore.Proj.Store].Objlst[(int)zStore.OJ_Store.shop_title].Page=(int)zLanguage._Language._txt_store_en;break;
		}
	}
	
	void onScrollButtonClick(int PrjIdx, int index, int x, int y) {
	}
	
	/// <summary>
	/// The reply is logged before success is checked; a failed request returns before any parsing,
	/// and the _Buy case takes no action on the split fields.
	/// </summary>
	void OnLoadWeb(bool Sucess, int ReturnIndex, object ReturnValue) {
		string sData;
		sData = (string)ReturnValue;
		// ReturnIndex is the first argument given to iLoadWebText; WWW_Buy passes 0, which maps to
		// _Buy.
		eWebText eRet = (eWebText)ReturnIndex;
		Debug.Log (eRet+" / "+Sucess+"--"+sData);
		if (!Sucess) return;
		string [] sList = sData.Split(new char[]{'|'});
		if (sList.Length < 1) return;
		
		switch (eRet) {
		case eWebText._Buy:
			break;
		}
	}
	
	void onPrjDrawFinish(int PrjIdx) {
		switch ( (zStore.Proj)PrjIdx ) {
			case zStore.Proj.Store: break;
			case zStore.Proj.BackGround: break;
		}
	}

	// Update is called once per frame
	void Update () {
		// Advances the play-time counter every frame, before its count and time string are drawn.
		zPlayTime.Update();

		UICtrl.SetNumberCenter((int)zStore.Proj.Store, (int)zStore.OJ_Store.NUM1, zPlayTime.TimeCnt, 3, 17);
		UICtrl.PrjLst[(int)zStore.Proj.Store].Objlst[(int)zStore.OJ_Store.txTileTime].FileName=zPlayTime.TimeStr;
		// zInterFaceCtrl 이벤트 체크...

		int PrjIdx, ObjIdx;

		// Only hits on objects with the button attribute are handled; on frames without a hit only
		// UICtrl.Update runs.
		if (UICtrl.GetObjectFromPosition(out PrjIdx, out ObjIdx, true, true, zAttrib.aButton)) {
			Debug.Log ((zStore.Proj)PrjIdx+" / "+ObjIdx);

			//일반 버튼 클릭 체크...
			switch ( (zStore.Proj)PrjIdx ) {
				case zStore.Proj.Loading: 
					break;
					
				case zStore.Proj.MsgBox: 
					switch ( (zStore.OJ_MsgBox)ObjIdx ) {
						case zStore.OJ_MsgBox.btOk: UICtrl.PrjLst[(int)zStore.Proj.MsgBox].visible=false; break;
					}
					break;

				case zStore.Proj.Notice: 
					switch ( (zStore.OJ_Notice)ObjIdx ) {
						case zStore.OJ_Notice.btCancel: UICtrl.PrjLst[3].visible=false; break;
						// OK performs the purchase with the tab and row selected at that moment,
						// then hides the dialog.
						case zStore.OJ_Notice.btOk: PucheseItem(); UICtrl.PrjLst[3].visible=false; break;
					}
					break;

				case zStore.Proj.Store: 
					switch ( (zStore.OJ_Store)ObjIdx ) {
						case zStore.OJ_Store.buy_button: 
							// Each failed check writes its message to PrjLst[4] and returns, so
							// the confirm dialog opens only after every check passes.
							string sMsg = zLanguage.txText["buy_wantbuy"];
							switch (SelectTab) {
								case 0:
									// The cost is the odd slot of the pair: row 2 needs 28 grapes
									// for 80 tail.
									if ( PlayerPrefs.GetInt ("GrapeCnt", 0) < iTail[SelectItem*2+1] ) {
										UICtrl.PrjLst[4].Objlst[3].FileName=zLanguage.txText["msg_afterbuy"];
										UICtrl.PrjLst[4].visible = true;
										return;
									}
									// Tail is capped at 800: with TimeCnt at 780, buying row 1
									// (30) gives 810 and is refused.
									if ( zPlayTime.TimeCnt+iTail[SelectItem*2] > 800 ) {
										UICtrl.PrjLst[4].Objlst[3].FileName=zLanguage.txText["msg_800"];
										UICtrl.PrjLst[4].visible = true;
										return;
									}
									sMsg = zLanguage.txText["cs_tail"]+" "+iTail[SelectItem*2].ToString()+"  "+sMsg;
									UICtrl.PrjLst[3].Objlst[5].Page = (int)zLanguage._Language._buy_button_view;
									break;
								case 1:
									if ( PlayerPrefs.GetInt ("GrapeCnt", 0) < iGold[SelectItem*2+1] ) {
										UICtrl.PrjLst[4].Objlst[3].FileName=zLanguage.txText["msg_afterbuy"];
										UICtrl.PrjLst[4].visible = true;
										return;
									}
									// Gold is capped at 90000: holding 88000 and buying 2500 would
									// reach 90500 and is refused.
									if ( PlayerPrefs.GetInt ("GoldCnt", 0) + iGold[SelectItem*2] > 90000 ) {
										UICtrl.PrjLst[4].Objlst[3].FileName=zLanguage.txText["msg_90000"];
										UICtrl.PrjLst[4].visible = true;
										return;
									}
									sMsg = zLanguage.txText["cs_gold"]+" "+iGold[SelectItem*2].ToString()+"  "+sMsg;
									UICtrl.PrjLst[3].Objlst[5].Page = (int)zLanguage._Language._buy_button_gold;
									break;
								case 2:
									// Grapes are bought with money, so only the 90000 cap is
									// checked, not the grape balance.
									if ( PlayerPrefs.GetInt ("GrapeCnt", 0) + igrape[SelectItem*2] > 90000 ) {
										UICtrl.PrjLst[4].Objlst[3].FileName=zLanguage.txText["msg_90000"];
										UICtrl.PrjLst[4].visible = true;
										return;
									}
									UICtrl.PrjLst[4].Objlst[3].FileName=string.Format(zLanguage.txText["buy_grapes"],igrape[SelectItem*2]);
									UICtrl.PrjLst[3].Objlst[5].Page = (int)zLanguage._Language._buy_button_grape;
									break;
							}
							
							UICtrl.PrjLst[3].Objlst[4].FileName=sMsg;
							UICtrl.PrjLst[3].visible=true;
							break;
						case zStore.OJ_Store.rtTabSelect01: case zStore.OJ_Store.rtTabSelect02: case zStore.OJ_Store.rtTabSelect03:
							// The tab number is the object index minus 8, so the three tab rects
							// must sit at 8, 9 and 10; of objects 1 to 3, only the one at 1+tab
							// stays visible.
							SelectTab = ObjIdx - 8;
							for (int i=0;i<3;i++) {
								UICtrl.PrjLst[1].Objlst[1+i].visible=false;
							}
							UICtrl.PrjLst[1].Objlst[1+ObjIdx-8].visible=true;
							Tab();
							break;
						case zStore.OJ_Store.rtItemSelect01: case zStore.OJ_Store.rtItemSelect02: case zStore.OJ_Store.rtItemSelect03: case zStore.OJ_Store.rtItemSelect04:
							// Moves object 7 to the clicked row's y; the rows must sit at 11 to 14
							// so that SelectItem gets 0 to 3.
							UICtrl.PrjLst[1].Objlst[7].y=UICtrl.PrjLst[1].Objlst[ObjIdx].y;
							SelectItem = ObjIdx - 11;
							break;
						case zStore.OJ_Store.back:
							// The calling scene stores its code under "Store". A missing key reads
							// 0 and returns to SelectLv, and values outside 0 to 3 leave the store
							// open.
							switch (PlayerPrefs.GetInt ("Store")) {
								case 0:Application.LoadLevel("SelectLv");break;
								case 1:Application.LoadLevel("ItemReady");break;
								case 2:Application.LoadLevel("Main");break;
								case 3:Application.LoadLevel("NewRank");break;
							}
							break;
					}; break;
			}
		}
		// The early returns in the buy checks skip this call for that frame.
		UICtrl.Update ();		
	}

	/// <summary>
	/// Rewrites the four row labels for SelectTab; the amounts typed here match the even slots of
	/// iTail, iGold and igrape.
	/// </summary>
	void Tab() {
		switch (SelectTab) {
		case 0:
			UICtrl.PrjLst[2].Objlst[0].FileName=zLanguage.txText["cs_tail"]+" 10.";
			UICtrl.PrjLst[2].Objlst[1].FileName=zLanguage.txText["cs_tail"]+" 30.";
			UICtrl.PrjLst[2].Objlst[2].FileName=zLanguage.txText["cs_tail"]+" 80.";
			UICtrl.PrjLst[2].Objlst[3].FileName=zLanguage.txText["cs_tail"]+" 150.";
			break;
		case 1:
			UICtrl.PrjLst[2].Objlst[0].FileName=zLanguage.txText["cs_gold"]+" 500.";
			UICtrl.PrjLst[2].Objlst[1].FileName=zLanguage.txText["cs_gold"]+" 2500.";
			UICtrl.PrjLst[2].Objlst[2].FileName=zLanguage.txText["cs_gold"]+" 5000.";
			UICtrl.PrjLst[2].Objlst[3].FileName=zLanguage.txText["cs_gold"]+" 25000.";
			break;
		case 2:
			// Korean gets fixed won prices. Other languages use the billing table's prices once it
			// holds the 10-grape item, and fall back to fixed won prices with dollar hints.
			if (zLanguage.eLang == zLanguage.Language._Korean) {
				UICtrl.PrjLst[2].Objlst[0].FileName="    "+zLanguage.txText["cs_grape"]+" 10.     1,000원";
				UICtrl.PrjLst[2].Objlst[1].FileName="    "+zLanguage.txText["cs_grape"]+" 55.     5,000원";
				UICtrl.PrjLst[2].Objlst[2].FileName="    "+zLanguage.txText["cs_grape"]+" 120.    10,000원";
				UICtrl.PrjLst[2].Objlst[3].FileName="    "+zLanguage.txText["cs_grape"]+" 650.    50,000원";
			} else if ( scAndroidIAB.SellItems.ContainsKey("foxtail.grapes_10") ) {
				UICtrl.PrjLst[2].Objlst[0].FileName="    "+zLanguage.txText["cs_grape"]+" 10.    "+scAndroidIAB.SellItems["foxtail.grapes_10"];
				UICtrl.PrjLst[2].Objlst[1].FileName="    "+zLanguage.txText["cs_grape"]+" 55.    "+scAndroidIAB.SellItems["foxtail.grapes_55"];
				UICtrl.PrjLst[2].Objlst[2].FileName="    "+zLanguage.txText["cs_grape"]+" 120.   "+scAndroidIAB.SellItems["foxtail.grapes_120"];
				UICtrl.PrjLst[2].Objlst[3].FileName="    "+zLanguage.txText["cs_grape"]+" 650.   "+scAndroidIAB.SellItems["foxtail.grapes_650"];
			} else {
				UICtrl.PrjLst[2].Objlst[0].FileName="    "+zLanguage.txText["cs_grape"]+" 10. 1,000KRW(about 1$)";
				UICtrl.PrjLst[2].Objlst[1].FileName="    "+zLanguage.txText["cs_grape"]+" 55.  5,000KRW(about 5$)";
				UICtrl.PrjLst[2].Objlst[2].FileName="    "+zLanguage.txText["cs_grape"]+" 120. 10,000KRW(about 10$)";
				UICtrl.PrjLst[2].Objlst[3].FileName="    "+zLanguage.txText["cs_grape"]+" 650. 50,000KRW(about 50$)";
			}
			break;
		}
	}

	/// <summary>
	/// Tail and gold are settled locally at once, deducting grapes and reporting the item. The
	/// grape tab only starts a billing request and shows PrjLst[5] until a callback hides it.
	/// </summary>
	void PucheseItem() {
		switch (SelectTab) {
			case 0:
				zPlayTime.AddTailCnt(iTail[SelectItem*2]);
				PlayerPrefs.SetInt ("GrapeCnt",PlayerPrefs.GetInt ("GrapeCnt", 0) - iTail[SelectItem*2+1]);
				
				UICtrl.PrjLst[1].Objlst[21].FileName = PlayerPrefs.GetInt ("GrapeCnt", 0).ToString("#,0");
				// The item code is SelectTab*4+SelectItem+1, giving 1 to 12; gold row 2 sends
				// 1*4+2+1=7.
				WWW_Buy(SelectTab*4+SelectItem+1);
				break;
			case 1:
				PlayerPrefs.SetInt ("GoldCnt",PlayerPrefs.GetInt ("GoldCnt", 0) + iGold[SelectItem*2]);
				PlayerPrefs.SetInt ("GrapeCnt",PlayerPrefs.GetInt ("GrapeCnt", 0) - iGold[SelectItem*2+1]);
				UICtrl.PrjLst[1].Objlst[21].FileName = PlayerPrefs.GetInt ("GrapeCnt", 0).ToString("#,0");
				UICtrl.PrjLst[1].Objlst[20].FileName = PlayerPrefs.GetInt ("GoldCnt", 0).ToString("#,0");
				WWW_Buy(SelectTab*4+SelectItem+1);
				break;
			case 2:
				// Requires a scene object named AndroidIAB that carries the billing component.
				GameObject go = GameObject.Find("AndroidIAB");
				scAndroidIAB aif = go.GetComponent<scAndroidIAB>();
				aif.BuyItem(SelectItem);
				UICtrl.PrjLst[5].visible = true;//로딩..
			break;
		}
	}

	/// <summary>
	/// Billing success callback: reports the item, hides PrjLst[5], then credits igrape's even slot
	/// (55 grapes for row 1) and refreshes the grape label.
	/// </summary>
	public void onIAB_OK() {
		Debug.Log ("OnPurchaseSucceeded");
		Debug.Log ("ret_ok");
		WWW_Buy(SelectTab*4+SelectItem+1);
		UICtrl.PrjLst[5].visible = false;
		UICtrl.PrjLst[4].Objlst[3].FileName=string.Format(zLanguage.txText["buy_grapes"],igrape[SelectItem*2]);
		UICtrl.PrjLst[4].visible=true;
		PlayerPrefs.SetInt ("GrapeCnt",PlayerPrefs.GetInt ("GrapeCnt", 0) + igrape[SelectItem*2]);
		UICtrl.PrjLst[1].Objlst[21].FileName = PlayerPrefs.GetInt ("GrapeCnt", 0).ToString("#,0");
	}
	
	/// <summary>
	/// Billing cancel callback: hides PrjLst[5] and shows the sorry message without changing any
	/// balance.
	/// </summary>
	public void onIAB_Canceled() {
		UICtrl.PrjLst[5].visible = false;
		Debug.Log ("ret_canceled");
		UICtrl.PrjLst[4].Objlst[3].FileName=zLanguage.txText["msg_sorry"];
		UICtrl.PrjLst[4].visible=true;
	}
	
	public void OnQueryInventory() {
		// Caches the four price strings in row order, so that index 0 to 3 matches SelectItem.
		igrapePay = new string[4]{ scAndroidIAB.SellItems["foxtail.grapes_10"], scAndroidIAB.SellItems["foxtail.grapes_55"], scAndroidIAB.SellItems["foxtail.grapes_120"], scAndroidIAB.SellItems["foxtail.grapes_650"] };
	}

	void OnGUI() {
		// The skin is applied before drawing; all drawing happens here, apart from the input
		// handling in Update.
		GUI.skin = MainSkin;
		UICtrl.DrawAllObject(true);
	}
	
	/// <summary>
	/// Posts the game number, this device's unique identifier and the item code; the reply arrives
	/// in OnLoadWeb with index 0.
	/// </summary>
	public void WWW_Buy(int ItemIndex) {
		WWWForm form = new WWWForm();
		
		form.AddField("GameIndex", 1);
		form.AddField("ClientID", SystemInfo.deviceUniqueIdentifier);
		form.AddField("ItemIndex", ItemIndex);
		
		StartCoroutine(zWebdata.iLoadWebText(0, "http://www.store-server.example:8844/Client/Buy.aspx",form));
	}
}
