/*
 * Runs the pre-game ready screen, where the player fills five item slots from a scrolling shop,
 * buys or levels characters, opens a present once all seven letters are collected, and starts a
 * run. Start builds the screen from the "ItemStart" layout, fills two scroll lists and reads saved
 * progress from PlayerPrefs. The interface controller then drives everything. Its scroll callback,
 * onScrollButtonClick, handles item and character picks, and Update polls for button taps on each
 * frame. The item slots, per-item counts and gTotPrice are shared state. The gold they reserve is
 * only taken from "GoldCnt" when a run starts. Any scene change first sets NowLoading, which stops
 * input handling and makes OnGUI draw the scLoading overlay.
 */
using UnityEngine;
using AlleLix;
using zLoading = AlleLix.zLoading;
using zItemStart = AlleLix.zItemStart;

/// <summary>
/// Attached to a scene object. Unity calls Start once, then Update and OnGUI every frame. OnGUI
/// reads UICtrl, MainSkin and sLoading, which Start creates.
/// </summary>
public class scItemReady : MonoBehaviour
{
	/// <summary>
	/// Replaced by SetLanguage with the skin from zLanguage.InitLanguage, and handed to scLoading
	/// in Start.
	/// </summary>
	public GUISkin MainSkin;
	/// <summary>
	/// Holds every project, object, group and scroll of this screen; created and loaded in Start.
	/// </summary>
	zInterFaceCtrl UICtrl;
	
	/// <summary>
	/// Set just before each Application.LoadLevel, so no more taps are handled while the next scene
	/// loads and the loading overlay is shown.
	/// </summary>
	bool NowLoading = false;
	scLoading sLoading;
	/// <summary>
	/// Whatever is assigned in the inspector is replaced by a new instance in Start. Its TimeCnt is
	/// the number of runs left and is spent by the start button.
	/// </summary>
	public scPlayTimeCheck zPlayTime;
	public AudioClip sndLevelUP;
	
	/// <summary>
	/// Posts forms and reports each reply to OnLoadWeb, tagged with an eWebText index.
	/// </summary>
	zWebData zWebdata;
	
	/// <summary>
	/// Five slots; the value 7 marks an empty slot, matching page 7 of the slot icons. Each
	/// non-empty entry is an item type index into ItemPrice and ItemsInfo.
	/// </summary>
	int[] ItemLst = new int[] {7,7,7,7,7}; // 각 아이템 슬롯에 넣어진 아이템 리스트
	/// <summary>
	/// Indexed by item type (seven entries), paid in gold.
	/// </summary>
	int[] ItemPrice = new int[] {40,60,350,200,160,400, 1200}; // 각각의 아이템 가격
	/// <summary>
	/// Indexed by item type. Only SpeedDown and JackpotTime go above 1, up to 5; this array is
	/// saved as "ItemInfo" when the run starts.
	/// </summary>
	int[] ItemsInfo = new int[7]; // 각각의 아이템 수량
	/// <summary>
	/// Indexed by character, paid in grapes when the character is bought at level 0.
	/// </summary>
	int[] CharPrice = new int[] { 0, 12, 12, 20, 20, 20, 80 }; //각가의 캐릭터 가격
	/// <summary>
	/// Set from a character-scroll pick and from the saved "CharStyle" in Start; the buy and
	/// level-up buttons act on this character.
	/// </summary>
	int NowSelectChar; // 현재 선택된 캐릭터
	
	/// <summary>
	/// True only while every present letter is collected; it makes the present button bubble and
	/// lets it be opened.
	/// </summary>
	bool AllGet = true;
	zBubbleCtrl zBub;
	
	/// <summary>
	/// Gold is only reserved here. The total is checked against "GoldCnt" on every purchase and
	/// taken off only when a run starts. Removing a slot gives back its share.
	/// </summary>
	int gTotPrice = 0; // 현재 판매하려는 아이템 총 가격
	
	enum eWebText
	{
		/// <summary>
		/// Tags the point request so OnLoadWeb can tell which reply came back.
		/// </summary>
		_Point,
	}
	
	// 웹으로 데이터 요청했다가 리턴을 받았을때
	void OnLoadWeb( bool Sucess, int ReturnIndex, object ReturnValue )
	{
		// The reply is read as text and split on '|'; only the first field is looked at.
		string Respone = (string)ReturnValue;
	
		eWebText eLd = (eWebText)ReturnIndex;
		
		Debug.Log( eLd + " / " + Sucess + "--" + Respone );
		
		if( Sucess == false )
			return;
		
		string[] sTxt = Respone.Split( '|' );
		
		if( sTxt.Length < 1 )
			return;
		
		switch( eLd )
		{
			case eWebText._Point:
				if( sTxt[0] == "0" )
				{					
				}
			break;
		}
	}
		
	/// <summary>
	/// Sends the point request with the device's unique ID and the count, and fixed game, buy and
	/// item type codes. The reply arrives later in OnLoadWeb under the index _Point, because the
	/// coroutine runs on this component.
	/// </summary>
	public void WWW_Point( int Cnt )
	{
		WWWForm f = new WWWForm();
		f.AddField("GameIndex", 1);
		f.AddField("ClientID", SystemInfo.deviceUniqueIdentifier);
		f.AddField("BuyType", 2 );
		f.AddField("ItemType", 2 );
		f.AddField("Cnt", Cnt);
		StartCoroutine( zWebdata.iLoadWebText( (int)eWebText._Point, "http://www.game-server.example:8844/Client/Point.aspx", f ) );
	}
	
	void onScrollButtonClick( int PrjIdx, int index, int x, int y )
	{
		Debug.Log( "onScrollButtonClick " + (zItemStart.Proj)PrjIdx );
		// The same callback serves both scrolls. PrjIdx tells a character pick from an item pick,
		// and index is the position within that scroll.
		if( PrjIdx == (int)zItemStart.Proj.CharWin ) // 캐릭터 구매화면일때
		{
			NowSelectChar = index;
			// Refreshes the level labels and buy or level-up info. For a character already bought,
			// InitLevel also saves it as "CharStyle".
			InitLevel( index );
			UICtrl.PrjLst[(int)zItemStart.Proj.CharWin].Objlst[(int)zItemStart.OJ_CharWin.txEffect].FileName = zLanguage.txText["ch_Effect"] + " : " + zLanguage.txText[ "char_Eff" + index.ToString( ) ];
			UICtrl.PrjLst[(int)zItemStart.Proj.CharWin].Objlst[(int)zItemStart.OJ_CharWin.txCharDetail].FileName = zLanguage.txText[ "char_exp" + index.ToString( ) ];
			
			
			// 그 선택된 그룹을 빼고 나머지 그룹들을 off 시킴
			foreach( zObject obj in UICtrl.ScrollCtr.Scrolls[PrjIdx].Objlst )
			{
				UICtrl.GroupLst[obj.index].Objlst[(int)zItemStart.GP_CharItem.charselect].Page = 0;
			}
			// First all highlights in the scroll are cleared, then only this one is set. The
			// offset of one follows the order in which Start appended the character groups after
			// the template group.
			UICtrl.GroupLst[index+1].Objlst[(int)zItemStart.GP_CharItem.charselect].Page = 1;
		}
		else // 아이템샵일때
		{
			// Shows the picked item's picture and name text before any check, so the details
			// appear even when the item can't be equipped.
			UICtrl.PrjLst[(int)zItemStart.Proj.GameReady].Objlst[(int)zItemStart.OJ_GameReady.itemdetail].Page = index;
			switch( index )
			{
				case (int)eItemType.SpeedDown:
					UICtrl.PrjLst[(int)zItemStart.Proj.GameReady].Objlst[(int)zItemStart.OJ_GameReady.txSelectItem].FileName = zLanguage.txText[ "item_speeddown" ];
					UICtrl.PrjLst[(int)zItemStart.Proj.GameReady].Objlst[(int)zItemStart.OJ_GameReady.txItemDetail].FileName = zLanguage.txText[ "item_speeddown_ex" ];
				break;
			
				case (int)eItemType.JackpotTime:
					UICtrl.PrjLst[(int)zItemStart.Proj.GameReady].Objlst[(int)zItemStart.OJ_GameReady.txSelectItem].FileName = zLanguage.txText[ "item_fivesecond" ];
					UICtrl.PrjLst[(int)zItemStart.Proj.GameReady].Objlst[(int)zItemStart.OJ_GameReady.txItemDetail].FileName = zLanguage.txText[ "item_fivesecond_ex" ];
				break;

				case (int)eItemType.TwoGold:
					UICtrl.PrjLst[(int)zItemStart.Proj.GameReady].Objlst[(int)zItemStart.OJ_GameReady.txSelectItem].FileName = zLanguage.txText[ "item_coindouble" ];
					UICtrl.PrjLst[(int)zItemStart.Proj.GameReady].Objlst[(int)zItemStart.OJ_GameReady.txItemDetail].FileName = zLanguage.txText[ "item_coindouble_ex" ];
				break;

				case (int)eItemType.TenGold:
					UICtrl.PrjLst[(int)zItemStart.Proj.GameReady].Objlst[(int)zItemStart.OJ_GameReady.txSelectItem].FileName = zLanguage.txText[ "item_golddecuple" ];
					UICtrl.PrjLst[(int)zItemStart.Proj.GameReady].Objlst[(int)zItemStart.OJ_GameReady.txItemDetail].FileName = zLanguage.txText[ "item_golddecuple_ex" ];
				break;

				case (int)eItemType.FreeRed:
					UICtrl.PrjLst[(int)zItemStart.Proj.GameReady].Objlst[(int)zItemStart.OJ_GameReady.txSelectItem].FileName = zLanguage.txText[ "item_noredcoin" ];
					UICtrl.PrjLst[(int)zItemStart.Proj.GameReady].Objlst[(int)zItemStart.OJ_GameReady.txItemDetail].FileName = zLanguage.txText[ "item_noredcoin_ex" ];
				break;

				case (int)eItemType.Long500m:
					UICtrl.PrjLst[(int)zItemStart.Proj.GameReady].Objlst[(int)zItemStart.OJ_GameReady.txSelectItem].FileName = zLanguage.txText[ "item_500m" ];
					UICtrl.PrjLst[(int)zItemStart.Proj.GameReady].Objlst[(int)zItemStart.OJ_GameReady.txItemDetail].FileName = zLanguage.txText[ "item_500m_ex" ];
				break;
				
				case (int)eItemType.Long1500m:
					UICtrl.PrjLst[(int)zItemStart.Proj.GameReady].Objlst[(int)zItemStart.OJ_GameReady.txSelectItem].FileName = zLanguage.txText[ "item_1500m" ];
					UICtrl.PrjLst[(int)zItemStart.Proj.GameReady].Objlst[(int)zItemStart.OJ_GameReady.txItemDetail].FileName = zLanguage.txText[ "item_1500m_ex" ];
				break;

			}			
		
			int i;
			bool NewItem = false;
			
			// Picking either distance item while the other sits in a slot leaves the slots, total
			// and counts unchanged.
			if( index == (int)eItemType.Long1500m ) // 아이템 500m와 1500m는 같이 장착할 수 없음
			{
				for( i=0; i<5; i++ )
				{
					if( ItemLst[i] == (int)eItemType.Long500m )
					{				
						return;
					}
				}				
			}
			
			i=0;
			if( index == (int)eItemType.Long500m )
			{
				for( i=0; i<5; i++ )
				{
					if( ItemLst[i] == (int)eItemType.Long1500m )
					{				
						return;
					}
				}				
			}
			
			
			i=0;
			// An item already in a slot is added again only if it stacks (SpeedDown or
			// JackpotTime) and holds fewer than 5. Other repeats end here with no change.
			for( i=0; i<5; i++ ) // 이미 장착된 아이템인지 확인
			{
				if( ItemLst[i] == index )
				{
					if( ItemLst[i] == (int)eItemType.SpeedDown 
						|| ItemLst[i] == (int)eItemType.JackpotTime ) // speeddown & boomigon
					{
						if( ItemsInfo[index] < 5 ) // 현재 수량이 5보다 적으면 추가
						{
							NewItem = true;
							break;
						}
					}					
					return;
				}
			}
				
			// Chooses the slot. A stackable item reuses the slot it already holds. A new item
			// takes the first empty slot (value 7) and starts its count at 0. For example, with
			// slots {3,7,7,7,7} and a new pick, i becomes 1.
			for( i=0; i<5; i++ )
			{
				if( ItemLst[i] == (int)eItemType.SpeedDown && index == (int)eItemType.SpeedDown ||
					ItemLst[i] == (int)eItemType.JackpotTime && index == (int)eItemType.JackpotTime ) // speeddown & boomigon
				{
					break;
				}
				else if( !NewItem && ItemLst[i] == 7 ) 
				{
					ItemsInfo[index] = 0;
					break;
				}				
			}
			
			// The slot index found above decides whether the purchase goes on.
			if( i == 4 ) // 장차할 슬롯이 없음
				return;

			// The check covers all items already reserved. For example, with 100 reserved, a price
			// of 60 and 150 gold, 160 > 150 opens the buy-gold window and nothing changes.
			if( ( gTotPrice + ItemPrice[index] ) > PlayerPrefs.GetInt( "GoldCnt", 0) ) // 만약 보유한 재화보다 더 구매하려 할시 돈부족하다고 메시지를 날려버림
			{
				UICtrl.PrjLst[(int)zItemStart.Proj.BuyGold].visible = true;
				return;
			}					
			
			gTotPrice += ItemPrice[index];
			UICtrl.PrjLst[(int)zItemStart.Proj.GameReady].Objlst[(int)zItemStart.OJ_GameReady.txTotPay].FileName = gTotPrice.ToString( "#,0" );
			
			// Slot i, its icon page and the item count are kept in step; removing a slot in Update
			// relies on the icon page to know which item to refund.
			ItemLst[i] = index;
			ItemsInfo[index]++;
			
			UICtrl.PrjLst[(int)zItemStart.Proj.BuyItem].Objlst[i].Page = index;
			
			// Stackable items show a multiply mark and their count on the slot; other items hide
			// both.
			if( ItemLst[i] == (int)eItemType.SpeedDown || ItemLst[i] == (int)eItemType.JackpotTime )
			{
				UICtrl.PrjLst[(int)zItemStart.Proj.BuyItem].Objlst[(int)zItemStart.OJ_BuyItem.ImgX01+i].visible = true;
				UICtrl.PrjLst[(int)zItemStart.Proj.BuyItem].Objlst[(int)zItemStart.OJ_BuyItem.NUM01+i].Page = ItemsInfo[index];
				UICtrl.PrjLst[(int)zItemStart.Proj.BuyItem].Objlst[(int)zItemStart.OJ_BuyItem.NUM01+i].visible = true;
			}
			else
			{				
				UICtrl.PrjLst[(int)zItemStart.Proj.BuyItem].Objlst[(int)zItemStart.OJ_BuyItem.ImgX01+i].visible = false;
				UICtrl.PrjLst[(int)zItemStart.Proj.BuyItem].Objlst[(int)zItemStart.OJ_BuyItem.NUM01+i].visible = false;
			}
		}
	} // void onScrollButtonClick( int PrjIdx, int index, int x, int y )
	
	/// <summary>
	/// Called per drawn project; no case does anything yet.
	/// </summary>
	void onPrjDrawFinish( int PrjIdx )
	{
		switch( (zItemStart.Proj)PrjIdx )
		{
			case zItemStart.Proj.BackGround:
			break;
			
			case zItemStart.Proj.GameReady:
			break;
			
			case zItemStart.Proj.BuyItem:

			break;
			
			case zItemStart.Proj.ItemScroll:
			break;
			
		}	
	}
	
	/// <summary>
	/// CharStyle indexes the saved comma list of character levels, one entry per character. Level 0
	/// means not bought, 101 is the top level, and anything else can be raised.
	/// </summary>
	void InitLevel( int CharStyle )
	{
		Debug.Log( "ChLevel:" + PlayerPrefs.GetString( zUtil.Base64Encode( "ChLevel" ) ) );
		// The level list is stored under a Base64-encoded key, so it must be read and written
		// through zUtil.Base64Encode("ChLevel").
		string[] lv = PlayerPrefs.GetString( zUtil.Base64Encode( "ChLevel" ) ).Split(',');
		
		int nowlv = int.Parse(lv[CharStyle]);
		
		int i=0;
		foreach( zObject obj in UICtrl.ScrollCtr.Scrolls[(int)zItemStart.Proj.CharWin].Objlst )
		{
			// Labels follow scroll order, so the n-th list entry must belong to the n-th character
			// group.
			UICtrl.GroupLst[obj.index].Objlst[(int)zItemStart.GP_CharItem.txLevel].FileName = "Lv." + lv[i];
			i++;
		}
		UICtrl.GroupLst[CharStyle+1].Objlst[(int)zItemStart.GP_CharItem.charselect].Page = 1;

		// The buy button, price digits and multiply mark start hidden and are shown again only for
		// a character not yet bought.
		UICtrl.PrjLst[(int)zItemStart.Proj.CharWin].Objlst[(int)zItemStart.OJ_CharWin.buyit].visible = false;
		UICtrl.PrjLst[(int)zItemStart.Proj.CharWin].Objlst[(int)zItemStart.OJ_CharWin.NUM1].visible = false;
		UICtrl.PrjLst[(int)zItemStart.Proj.CharWin].Objlst[(int)zItemStart.OJ_CharWin.NUM2].visible = false;
		UICtrl.PrjLst[(int)zItemStart.Proj.CharWin].Objlst[(int)zItemStart.OJ_CharWin.x].visible = false;

		if(nowlv == 0)
		{
			// The price shown comes from NowSelectChar, not CharStyle, so callers must set
			// NowSelectChar for the shown price to match.
			UICtrl.SetNumberObj((int)zItemStart.Proj.CharWin,(int)zItemStart.OJ_CharWin.NUM1, CharPrice[NowSelectChar], 10);
			UICtrl.PrjLst[(int)zItemStart.Proj.CharWin].Objlst[(int)zItemStart.OJ_CharWin.x].visible = true;		
			UICtrl.PrjLst[(int)zItemStart.Proj.CharWin].Objlst[(int)zItemStart.OJ_CharWin.buyit].visible = true;
			UICtrl.PrjLst[(int)zItemStart.Proj.CharWin].Objlst[(int)zItemStart.OJ_CharWin.txDetail].FileName = "---";
			UICtrl.PrjLst[(int)zItemStart.Proj.CharWin].Objlst[(int)zItemStart.OJ_CharWin.PayLv].FileName = "---";
		}
		else if( nowlv == 101 )
		{
			// Only characters already owned become the saved "CharStyle"; picking one not bought
			// leaves the saved choice alone.
			PlayerPrefs.SetInt( "CharStyle", CharStyle );
			UICtrl.PrjLst[(int)zItemStart.Proj.CharWin].Objlst[(int)zItemStart.OJ_CharWin.txDetail].FileName = "Max Level \n " + zLanguage.txText["char_linebonus"] + " : 3000 m";
			UICtrl.PrjLst[(int)zItemStart.Proj.CharWin].Objlst[(int)zItemStart.OJ_CharWin.PayLv].FileName = zLanguage.txText[ "msg_nobuy" ];
		}
		else
		{
			PlayerPrefs.SetInt( "CharStyle", CharStyle );
			// Next level and line bonus come from the current level. For example, level 5 shows
			// next level 6, a bonus of 150 m (5*30) and a cost of 500 gold (5*100), the same cost
			// the level-up button charges.
			UICtrl.PrjLst[(int)zItemStart.Proj.CharWin].Objlst[(int)zItemStart.OJ_CharWin.txDetail].FileName = zLanguage.txText["char_nextlv"] + " : " + ( nowlv + 1 ).ToString( ) + "\n" + zLanguage.txText["char_linebonus"] + " : " + ( nowlv * 30 ).ToString( "#,0" ) + " m";			
			UICtrl.PrjLst[(int)zItemStart.Proj.CharWin].Objlst[(int)zItemStart.OJ_CharWin.PayLv].FileName = ( nowlv * 100 ).ToString( );
		}
	}
	
	public void SetLanguage()
	{
		// Loads the language texts and skin into UICtrl, so it has to run after LoadXML and before
		// any zLanguage.txText lookup in Start.
		MainSkin = zLanguage.InitLanguage( UICtrl );
		switch( zLanguage.eLang )
		{
			// The buy button and ready title take their art page from the language: 0 Korean, 2
			// Japanese, 3 Chinese, 1 for all others.
			case zLanguage.Language._Korean: UICtrl.PrjLst[(int)zItemStart.Proj.CharWin].Objlst[(int)zItemStart.OJ_CharWin.buyit].Page = UICtrl.PrjLst[(int)zItemStart.Proj.GameReady].Objlst[(int)zItemStart.OJ_GameReady.ready_title].Page =  0; break;
			case zLanguage.Language._Japanese: UICtrl.PrjLst[(int)zItemStart.Proj.CharWin].Objlst[(int)zItemStart.OJ_CharWin.buyit].Page = UICtrl.PrjLst[(int)zItemStart.Proj.GameReady].Objlst[(int)zItemStart.OJ_GameReady.ready_title].Page =  2; break;
			case zLanguage.Language._Chinese: UICtrl.PrjLst[(int)zItemStart.Proj.CharWin].Objlst[(int)zItemStart.OJ_CharWin.buyit].Page = UICtrl.PrjLst[(int)zItemStart.Proj.GameReady].Objlst[(int)zItemStart.OJ_GameReady.ready_title].Page =  3; break;
			default: UICtrl.PrjLst[(int)zItemStart.Proj.CharWin].Objlst[(int)zItemStart.OJ_CharWin.buyit].Page = UICtrl.PrjLst[(int)zItemStart.Proj.GameReady].Objlst[(int)zItemStart.OJ_GameReady.ready_title].Page =  1; break;
		}
	}
	
	void Start () 
	{
		if( PlayerPrefs.GetInt( "SoundONOFF", 1 ) == 1 )
			GameObject.Find( "Main Camera" ).GetComponent<AudioListener>().audio.mute = false;
		else
			GameObject.Find( "Main Camera" ).GetComponent<AudioListener>().audio.mute = true;
		
		// Records that this screen was reached through the store flag before the store scene can
		// be loaded.
		PlayerPrefs.SetInt( "Store", 1 );
		zWebdata = new zWebData( OnLoadWeb );	
		
		// Layout space is 640 by 960. The scroll callback is the only callback passed, so item and
		// character picks arrive through onScrollButtonClick.
		UICtrl = new zInterFaceCtrl( new Vector2( 640, 960 ), null,
		new OnScrollClick( onScrollButtonClick ), true );
		
		UICtrl.LoadXML( "ItemStart" );

		string[] NTxt = "NUM34,x".Split( ',' );
		foreach( string str in NTxt )
		{
			// Resources named here are left out of hit tests, so taps on them fall through to
			// whatever is under them.
			UICtrl.NonClickResIndex.Add( UICtrl.GetResourceIndex( str, false ) );
		}
		
		SetLanguage( );
		
		for( int i=(int)zItemStart.OJ_LevelUP.star01; i<=(int)zItemStart.OJ_LevelUP.star10; i++ )
		{
			// Sets each star's rotation pivot to its centre, so the per-frame spin in Update turns
			// it in place.
			UICtrl.PrjLst[(int)zItemStart.Proj.LevelUP].Objlst[i].RotOffect = new Vector2( UICtrl.PrjLst[(int)zItemStart.Proj.LevelUP].Objlst[i].width/2,UICtrl.PrjLst[(int)zItemStart.Proj.LevelUP].Objlst[i].height/2 );
		}

		zBub = new zBubbleCtrl( UICtrl, null );
		
		// A first run gets seven "not received" flags; the trailing comma is kept when the flags
		// are reset after a present is opened.
		if( !PlayerPrefs.HasKey( "PresentGet" ) )
			PlayerPrefs.SetString( "PresentGet", "0,0,0,0,0,0,0," );
		
		string[] gftxt = PlayerPrefs.GetString( "PresentGet" ).Split( ',' );
		
		if( gftxt.Length >= 5 )
		{
			for( int i=0; i<7; i++ )
			{
				// A received letter shows its own page i; a missing one shows page 7 and blocks
				// the present.
				if( int.Parse( gftxt[i] ) == 1 ) // 이미 받았음 present index = 0 ~ 6까지
				{
					UICtrl.PrjLst[(int)zItemStart.Proj.BuyItem].Objlst[(int)zItemStart.OJ_BuyItem.foxtail_letter01+i].Page = i;
				}
				else // 안 받았음
				{
					UICtrl.PrjLst[(int)zItemStart.Proj.BuyItem].Objlst[(int)zItemStart.OJ_BuyItem.foxtail_letter01+i].Page = 7;
					AllGet = false;
				}
			}
		}
		zPlayTime = new scPlayTimeCheck( );
		
		UICtrl.PrjLst[(int)zItemStart.Proj.GameReady].Objlst[(int)zItemStart.OJ_GameReady.txGold].FileName = PlayerPrefs.GetInt( "GoldCnt", 0 ).ToString( "#,0" );
		UICtrl.PrjLst[(int)zItemStart.Proj.GameReady].Objlst[(int)zItemStart.OJ_GameReady.txGr].FileName = PlayerPrefs.GetInt( "GrapeCnt", 0 ).ToString( "#,0" );
		
		sLoading = new scLoading( MainSkin );
		
		// 배경화면 생성
		for( int y=0; y<15; y++ )
		{
			for( int x=0; x<10; x++ )
			{
				// Tiles the 64-pixel pattern over 10 columns and 15 rows, which covers the 640 by
				// 960 layout exactly.
				zObject obj = UICtrl.PrjLst[(int)zItemStart.Proj.BackGround].Objlst[(int)zItemStart.OJ_BackGround.bgpattern].Clone( );
				obj.x = x*64;
				obj.y = y*64;			
				UICtrl.PrjLst[(int)zItemStart.Proj.BackGround].Objlst.Add( obj );
			}
		}
		
		// 아이템 구매 부분의 스크롤 생성
		UICtrl.ScrollCtr.AddScroll( (int)zItemStart.Proj.GameReady, UICtrl.PrjLst[(int)zItemStart.Proj.GameReady].Objlst[(int)zItemStart.OJ_GameReady.rtItemSelect].rect, 
		(int)UICtrl.PrjLst[(int)zItemStart.Proj.GameReady].Objlst[(int)zItemStart.OJ_GameReady.Scroll_Item].width, (int)UICtrl.PrjLst[(int)zItemStart.Proj.GameReady].Objlst[(int)zItemStart.OJ_GameReady.Scroll_Item].height, true );
		// The ItemScroll object list is used as a staging buffer. Seven item buttons, one page per
		// item type, are put in, handed to the scroll by reference, then cleared so the list can
		// be reused.
		for( int i=0; i<7; i++ )
		{
			zObject obj = UICtrl.PrjLst[(int)zItemStart.Proj.GameReady].Objlst[(int)zItemStart.OJ_GameReady.Scroll_Item].Clone( );
			obj.Page = i;
			UICtrl.PrjLst[(int)zItemStart.Proj.ItemScroll].Objlst.Add( obj );
		}
		UICtrl.ScrollCtr.AddScrollItems( (int)zItemStart.Proj.GameReady, ref UICtrl.PrjLst[(int)zItemStart.Proj.ItemScroll].Objlst );
		UICtrl.ScrollCtr.Scrolls[(int)zItemStart.Proj.GameReady].scrollPos.x = 250; // 무료 그룹 버튼을 중앙으로 가져 옴
		UICtrl.PrjLst[(int)zItemStart.Proj.ItemScroll].Objlst.Clear( );
		
		// 캐릭터 구매 부분 스크롤 생성
		UICtrl.ScrollCtr.AddScroll( (int)zItemStart.Proj.CharWin, UICtrl.PrjLst[(int)zItemStart.Proj.CharWin].Objlst[(int)zItemStart.OJ_CharWin.rtScroll].rect, 
		UICtrl.GroupLst[(int)zItemStart.Group.CharItem].Width, UICtrl.GroupLst[(int)zItemStart.Group.CharItem].Height, true );		
		for( int i=0; i<6; i++ )
		{
			// Each of the six characters gets a cloned group appended to GroupLst; AddGroupObj
			// refers to it by its position, GroupLst.Count-1.
			zGroup obj = UICtrl.GroupLst[(int)zItemStart.Group.CharItem].Clone( );				
			UICtrl.GroupLst.Add( obj );
			
			obj.Objlst[(int)zItemStart.GP_CharItem.txLevel].FileName = "Lv. 1";
			obj.Objlst[(int)zItemStart.GP_CharItem.txName].FileName = zLanguage.txText[ "char_name"+i ];
			
			obj.Objlst[(int)zItemStart.GP_CharItem.SelectChar].Page = i;

			UICtrl.AddGroupObj( UICtrl.PrjLst[(int)zItemStart.Proj.ItemScroll].Objlst, UICtrl.GroupLst.Count-1, "nn","nn", 0, 0,
					UICtrl.GroupLst[(int)zItemStart.Group.CharItem].Width, UICtrl.GroupLst[(int)zItemStart.Group.CharItem].Height, true );			
		}
		UICtrl.ScrollCtr.AddScrollItems( (int)zItemStart.Proj.CharWin, ref UICtrl.PrjLst[(int)zItemStart.Proj.ItemScroll].Objlst );		
		
		// The saved "CharStyle" defaults to 0 when missing, in both this call and the lines below.
		InitLevel(PlayerPrefs.GetInt("CharStyle"));
		NowSelectChar = PlayerPrefs.GetInt("CharStyle",0);
		UICtrl.PrjLst[(int)zItemStart.Proj.CharWin].Objlst[(int)zItemStart.OJ_CharWin.txEffect].FileName = zLanguage.txText[ "ch_Effect" ] + " : " + zLanguage.txText[ "char_Eff" + PlayerPrefs.GetInt("CharStyle",0).ToString( ) ];
		UICtrl.PrjLst[(int)zItemStart.Proj.CharWin].Objlst[(int)zItemStart.OJ_CharWin.txCharDetail].FileName = zLanguage.txText[ "char_exp" + PlayerPrefs.GetInt("CharStyle",0).ToString( ) ];
	}
	
	void Update () 
	{	
		// Stars spin one step per frame, only while the level-up popup is shown.
		if( UICtrl.PrjLst[(int)zItemStart.Proj.LevelUP].visible )
		{
			for( int i=(int)zItemStart.OJ_LevelUP.star01; i<=(int)zItemStart.OJ_LevelUP.star10; i++ )
			{
				UICtrl.PrjLst[(int)zItemStart.Proj.LevelUP].Objlst[i].RotAngle ++;	
			}
		}
	
		if( AllGet ) // 보너스 열쇠를 다 얻으면 ...
		{
			zBub.Action( (int)zItemStart.Proj.GameReady, (int)zItemStart.OJ_GameReady.present, true, 1, 500 );
		}

		// The bubble effect and play-time counter update every frame even while loading. The
		// remaining runs and tail time are redrawn before the NowLoading check.
		zBub.Update( );
		zPlayTime.Update( );

		UICtrl.SetNumberCenter( (int)zItemStart.Proj.GameReady, (int)zItemStart.OJ_GameReady.NUM1, zPlayTime.TimeCnt, 3, 17 );
		UICtrl.PrjLst[(int)zItemStart.Proj.GameReady].Objlst[(int)zItemStart.OJ_GameReady.TailTime].FileName = zPlayTime.TimeStr;
			
		if( NowLoading )
			return;
		
		int PrjIdx, index;
				
		// Gets the project and object under the current tap, if any; each case below maps one
		// button to its action.
		if( UICtrl.GetObjectFromPosition( out PrjIdx, out index, true, true ) )
		{
			Debug.Log( (zItemStart.Proj)PrjIdx + " / " + index );
			switch( (zItemStart.Proj)PrjIdx )
			{
				case zItemStart.Proj.GetPresent:
					switch( (zItemStart.OJ_GetPresent)index )
					{
						case zItemStart.OJ_GetPresent.SmallBt:
							UICtrl.PrjLst[(int)zItemStart.Proj.GetPresent].visible = false;
						break;
					}
				break;				
				
				case zItemStart.Proj.BuyGold:
					switch( (zItemStart.OJ_BuyGold)index )
					{
						case zItemStart.OJ_BuyGold.btOK: // 구매하다 버튼 클릭
							NowLoading = true;
							Application.LoadLevel( "Store" );
						break;
						
						case zItemStart.OJ_BuyGold.btCancel: // 취소 버튼 클릭
							UICtrl.PrjLst[(int)zItemStart.Proj.BuyGold].visible = false;
						break;
					}
				break;
				
				case zItemStart.Proj.BuyWin:
					switch( (zItemStart.OJ_BuyWin)index )
					{
						case zItemStart.OJ_BuyWin.btAdv:
							UICtrl.PrjLst[(int)zItemStart.Proj.BuyWin].visible = false;
							// Stores a preference flag before the video ad is shown, and hides the
							// window first so it is gone when the ad returns.
							PlayerPrefs.SetInt( "Vungle", 2 );
							VungleAndroid.displayAdvert( );				
						break;
					
						case zItemStart.OJ_BuyWin.btOK:
							NowLoading = true;
							Application.LoadLevel( "Store" );  // 스토어로 이동
						break;
						
						case zItemStart.OJ_BuyWin.btCancel:
							UICtrl.PrjLst[(int)zItemStart.Proj.BuyWin].visible = false;
						break;
					}
				break;
				
				case zItemStart.Proj.BuyGrape:
					switch( (zItemStart.OJ_BuyGrape)index )
					{
						case zItemStart.OJ_BuyGrape.btOK:
							NowLoading = true;
							Application.LoadLevel( "Store" );
						break;
						
						case zItemStart.OJ_BuyGrape.btCancel:
							UICtrl.PrjLst[(int)zItemStart.Proj.BuyGrape].visible = false;
						break;
					}
				break;
				
				case zItemStart.Proj.LevelUP:
					UICtrl.PrjLst[(int)zItemStart.Proj.LevelUP].visible = false;
				break;
				
				case zItemStart.Proj.CharWin:
					switch( (zItemStart.OJ_CharWin)index )
					{
						case zItemStart.OJ_CharWin.buyit:							
							// Characters are bought with grapes. On success the character's level
							// entry becomes 1, and it is saved and shown as the current choice.
							if( ( PlayerPrefs.GetInt( "GrapeCnt", 0 ) - CharPrice[NowSelectChar] ) >= 0 ) // 포도가 충분함
							{
								PlayerPrefs.SetInt( "GrapeCnt", PlayerPrefs.GetInt( "GrapeCnt" ) - CharPrice[NowSelectChar] );
								UICtrl.PrjLst[(int)zItemStart.Proj.GameReady].Objlst[(int)zItemStart.OJ_GameReady.txGr].FileName = PlayerPrefs.GetInt( "GrapeCnt", 0 ).ToString( "#,0" );
								
								string[] txt = PlayerPrefs.GetString( zUtil.Base64Encode( "ChLevel" ) ).Split(',');
								txt[NowSelectChar] = "1";
								
								string str = string.Empty;
								
						        // Rebuilds the list with a comma after every entry, the same way
						        // it is read back by Split(',').
						        foreach (string tmp in txt) 
								{
						            str += tmp + ",";
						        }
						        PlayerPrefs.SetString( zUtil.Base64Encode( "ChLevel" ), str );				
								PlayerPrefs.SetInt("CharStyle",NowSelectChar);
								InitLevel(PlayerPrefs.GetInt("CharStyle"));
							}
							else // 포도가 부족함
							{
								UICtrl.PrjLst[(int)zItemStart.Proj.BuyGrape].visible = true; // 포도 부족하다는 창을 띄움
							}
						break;
						
						case zItemStart.OJ_CharWin.button_lvup:
							string[] txt2 = PlayerPrefs.GetString( zUtil.Base64Encode( "ChLevel" ) ).Split(',');
							
							// Upgrades the character shown (NowSelectChar); one not bought yet
							// (level 0) is bought with the buy button instead.
							int nl = int.Parse(txt2[NowSelectChar]);
							
							if( nl == 101 || nl == 0 )
								return;
							
							// The level-up cost matches the n*100 shown by InitLevel and, as for items,
							// counts the gold reserved in gTotPrice; with too little gold the buy-gold
							// window opens and nothing changes.
							if( ( gTotPrice + nl * 100 ) > PlayerPrefs.GetInt( "GoldCnt", 0 ) ) // 보석이 부족함
							{
								UICtrl.PrjLst[(int)zItemStart.Proj.BuyGold].visible = true; // 골드 부족하다는 창을 띄움
								return;
							}
							else
							{							
								// Success path: shows the popup with the new level, charges nl*100
								// gold, saves the raised level and redraws the labels. For
								// example, level 3 costs 300 and shows "Level 4".
								UICtrl.PrjLst[(int)zItemStart.Proj.LevelUP].Objlst[(int)zItemStart.OJ_LevelUP.txLevel].FileName = "Level " + ( nl + 1 ).ToString( );
								UICtrl.PrjLst[(int)zItemStart.Proj.LevelUP].visible = true;
								PlayerPrefs.SetInt( "GoldCnt", PlayerPrefs.GetInt( "GoldCnt" ) - ( nl * 100 ) );
								UICtrl.PrjLst[(int)zItemStart.Proj.GameReady].Objlst[(int)zItemStart.OJ_GameReady.txGold].FileName = PlayerPrefs.GetInt( "GoldCnt", 0 ).ToString( "#,0" );
								txt2[NowSelectChar] = ( nl + 1 ).ToString( );
							
								string str2 = string.Empty;
								
						        foreach (string tmp in txt2) 
								{
						            str2 += tmp + ",";
						        }
						        PlayerPrefs.SetString( zUtil.Base64Encode( "ChLevel" ), str2 );				
							
								// "CharStyle" equals NowSelectChar here, because InitLevel saved
								// it when this owned character was picked.
								InitLevel(PlayerPrefs.GetInt("CharStyle"));
								audio.PlayOneShot( sndLevelUP );
							}
						break;
						
						case zItemStart.OJ_CharWin.rtItem:
							UICtrl.PrjLst[(int)zItemStart.Proj.CharWin].visible = false;
							// The item scroll is switched off while the character window is open,
							// so drags there don't move it, and on again on return.
							UICtrl.ScrollCtr.Scrolls[(int)zItemStart.Proj.GameReady].isUse = true;
						break;
					}
				break;
				
				case zItemStart.Proj.GameReady:
					switch( (zItemStart.OJ_GameReady)index )
					{
						case zItemStart.OJ_GameReady.rtITem:
							UICtrl.ScrollCtr.Scrolls[(int)zItemStart.Proj.GameReady].isUse = false;
							UICtrl.PrjLst[(int)zItemStart.Proj.CharWin].visible = true;
						break;
						
						case zItemStart.OJ_GameReady.present:
							if( AllGet == false )
								return;
							
							// Picks one of four gifts: 200 to 800 gold in steps of 100, 1 to 5
							// roulette spins, 1 to 5 extra runs through zPlayTime, or one grape.
							switch( Random.Range( 0,4 ) )
							{
								case 0:
									UICtrl.PrjLst[(int)zItemStart.Proj.GetPresent].Objlst[(int)zItemStart.OJ_GetPresent.gifts].Page = 6;
									int ng = Random.Range( 2,9 ) * 100;
									UICtrl.PrjLst[(int)zItemStart.Proj.GetPresent].Objlst[(int)zItemStart.OJ_GetPresent.txCnt].FileName = ng.ToString( );
									PlayerPrefs.SetInt( "GoldCnt", PlayerPrefs.GetInt( "GoldCnt" ) + ng );
									UICtrl.PrjLst[(int)zItemStart.Proj.GameReady].Objlst[(int)zItemStart.OJ_GameReady.txGold].FileName = PlayerPrefs.GetInt( "GoldCnt", 0 ).ToString( "#,0" );
								break;
								
								case 1:
									UICtrl.PrjLst[(int)zItemStart.Proj.GetPresent].Objlst[(int)zItemStart.OJ_GetPresent.gifts].Page = 8;
									int nr = Random.Range( 1,6 );
									UICtrl.PrjLst[(int)zItemStart.Proj.GetPresent].Objlst[(int)zItemStart.OJ_GetPresent.txCnt].FileName = nr.ToString( );
									PlayerPrefs.SetInt( "TotRouletteCnt", PlayerPrefs.GetInt( "TotRouletteCnt" ) + nr );
								break;
								
								case 2:
									UICtrl.PrjLst[(int)zItemStart.Proj.GetPresent].Objlst[(int)zItemStart.OJ_GetPresent.gifts].Page = 5;
									int nt = Random.Range( 1,6 );
									UICtrl.PrjLst[(int)zItemStart.Proj.GetPresent].Objlst[(int)zItemStart.OJ_GetPresent.txCnt].FileName = nt.ToString( );
									zPlayTime.AddTailCnt( nt );									
								break;
								
								case 3:
									UICtrl.PrjLst[(int)zItemStart.Proj.GetPresent].Objlst[(int)zItemStart.OJ_GetPresent.gifts].Page = 4;
									UICtrl.PrjLst[(int)zItemStart.Proj.GetPresent].Objlst[(int)zItemStart.OJ_GetPresent.txCnt].FileName = "1";
									PlayerPrefs.SetInt( "GrapeCnt", PlayerPrefs.GetInt( "GrapeCnt" ) + 1 );
									UICtrl.PrjLst[(int)zItemStart.Proj.GameReady].Objlst[(int)zItemStart.OJ_GameReady.txGr].FileName = PlayerPrefs.GetInt( "GrapeCnt", 0 ).ToString( "#,0" );
								break;
							}
							
							// Opening the present uses up all seven letters; flags and icons go
							// back to "not received" and AllGet turns off.
							PlayerPrefs.SetString( "PresentGet", "0,0,0,0,0,0,0," );
							for( int i=0; i<7; i++ )
							{							
								UICtrl.PrjLst[(int)zItemStart.Proj.BuyItem].Objlst[(int)zItemStart.OJ_BuyItem.foxtail_letter01+i].Page = 7;						
							}
							UICtrl.PrjLst[(int)zItemStart.Proj.GetPresent].visible = true;
							AllGet = false;
						break;							
						
						case zItemStart.OJ_GameReady.shop:
						case zItemStart.OJ_GameReady.charge:
							NowLoading = true;
							Application.LoadLevel( "Store" );  // 스토어로 이동
						break;
						
						case zItemStart.OJ_GameReady.back:
							NowLoading = true;
							Application.LoadLevel( "NewRank" );
						break;
						
						case zItemStart.OJ_GameReady.start_button:							
						case zItemStart.OJ_GameReady.letsrun_fox:
							// With no runs left, the buy window opens instead of a run, and its ad
							// button shows only when a video can be played.
							if( zPlayTime.TimeCnt == 0 )
							{
								if( VungleAndroid.isVideoAvailable() )
								{
									UICtrl.PrjLst[(int)zItemStart.Proj.BuyWin].Objlst[(int)zItemStart.OJ_BuyWin.btAdv].visible = true;
									UICtrl.PrjLst[(int)zItemStart.Proj.BuyWin].Objlst[(int)zItemStart.OJ_BuyWin.txAdv].visible = true;
								}
								else
								{
									UICtrl.PrjLst[(int)zItemStart.Proj.BuyWin].Objlst[(int)zItemStart.OJ_BuyWin.btAdv].visible = false;
									UICtrl.PrjLst[(int)zItemStart.Proj.BuyWin].Objlst[(int)zItemStart.OJ_BuyWin.txAdv].visible = false;
								}
								
								UICtrl.PrjLst[(int)zItemStart.Proj.BuyWin].visible = true;
							}
							else // 플레이 횟수가 남음
							{
								// Spends one run and saves it as "TailCnt". It then charges the
								// reserved item gold and saves the per-item counts as seven
								// comma-ended numbers for the game scene.
								zPlayTime.TimeCnt --; // 티켓수 1 감소
								PlayerPrefs.SetInt( "TailCnt", zPlayTime.TimeCnt );
								PlayerPrefs.SetInt( "GoldCnt", PlayerPrefs.GetInt( "GoldCnt", 0 ) - gTotPrice ); // 장착한 아이템 가격 만큼 재화 감소
								
								string itxt = string.Empty;
								for( int i=0; i<7; i++ )
								{
									itxt = itxt + ItemsInfo[i] + ",";
								}
								PlayerPrefs.SetString( "ItemInfo", itxt );			
								
								NowLoading = true;
								// Cycles the stage through 0, 1 and 2; for example, a saved 2
								// becomes 0.
								PlayerPrefs.SetInt( "EndlessStage", ( PlayerPrefs.GetInt( "EndlessStage", 0 ) + 1 ) % 3 );							
								Application.LoadLevel( "PlayGame" );  // 게임 시작
							}
						break;
						
						case zItemStart.OJ_GameReady.star:
						break;
					}
				break;
				
				case zItemStart.Proj.BuyItem:
					switch( (zItemStart.OJ_BuyItem)index )
					{
						case zItemStart.OJ_BuyItem.myitem_icon01:
						case zItemStart.OJ_BuyItem.myitem_icon02:
						case zItemStart.OJ_BuyItem.myitem_icon03:
						case zItemStart.OJ_BuyItem.myitem_icon04:
							
							// Tapping a filled slot empties it. Here index is used as the slot
							// number, matching how onScrollButtonClick writes slot i to Objlst[i].
							if( UICtrl.PrjLst[(int)zItemStart.Proj.BuyItem].Objlst[index].Page == 7 ) // 쵸이스를 하려는 슬롯이 이미 비어 있다면
							{
								;
							}
							else // 이미 있을 때
							{
								// The refund is the price times the stacked count. For example,
								// three copies of an item priced 40 give back 120.
								gTotPrice -= ItemPrice[UICtrl.PrjLst[(int)zItemStart.Proj.BuyItem].Objlst[index].Page] * ItemsInfo[UICtrl.PrjLst[(int)zItemStart.Proj.BuyItem].Objlst[index].Page];
								ItemsInfo[UICtrl.PrjLst[(int)zItemStart.Proj.BuyItem].Objlst[index].Page] = 0;
								UICtrl.PrjLst[(int)zItemStart.Proj.BuyItem].Objlst[index].Page = 7;
								ItemLst[index] = 7;
								UICtrl.PrjLst[(int)zItemStart.Proj.BuyItem].Objlst[(int)zItemStart.OJ_BuyItem.ImgX01+index].visible = false;
								UICtrl.PrjLst[(int)zItemStart.Proj.BuyItem].Objlst[(int)zItemStart.OJ_BuyItem.NUM01+index].visible = false;
								UICtrl.PrjLst[(int)zItemStart.Proj.GameReady].Objlst[(int)zItemStart.OJ_GameReady.txTotPay].FileName = gTotPrice.ToString( "#,0" );	
							}
						break;
					}
				break;
				
				case zItemStart.Proj.ItemScroll:					
				break;
			}
		}		
		// Lets the interface controller handle its own input and scrolling after the taps above
		// are dealt with.
		UICtrl.Update( );
	}
	
	void OnGUI()
	{
		GUI.skin = MainSkin;
		// The loading overlay is drawn after the screen, so it covers it once NowLoading is set.
		UICtrl.DrawAllObject( true );
		
		if( NowLoading )
		{
			sLoading.OnGUI( );
		}
	}
}

/// <summary>
/// Draws the "Loading" layout with its own interface controller and the skin it is given;
/// scItemReady calls its OnGUI every GUI pass while loading.
/// </summary>
public class scLoading
{
	public GUISkin MainSkin;
	zInterFaceCtrl UICtrl;
	
	public scLoading( GUISkin MainSkin )
	{
		this.MainSkin = MainSkin;
		// No scroll callback is passed, so this overlay only draws and takes no taps.
		UICtrl = new zInterFaceCtrl( new Vector2( 640, 960 ), null,
		null, true );
		
		UICtrl.LoadXML( "Loading" );
	}
	
	void onScrollButtonClick( int PrjIdx, int index, int x, int y )
	{		
	}
	
	void onPrjDrawFinish( int PrjIdx )
	{
		switch( (zLoading.Proj)PrjIdx )
		{
			case zLoading.Proj.Loading:
			break;
		}
	}
	
	public void OnGUI()
	{
		GUI.skin = MainSkin;
		UICtrl.DrawAllObject( true );
	}
}
