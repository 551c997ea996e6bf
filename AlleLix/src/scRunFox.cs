/*
 * Runs one play scene of a running game in either a staged mode or an endless mode, chosen by the
 * PlayerPrefs key "Endless". Start reads PlayerPrefs to set the speed, the time thresholds, the
 * items and the UI layout. FixedUpdate then moves the character forward, counts time down from
 * StartTime and sets isEnd when the character falls or time runs out; the next FixedUpdate handles
 * the end once, saving records and gold and switching cameras. Update handles button taps for
 * items, pause and game-over navigation. OnGUI draws either the UI or the result screen. TakeCoin
 * shifts StartTime, which is the clock FixedUpdate counts against.
 */
using UnityEngine;

using AlleLix;
using zPlayGame = AlleLix.zPlayGame;
using System.IO;
using System.Text;
using System.Globalization;

public class scRunFox : MonoBehaviour
{
    private enum eWebText
    {
        _Ranking
    };
	/// <summary>
	/// Multiplier from collected coins to gold; at 1, the gold from coins equals GetCoin.
	/// </summary>
	private const int CoinPrice = 1;
	public GameObject MainChar;
	public AudioClip SuccessSound;
	public AudioClip FailSound;
	public AudioClip GetCoinSound;
	public AudioClip GetBoxSound;
	public AudioClip TickSound;
	private bool Endless;
	private bool isDead;
	private bool isProcessEndless;
	/// <summary>
	/// Passed to DbJumpController.moveFront on each FixedUpdate and raised a little each tick;
	/// Start overwrites this default.
	/// </summary>
	[HideInInspector] public float Speed = 0.2f;
	
	public Texture2D FailImage;
	/// <summary>
	/// Time.time when Start ran. TakeCoin pushes it later, so elapsed time is Time.time - StartTime
	/// and adding seconds here extends the remaining time.
	/// </summary>
	[HideInInspector] public float StartTime;
	/// <summary>
	/// Seconds within which a finish counts as a gold clear and earns the bonus; in endless mode it
	/// is also the countdown limit.
	/// </summary>
	[HideInInspector] public int Gtime;
	/// <summary>
	/// Hard time limit: once elapsed time reaches it, the run ends as dead. It also sets the
	/// leftover-time part of the gold reward.
	/// </summary>
	[HideInInspector] public int Stime;
	[HideInInspector] public bool isEnd;
	[HideInInspector] public bool isSuccess;
	/// <summary>
	/// Moves UI objects along paths and calls OnArrived with the index it was given when a move
	/// ends.
	/// </summary>
	[HideInInspector] private AlleLix.zMoveCtrl zmov;
	private zBubbleCtrl zBub;
	private zUIBubble zBubble;
	private AlleLix.zWebData zWebdata;
	private bool ShowRankPrj;
	private string DebugStr = string.Empty;
	/// <summary>
	/// Truncated distance in endless mode, refreshed each tick and used for the every-500 banner.
	/// </summary>
	private int LastMiter = 1;
	/// <summary>
	/// Distance offset added to the character's z position for the shown distance and the saved
	/// records. It also picks the speed row in disdata, at one row per 30 units.
	/// </summary>
	private int StartPos =0;
	public GUISkin MainSkin;
	[HideInInspector] public zInterFaceCtrl UICtrl;
	private zPlayGame.Proj LastIndex;
	/// <summary>
	/// Coin counter, which gains bonuses per pickup in TakeCoin.
	/// </summary>
	private int GetCoin;
	[HideInInspector] public int ShowCoin;
	private scPlayTimeCheck zPlayTime;
	public int bannerH = Screen.height;
	/// <summary>
	/// Once true, Update and OnGUI hand everything to sGameResult and skip the normal UI.
	/// </summary>
	private bool GameResultView;
	private scGameResult sGameResult;
	/// <summary>
	/// In endless mode this is loaded from BestRecord. It is set to 9999999 once the run passes it,
	/// so the new-record banner fires once and the end of the run posts the record.
	/// </summary>
	private int MyRecord = 10;
	/// <summary>
	/// Item slots read from "ItemInfo". Slot 0 counts speed-down uses and slot 1 time-up uses.
	/// Slots 2 to 4 turn on the Buf1 to Buf3 effects used in TakeCoin. Slots 5 and 6 pick a
	/// starting distance of 500 or 1500.
	/// </summary>
	private int[] ItemsInfo = new int[7];
	/// <summary>
	/// One flag per letter slot, 1 once collected, saved to "PresentGet" as a comma list.
	/// </summary>
	private int[] PresentGet = new int[7];
   
	/// <summary>
	/// Slot chosen by the last GetBox call; BubbleFinish uses it as the letter's flight target.
	/// </summary>
	private int GetBoxIndex;
	public int[] gtemp = new int[2];
	private scFPS gFPS = new scFPS();
   	private CameraMove cmrmove;
	private GameObject Cam1;
	private int oldcnt;
	private string allrecord;
  //--------------------------------------------------------------------------------------
    private void OnArrived(object ReturnIndex, Vector2 FinishPos)
    {
    	// ReturnIndex is the GetBoxIndex passed to zmov.AddMove in BubbleFinish. Setting the
    	// slot's page to its own index matches what Start uses for collected slots, where
    	// uncollected slots get page 7.
    	UICtrl.PrjLst[(int)zPlayGame.Proj.GetItemView].Objlst[(int)zPlayGame.OJ_GetItemView.foxtail_letter01+(int)ReturnIndex].Page = (int)ReturnIndex;				
		UICtrl.PrjLst[(int)zPlayGame.Proj.GetItemView].Objlst[(int)zPlayGame.OJ_GetItemView.foxtail_letter01+(int)ReturnIndex].visible = true;    
		Debug.Log(" Done");
    }
    public void GetBox()
    {
    	audio.PlayOneShot(GetBoxSound);		
		
		// Random.Range with ints excludes the upper bound, so the index is 0 to 6. The letter is
		// then placed at (300,450) and bubbled; BubbleFinish starts its flight to the slot when
		// the bubble ends.
		int index = Random.Range(0, 7);
		UICtrl.PrjLst[(int)zPlayGame.Proj.GetItemView].Objlst[(int)zPlayGame.OJ_GetItemView.foxtail_letter].Page = index;	
		UICtrl.PrjLst[(int)zPlayGame.Proj.GetItemView].Objlst[(int)zPlayGame.OJ_GetItemView.foxtail_letter].x = 300;
		UICtrl.PrjLst[(int)zPlayGame.Proj.GetItemView].Objlst[(int)zPlayGame.OJ_GetItemView.foxtail_letter].y = 450;
		UICtrl.PrjLst[(int)zPlayGame.Proj.GetItemView].Objlst[(int)zPlayGame.OJ_GetItemView.foxtail_letter].visible = true;
		
		zBub.Action((int)zPlayGame.Proj.GetItemView, (int)zPlayGame.OJ_GetItemView.foxtail_letter, false, 1, 500);
			
		GetBoxIndex = index;
		
		Debug.Log(" 오케이 얻었다 " + index);
		    	
    	// Picking an already-collected slot just sets 1 again, so duplicates change nothing.
    	PresentGet[GetBoxIndex] = 1;
    	string tmpStr = string.Empty;
    		
    	// Builds a string with a trailing comma, for example "0,1,0,0,0,0,0,". Split gives 8
    	// entries, and Start reads only the first 7.
    	for(int i=0;i<7;i++)
    		tmpStr += PresentGet[i] +",";    	
    	
    	PlayerPrefs.SetString("PresentGet", tmpStr);
    }
    
    /// <summary>
    /// zWebData callback. ReturnValue is cast to string before the success check, and nothing
    /// further runs when the request failed.
    /// </summary>
    private void OnLoadWeb(bool Sucess, int ReturnIndex, System.Object ReturnValue)
    {
        string Value = (string)ReturnValue;
        Debug.Log(" / "+ Sucess + "--" + Value);    
        if (!Sucess) return;
		string[] s_lst = Value.Split('|');
		if(s_lst.Length<1) return;
    }
	private void SetProjectFocus(zPlayGame.Proj PrjIdx, bool clear = false)
	{
	}
    private void onScrollButtonClick(int PrjIdx, int index, int x, int y)
    {
    }

    private void onPrjDrawFinish(int PrjIdx)
    {    	
    }

	/// <summary>
	/// Posts the game index, the device identifier, the saved BestRecord and a write flag of 1
	/// through zWebData's coroutine. The reply comes back through OnLoadWeb tagged with _Ranking.
	/// </summary>
	public void RankingRead()
	{
		WWWForm form = new WWWForm();					
		form.AddField("GameIndex", 1);		
		form.AddField("ClientID", SystemInfo.deviceUniqueIdentifier);					
		form.AddField("BestRecord", PlayerPrefs.GetInt("BestRecord"));
		form.AddField("isRecord", 1);//Write

		StartCoroutine(zWebdata.iLoadWebText((int)eWebText._Ranking, "http://www.ranking.example:8844/Client/FoxRank.aspx", form)); //Write						
	}
    /// <summary>
    /// Called by both zUIBubble and zBubbleCtrl when a bubble animation ends. By default the object
    /// is hidden at the bottom; cases that return keep it visible.
    /// </summary>
    private void BubbleFinish(int Prj, int Obj)
    {
		switch((zPlayGame.Proj)Prj)
		{
			case zPlayGame.Proj.GetItemView :
			
				// Flies the letter from where GetBox placed it to the position of slot GetBoxIndex
				// over 1000, passing GetBoxIndex so OnArrived can reveal that slot.
				zmov.AddMove(UICtrl.PrjLst[(int)zPlayGame.Proj.GetItemView].Objlst[(int)zPlayGame.OJ_GetItemView.foxtail_letter], new Vector2(300, 450) , new Vector2(UICtrl.PrjLst[(int)zPlayGame.Proj.GetItemView].Objlst[(int)zPlayGame.OJ_GetItemView.foxtail_letter01+GetBoxIndex].x,UICtrl.PrjLst[(int)zPlayGame.Proj.GetItemView].Objlst[(int)zPlayGame.OJ_GetItemView.foxtail_letter01+GetBoxIndex].y), 1000,GetBoxIndex);
			
			return;
			
			case zPlayGame.Proj.GameOver :
									
				// The buy icon stays on screen after its bubble; other game-over objects fall
				// through and are hidden.
				if((int)zPlayGame.OJ_GameOver.buy_icon == Obj)
				{
					return;
				}
				break;
				
			case zPlayGame.Proj.Channel:
				// Control and item buttons keep showing after their start-up bubble; Stage and
				// banner are hidden below.
				switch((zPlayGame.OJ_Channel)Obj)
				{
					case zPlayGame.OJ_Channel.but_left:
					case zPlayGame.OJ_Channel.but_jump:
					case zPlayGame.OJ_Channel.but_right:
					case zPlayGame.OJ_Channel.timeup:
					case zPlayGame.OJ_Channel.speeddown:
							return;
					case zPlayGame.OJ_Channel.Stage:
						
					break;
					
					// Also hides the new-record text and every distance digit from DistCnt01
					// through meter_text, which the 500-meter banner in FixedUpdate turned on.
					case zPlayGame.OJ_Channel.banner:				
						UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.banner].visible = false;	//NEW icon	
						UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.newrecord_text].visible = false;	//New icon		
						for(int i=(int)zPlayGame.OJ_Channel.DistCnt01;i<=(int)zPlayGame.OJ_Channel.meter_text;i++)UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[i].visible = false;	//font		
					break;			
				}
				break;			
				
		}
		UICtrl.PrjLst[Prj].Objlst[Obj].visible=false;		
	}
   //--------------------------------------------------------------------------------------
    void Start()
    {		
		// A missing "SoundONOFF" counts as 1, so sound is on by default.
		if(PlayerPrefs.GetInt("SoundONOFF", 1) == 1)	
		{	
			GameObject.Find ("fox").GetComponent<AudioListener>().audio.mute = false;
		}
		else
		{		
			GameObject.Find ("fox").GetComponent<AudioListener>().audio.mute = true;
		}
  
    	// zmov must exist before GetBox and BubbleFinish run, since BubbleFinish hands the letter
    	// to it.
    	zmov = new AlleLix.zMoveCtrl(new zMoveCtrl.OnArrived(OnArrived));
		// Every Objlst lookup in this class depends on the layout loaded from "PlayGame" here.
		UICtrl = new zInterFaceCtrl(new Vector2(640,960), null, new OnScrollClick(onScrollButtonClick), true);
		UICtrl.LoadXML("PlayGame");
		UICtrl.PrjLst[(int)zPlayGame.Proj.RatingWin].Objlst[(int)zPlayGame.OJ_RatingWin.txText].FileName = "msg_getreview";
		MainSkin = zLanguage.InitLanguage(UICtrl);               
		zPlayTime = new scPlayTimeCheck();
		zWebdata = new zWebData(OnLoadWeb);
		
		Cam1 = GameObject.Find("Camera1");
		GameObject Cam2 = GameObject.Find("Camera2");
		GameObject Cam3 = GameObject.Find("Camera3");
		
		Cam1.camera.enabled = true;
		Cam2.camera.enabled = false;
		Cam3.camera.enabled = false;

		StartTime = Time.time;
		Speed = PlayerPrefs.GetFloat("GameSpeed");
		
		Debug.Log("Speed :" + Speed);
		
		Gtime = PlayerPrefs.GetInt("GoldTime");
		Stime = PlayerPrefs.GetInt("SilverTime");
						
		// Two bubble systems share BubbleFinish. zUIBubble needs AddBubble before Action and is
		// advanced in Update; zBubbleCtrl takes Action directly and is advanced in FixedUpdate.
		zBubble = new zUIBubble(UICtrl, BubbleFinish);
		zBub = new zBubbleCtrl(UICtrl, BubbleFinish);	
		
		// Bubbles the control and item buttons; BubbleFinish keeps these visible afterwards.
		zBub.Action((int)zPlayGame.Proj.Channel, (int)zPlayGame.OJ_Channel.but_right, true, 1, 500);
		zBub.Action((int)zPlayGame.Proj.Channel, (int)zPlayGame.OJ_Channel.timeup, true, 1, 500);
		zBub.Action((int)zPlayGame.Proj.Channel, (int)zPlayGame.OJ_Channel.speeddown, true, 1, 500);		
			
		// Endless mode replaces the stage's speed and thresholds with values from the item slots,
		// the character level and the disdata table.
		if(PlayerPrefs.GetInt("Endless") == 1)
		{
			
			UICtrl.PrjLst[(int)zPlayGame.Proj.GetItemView].visible = true;
			
			
			string[] iItemsInfo = PlayerPrefs.GetString("ItemInfo").Split(',');
			Debug.Log(PlayerPrefs.GetString("ItemInfo") + " / " + iItemsInfo.Length );
			// A run ended by death saves only five entries, so the loop reads at most the entries
			// stored and the last two stay 0.
			if(iItemsInfo.Length>=5)
			{
				for(int i=0;i<7 && i<iItemsInfo.Length;i++)
					ItemsInfo[i] = int.Parse(iItemsInfo[i]);				
			}
			
			// The default string gives 7 zeros. Strings saved by GetBox split into 8 entries
			// because of the trailing comma.
			iItemsInfo = PlayerPrefs.GetString("PresentGet", "0,0,0,0,0,0,0").Split(',');			
			if(iItemsInfo.Length>=5)
			{
				for(int i=0;i<7;i++)
				{
					PresentGet[i] = int.Parse(iItemsInfo[i]);					
					if(PresentGet[i] == 1)
					{
						UICtrl.PrjLst[(int)zPlayGame.Proj.GetItemView].Objlst[(int)zPlayGame.OJ_GetItemView.foxtail_letter01+i].Page = i;
					}
					else
					{
						UICtrl.PrjLst[(int)zPlayGame.Proj.GetItemView].Objlst[(int)zPlayGame.OJ_GetItemView.foxtail_letter01+i].Page = 7;
					}
				}	
			}	
			
			// Endless runs use a single 25-second limit, so Gtime and Stime are equal and the
			// middle countdown band in FixedUpdate never applies.
			Stime = Gtime = 25;
			// Slot 5 is checked first, so when both distance items are held only the 500 start
			// applies. The Speed set in each branch is replaced by the disdata value further down.
			if(ItemsInfo[5] != 0)
			{

				StartPos = 500;
				UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.LengthItem].visible = true;
				UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.LengthItem].Page = 5;
				zBub.Action((int)zPlayGame.Proj.Channel, (int)zPlayGame.OJ_Channel.LengthItem, true, 3, 1000);			
				Speed = 15.0f;				
			}
			else if(ItemsInfo[6] != 0)
			{
					
				StartPos = 1500;
				UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.LengthItem].visible = true;
				UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.LengthItem].Page = 6;
				zBub.Action((int)zPlayGame.Proj.Channel, (int)zPlayGame.OJ_Channel.LengthItem, true, 3, 1000);			
				Speed = 20.0f;
			}
			else
			{				
				UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.LengthItem].visible = false;
				Speed = 11.0f;
				StartPos = 0;
			}
			
			// The level list is read under a key built by zUtil.Base64Encode, and the entry at the
			// selected CharStyle index gives the level.
			string[] iCharLv = PlayerPrefs.GetString(zUtil.Base64Encode("ChLevel")).Split(',');					
			int iMyLv = int.Parse(iCharLv[PlayerPrefs.GetInt("CharStyle")]);		

			// Adds 30 distance units per level above 1. For example, slot 5 held and level 3 give
			// 500 + 60 = 560, and 560/30 = 18 selects speeds[18].
			StartPos += (iMyLv-1)*30;
			
			TextAsset strText = (TextAsset)Resources.Load("disdata", typeof(TextAsset));
			
			string[] speeds = strText.text.Split('|');
			
			Debug.Log(speeds.Length + " / " +(StartPos/30*30));
			
			// InvariantCulture makes the decimal point parse the same on any device locale.
			Speed = float.Parse(speeds[StartPos/30], CultureInfo.InvariantCulture);			
			Debug.Log(StartPos+ " / " + Speed);
		
			UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.Speed2].visible = true;
			UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.speeddown].visible = true;
			
			Debug.Log( "ItemsInfo[0] : " + ItemsInfo[0]);
			
			UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.speeddown].Page = ItemsInfo[0];						
			UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.but_left].visible = true;
			UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.timeup].visible = true;
			UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.timeup].Page = ItemsInfo[1];						
			
			UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.Pause].visible = true;
			UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.but_jump].visible = true;
				
			if(ItemsInfo[2]>0)	UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.Buf1].visible = true;					
			if(ItemsInfo[3]>0)	UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.Buf2].visible = true;
			if(ItemsInfo[4]>0)	UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.Buf3].visible = true;
			
			UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.Speed1].visible = true;
			UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.Time1].visible = true;
			UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.Time2].visible = true;
		

			Endless = true;
			UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.STAGEICON].visible = false;
			UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.StageNum1].visible = false;
		UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.StageNum2].visible = false;
			UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.StageNum3].visible = false;
			
			UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.Stage].visible = false;
			UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.StagN01].visible = false;
			UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.StagN02].visible = false;
			UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.StagN03].visible = false;
			
			MyRecord = PlayerPrefs.GetInt("BestRecord",0);
		}
		else
		{
			Endless = false;
			UICtrl.PrjLst[(int)zPlayGame.Proj.GetItemView].visible = false;			
			// Shows the stage number in both stage indicators; which digit objects stay visible
			// decides the bubbles below.
			UICtrl.SetNumberCenter((int)zPlayGame.Proj.Channel, (int)zPlayGame.OJ_Channel.StageNum1, PlayerPrefs.GetInt("PlayStage"), 3, (int)zPlayGame.OJ_Channel.meter_text);
			UICtrl.SetNumberCenter((int)zPlayGame.Proj.Channel, (int)zPlayGame.OJ_Channel.StagN01, PlayerPrefs.GetInt("PlayStage"), 3, (int)zPlayGame.OJ_Channel.Buf1_Item);
			
			
			zBubble.AddBubble((int)zPlayGame.Proj.Channel, (int)zPlayGame.OJ_Channel.Stage); 
			zBubble.Action((int)zPlayGame.Proj.Channel, (int)zPlayGame.OJ_Channel.Stage, 2, 1300);
			
			// StagN01 and StagN02 are bubbled only if the number setup left them visible; StagN03
			// is always bubbled.
			if( UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.StagN01].visible == true)
			{
				zBubble.AddBubble((int)zPlayGame.Proj.Channel, (int)zPlayGame.OJ_Channel.StagN01);
				zBubble.Action((int)zPlayGame.Proj.Channel, (int)zPlayGame.OJ_Channel.StagN01, 2, 1300);		
			}	
			
			if( UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.StagN02].visible == true)
			{
				zBubble.AddBubble((int)zPlayGame.Proj.Channel, (int)zPlayGame.OJ_Channel.StagN02);
				zBubble.Action((int)zPlayGame.Proj.Channel, (int)zPlayGame.OJ_Channel.StagN02, 2, 1300);		
			}				
			
			
			zBubble.AddBubble((int)zPlayGame.Proj.Channel, (int)zPlayGame.OJ_Channel.StagN03);			
			zBubble.Action((int)zPlayGame.Proj.Channel, (int)zPlayGame.OJ_Channel.StagN03, 2, 1300);		
		
		}
		
		// CharStyle 3 or 5 adds 35 seconds and makes both thresholds equal. For example, GoldTime
		// 40 and SilverTime 60 become 95 and 95, and the endless 25 becomes 60.
		if(PlayerPrefs.GetInt("CharStyle") == 3 || PlayerPrefs.GetInt("CharStyle") == 5 )
		{
			Gtime = ( Stime = (Stime + 35));
		
		}		
		
		
		
		// These registrations must come before any zUIBubble.Action on these objects in TakeCoin,
		// Update or FixedUpdate.
		zBubble.AddBubble((int)zPlayGame.Proj.Channel, (int)zPlayGame.OJ_Channel.TimeEnd); 
		zBubble.AddBubble((int)zPlayGame.Proj.Channel, (int)zPlayGame.OJ_Channel.banner);
		zBubble.AddBubble((int)zPlayGame.Proj.Channel, (int)zPlayGame.OJ_Channel.AddSec);
		zBubble.AddBubble((int)zPlayGame.Proj.Channel, (int)zPlayGame.OJ_Channel.notail);
		zBubble.AddBubble((int)zPlayGame.Proj.Channel, (int)zPlayGame.OJ_Channel.but_jump);
		zBubble.AddBubble((int)zPlayGame.Proj.Channel, (int)zPlayGame.OJ_Channel.Pause);
		zBubble.AddBubble((int)zPlayGame.Proj.GameOver, (int)zPlayGame.OJ_GameOver.buy_icon);
		// Starts the distance display at 0 before the first FixedUpdate.
		UICtrl.SetNumberObj((int)zPlayGame.Proj.Channel, (int)zPlayGame.OJ_Channel.Dist1, 0, 100000);
		
		sGameResult = new scGameResult();
		sGameResult.MainSkin = MainSkin;
    }
    public void TakeCoin(float addtime = 5.0f, bool isItem = false)		//gettime	
    {    
		// A negative addtime takes time away, and it is ignored entirely when slot 4 is held or
		// CharStyle is 1, 4 or 5.
		if(addtime < 0 )
		{
			if(ItemsInfo[4] > 0 || PlayerPrefs.GetInt("CharStyle") == 1 || PlayerPrefs.GetInt("CharStyle") == 4 || PlayerPrefs.GetInt("CharStyle") == 5)
				return;
		}
		
		
		// Only real pickups count coins: 1 base, plus 10 with slot 3 and plus 5 for CharStyle 2 to
		// 4. Slot 3 with style 2 gives 16 per pickup, and slot 2 raises the time gained to 10
		// seconds.
		if(isItem == false && addtime > 0 )
		{
			GetCoin ++;
			if(ItemsInfo[2] > 0)
			{
				addtime = 10.0f;
			}
			
			if(ItemsInfo[3] > 0)
			{
				GetCoin += 10;
			}
			if(PlayerPrefs.GetInt("CharStyle") == 2 || PlayerPrefs.GetInt("CharStyle") == 3 || PlayerPrefs.GetInt("CharStyle") == 4)
			{
				GetCoin += 5;
			}			
		}
		
		// The AddSec popup shows the +time or -time result. Its page is 2 when slot 2 is held, 0
		// for other gains and 1 when addtime is zero or negative.
		zBubble.Action((int)zPlayGame.Proj.Channel, (int)zPlayGame.OJ_Channel.AddSec, 1, 100);		
		
		audio.PlayOneShot(GetCoinSound);
		StartTime = (StartTime + addtime);
		
		if(addtime > 0)
		{
			if(ItemsInfo[2] > 0)
			{
				UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.AddSec].Page = 2;
			}
			else
			{
				UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.AddSec].Page = 0;
			}
		}
		else
		{
			UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.AddSec].Page =1;
		}
		UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.AddSec].visible = true;			
		UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.TimeEnd].visible = false;	
		
		// Resets the stage icon to page 2; FixedUpdate sets page 3 once elapsed time passes Gtime.
		UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.STAGEICON].Page = 2;
    }

    //--------------------------------------------------------------------------------------
    void Update()
    {						
		// zmov advances even while the result screen is shown, so a letter flight still finishes.
		zmov.Update();
		
		// After an endless death, the result screen takes over input and drawing.
		if(GameResultView == true)
		{
			sGameResult.Update();
			return;
		}
		
		// Advances the play-time counter only while the game-over panel is visible.
		if(UICtrl.PrjLst[(int)zPlayGame.Proj.GameOver].visible)	
			zPlayTime.Update();
			
		zBubble.Update();	
		int proj=0;
		int Obj=0;
		
		// Reports the project and object of a tapped button, if any; the result picks the handler
		// below.
		if(UICtrl.GetObjectFromPosition(out proj,out Obj, true, true, zAttrib.aButton) == true)
		{
			switch( (zPlayGame.Proj)proj )
			{
				case zPlayGame.Proj.RatingWin:
					switch((zPlayGame.OJ_RatingWin)Obj)
					{
						case zPlayGame.OJ_RatingWin.BtCancel :
							UICtrl.PrjLst[(int)zPlayGame.Proj.RatingWin].visible = false;	
							// Max keeps a Reply of 2 from dropping back to 1, so a later prompt
							// stays suppressed.
							PlayerPrefs.SetInt("Reply", System.Math.Max(PlayerPrefs.GetInt("Reply"), 1));	
						break;
						case zPlayGame.OJ_RatingWin.BtOk :
							UICtrl.PrjLst[(int)zPlayGame.Proj.RatingWin].visible = false;	
							
							// Accepting the rating prompt grants 5 tail counts and 3 roulette
							// spins before opening the link.
							zPlayTime.AddTailCnt(5);										
							PlayerPrefs.SetInt("RouletteCnt", PlayerPrefs.GetInt("RouletteCnt") + 3);
							PlayerPrefs.SetInt("TotRouletteCnt", PlayerPrefs.GetInt("TotRouletteCnt") + 3);
							
							Application.OpenURL(scStartMenu.LinkURL);			
						break;						
					}						
				break;
				
				case zPlayGame.Proj.BuyWin:	

					switch((zPlayGame.OJ_BuyWin)Obj)
					{
						case zPlayGame.OJ_BuyWin.CancelBt :
							UICtrl.PrjLst[(int)zPlayGame.Proj.BuyWin].visible = false;	
							UICtrl.PrjLst[(int)zPlayGame.Proj.Loading].visible = false;										
						break;
						case zPlayGame.OJ_BuyWin.BuyBt :
							UICtrl.PrjLst[(int)zPlayGame.Proj.BuyWin].visible = false;							
							// Store is set to 1 here and to 0 from the game-over buy icon, which
							// tells the Store scene where it came from.
							PlayerPrefs.SetInt("Store", 1);	
							Application.LoadLevel("Store");						
						break;						
					}					
				break;
				
				case zPlayGame.Proj.Channel:
		
					switch((zPlayGame.OJ_Channel)Obj)
					{
					   		case zPlayGame.OJ_Channel.but_left:
							break;
							
							case zPlayGame.OJ_Channel.but_right:
							break;	
							
							
							case zPlayGame.OJ_Channel.speeddown:		
							case zPlayGame.OJ_Channel.Speed1:		
							case zPlayGame.OJ_Channel.Speed2:		
										
								// Without a speed-down item nothing happens. A use costs one item
								// and cuts Speed by 5%, for example 12 to 11.4, but only above 9;
								// at 9 or below the low-speed message shows and no item is spent.
								if(ItemsInfo[0] == 0)	return;
													
								if(Speed > 9.0f)
								{									
									Speed -= (Speed*0.05f);							
									ItemsInfo[0] --;
									UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.speeddown].Page = ItemsInfo[0];
									
									zBub.Action((int)zPlayGame.Proj.Channel, (int)zPlayGame.OJ_Channel.speeddown_message, true, 1, 500);
									
								}
								else
								{
									zBub.Action((int)zPlayGame.Proj.Channel, (int)zPlayGame.OJ_Channel.lowspeed, true, 1, 500)	;
								}
							break;	
							
							
							
							case zPlayGame.OJ_Channel.timeup:	
							case zPlayGame.OJ_Channel.Time1:	
							case zPlayGame.OJ_Channel.Time2:	
								
								// A time-up item uses one item from slot 1 and adds 5 seconds
								// through TakeCoin as an item, so it counts no coin.
								if(ItemsInfo[1] == 0)	return;
								
								
								ItemsInfo[1] --;
								UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.timeup].Page = ItemsInfo[1];
								zBubble.Action((int)zPlayGame.Proj.Channel, (int)zPlayGame.OJ_Channel.but_jump, 1, 100);
								
								//Time Add Code--
								TakeCoin(5.0f, true);			
								
								return;
							
							// With timeScale at 0, Time.time stops and Unity stops calling
							// FixedUpdate, so movement and the countdown freeze while Update still
							// takes the unpause tap.
							case zPlayGame.OJ_Channel.Pause:	
								if(Time.timeScale != 0.0f)
								{
									Time.timeScale = 0.0f;
									UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.Pause_Img].visible = true;	
									UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.black].visible = true;	
								}
								else
								{
									Time.timeScale = 1.0f;
									UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.Pause_Img].visible = false;	
									UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.black].visible = false;	
								} 
							break;								
					}
				break;
				
				
				case zPlayGame.Proj.GameOver:					
					switch((zPlayGame.OJ_GameOver)Obj)
					{
						
						case zPlayGame.OJ_GameOver.buy_icon:
							
							UICtrl.PrjLst[(int)zPlayGame.Proj.Loading].visible = true;	
							PlayerPrefs.SetInt("Store", 0);	
							Application.LoadLevel("Store");
						break;						
						
						case zPlayGame.OJ_GameOver.BtSelect:
							UICtrl.PrjLst[(int)zPlayGame.Proj.Loading].visible = true;	
							Application.LoadLevel("SelectLv");
						break;
						case zPlayGame.OJ_GameOver.BtReplay:
						UICtrl.PrjLst[(int)zPlayGame.Proj.Loading].visible = true;	
							Application.LoadLevel("PlayGame");
						break;
						case zPlayGame.OJ_GameOver.BtNext:			
							Debug.Log("PlayStage / " + PlayerPrefs.GetInt("PlayStage"));			
							// The rating prompt appears once at stage 19 and once at stage 59,
							// with Reply recording which were shown; the tap returns without
							// advancing.
							if(PlayerPrefs.GetInt("Reply", 0) == 0 && PlayerPrefs.GetInt("PlayStage") == 19)
							{
								UICtrl.PrjLst[(int)zPlayGame.Proj.Loading].visible = false;	
								UICtrl.PrjLst[(int)zPlayGame.Proj.RatingWin].visible = true;									
								PlayerPrefs.SetInt("Reply", 1);								
								return;
							}
							
							if(PlayerPrefs.GetInt("Reply", 0) < 2 && PlayerPrefs.GetInt("PlayStage") == 59)
							{
								UICtrl.PrjLst[(int)zPlayGame.Proj.Loading].visible = false;	
								UICtrl.PrjLst[(int)zPlayGame.Proj.RatingWin].visible = true;									
								PlayerPrefs.SetInt("Reply", 2);								
								return;
							}
							
							
							
							// Stages 27 and 67 advance the stage and then play scenario 2 or 3
							// instead of reloading PlayGame.
							if(PlayerPrefs.GetInt("PlayStage") == 27)
							{
								PlayerPrefs.SetInt("PlayStage", PlayerPrefs.GetInt("PlayStage") + 1);
								
								SetGamePlayPrefs(PlayerPrefs.GetInt("PlayStage"));
								PlayerPrefs.SetInt("Scenario", 2);								
								Application.LoadLevel("Scenario");
								
								return;
							}
							
							// At stages 47 and 87, a Level03 or Level05 pref of 1, the default,
							// sends the player back to stage select.
							if(PlayerPrefs.GetInt("PlayStage") == 47 && PlayerPrefs.GetInt("Level03",1) == 1)
							{									
								Application.LoadLevel("SelectLv");
								return;
							}
							
							
							if(PlayerPrefs.GetInt("PlayStage") == 67)
							{
								PlayerPrefs.SetInt("PlayStage", PlayerPrefs.GetInt("PlayStage") + 1);
								
								SetGamePlayPrefs(PlayerPrefs.GetInt("PlayStage"));
									PlayerPrefs.SetInt("Scenario", 3);								
								Application.LoadLevel("Scenario");
						
								return;
							}
							
							if(PlayerPrefs.GetInt("PlayStage") == 87 && PlayerPrefs.GetInt("Level05",1) == 1)
							{		
								UICtrl.PrjLst[(int)zPlayGame.Proj.Loading].visible = true;
								Application.LoadLevel("SelectLv");
								return;
							}
							
							
							// Stage 107 plays scenario 4 without advancing the stage.
							if(PlayerPrefs.GetInt("PlayStage") == 107)
							{
								UICtrl.PrjLst[(int)zPlayGame.Proj.Loading].visible = true;		
								PlayerPrefs.SetInt("Scenario", 4);
								Application.LoadLevel("Scenario");
								return;
							}
					
							// The first entry into a stage costs one TimeCnt and marks it with
							// StateFirst. With none left, the buy window opens and the stage does
							// not change.
							int tmpStage = PlayerPrefs.GetInt("PlayStage")+1;
							if(PlayerPrefs.GetInt("StateFirst" + tmpStage,0) == 0)
							{
								
								
								if(zPlayTime.TimeCnt == 0)
								{
									UICtrl.PrjLst[(int)zPlayGame.Proj.Loading].visible = false;	
									UICtrl.PrjLst[(int)zPlayGame.Proj.BuyWin].visible = true;	
									
									return;
								}
								else
								{									
									zPlayTime.TimeCnt-- ;		
									PlayerPrefs.SetInt("TailCnt", zPlayTime.TimeCnt);
								
									PlayerPrefs.SetInt("StateFirst" + tmpStage,1);									
								}								
							}
							
							UICtrl.PrjLst[(int)zPlayGame.Proj.Loading].visible = true;	
							PlayerPrefs.SetInt("PlayStage", PlayerPrefs.GetInt("PlayStage") + 1);
							SetGamePlayPrefs(PlayerPrefs.GetInt("PlayStage"));
							Application.LoadLevel("PlayGame");						
							
							
							//--Next Stage Call							
						break;
					}
				break;
			}
		}
    }
    
    /// <summary>
    /// A run ends in two passes. When isEnd is set, the next tick hides the controls, and
    /// isProcessEndless lets the end handling run only once.
    /// </summary>
    private void FixedUpdate()
    {  
    	zBub.Update();
    	if(isEnd == true)
    	{
    		
    		UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.timeup].visible = false;
			UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.but_right].visible = false;						
			UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.speeddown].visible = false;
			UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.but_jump].visible = false;
			UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.Pause].visible = false;
			UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.TimeEnd].visible = false;
			UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.limit].visible = false;
			
    		// Failure is handled here only when isDead is set, and success only when isSuccess is
    		// set. Either way the character, animation and cameras are switched.
    		if(isProcessEndless == false)
    		{ 
		    	string fanimName =	"fail";
		    	if(isDead)
		    	{
		    		fanimName =	"fail";
		    		audio.PlayOneShot(FailSound);
		    		
		    		// An endless death saves the distance and the remaining slot 0 and 1 counts,
		    		// writing the buff and distance slots back as zeros.
		    		if(Endless == true)
		    		{
						PlayerPrefs.SetInt("LastRecord", (int)(MainChar.transform.position.z + StartPos));	    	
							GameResultView = true;
							
				    			// Writes only five entries, the case that the check in Start
				    			// allows for.
				    			PlayerPrefs.SetString("ItemInfo", ItemsInfo[0].ToString() + "," + ItemsInfo[1].ToString()+ ",0,0,0" );
							
							// 9999999 marks that this run beat MyRecord, so the new best is saved
							// and posted through RankingRead.
							if(MyRecord == 9999999)
							{
								//Record Post
				    			PlayerPrefs.SetInt("BestRecord", (int)(MainChar.transform.position.z + StartPos) );
				    			PlayerPrefs.SetInt("BestRecordWrite", 0 );
				    			RankingRead();
								
							}
							
							UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].visible = false;
		    		}
		    		else
		    		{
		    			// A staged failure shows the game-over panel without the next button.
		    			UICtrl.PrjLst[(int)zPlayGame.Proj.GameOver].Objlst[(int)zPlayGame.OJ_GameOver.BtNext].visible = false;
						UICtrl.PrjLst[(int)zPlayGame.Proj.GameOver].Objlst[(int)zPlayGame.OJ_GameOver.txnext].visible = false;							
						UICtrl.PrjLst[(int)zPlayGame.Proj.GameOver].Objlst[(int)zPlayGame.OJ_GameOver.gameover].visible = true;		
						UICtrl.PrjLst[(int)zPlayGame.Proj.GameOver].Objlst[(int)zPlayGame.OJ_GameOver.chain1].visible = true;
						UICtrl.PrjLst[(int)zPlayGame.Proj.GameOver].Objlst[(int)zPlayGame.OJ_GameOver.chain2].visible = true;
						UICtrl.PrjLst[(int)zPlayGame.Proj.GameOver].visible = true;
		    		}
		    		
		    		// Prepares the result screen with the coin gold and the leftover item counts
		    		// for both modes.
		    		sGameResult.SetText((GetCoin*CoinPrice), ItemsInfo[0], ItemsInfo[1]);
			    	
		    	}
		    	else if(isSuccess)	//success
		    	{
		    		UICtrl.PrjLst[(int)zPlayGame.Proj.GameOver].visible = true;		    		
		    		fanimName =	"success";		    		
		    		audio.PlayOneShot(SuccessSound);		    		
		    		
		    		// RecordTime is the elapsed play time, including seconds added through
		    		// TakeCoin.
		    		int RecordTime = (int)(Time.time - StartTime);
		    			
		    		int playStage = PlayerPrefs.GetInt("PlayStage"); 
					int goldBonus = 0;
					// A finish under Gtime sets State 2 and pays the 50 bonus only the first time.
					// A slower finish sets State 3 unless the stage already has State 2.
					if(RecordTime < Gtime)
					{
						if(PlayerPrefs.GetInt("State" + playStage) != 2)
						{
							goldBonus = 50;
						}
		    			PlayerPrefs.SetInt("State" + playStage, 2);
		    			
					}
					else
					{
						if(PlayerPrefs.GetInt("State" + playStage) != 2)
		    				PlayerPrefs.SetInt("State" + playStage, 3);
					}
		    		
					// Before the last stage, State 1 on the next stage is changed to 0. At stage
					// 107 the select and replay buttons are hidden.
					if(playStage < 107 )
					{
						if(PlayerPrefs.GetInt("State" + (playStage + 1)) == 1)
						{
			    			PlayerPrefs.SetInt("State" + (playStage + 1), 0);	//	다음 lock 풀기
						}
					} 
					else
					{
						UICtrl.PrjLst[(int)zPlayGame.Proj.GameOver].Objlst[(int)zPlayGame.OJ_GameOver.BtSelect].visible = false;
						UICtrl.PrjLst[(int)zPlayGame.Proj.GameOver].Objlst[(int)zPlayGame.OJ_GameOver.BtReplay].visible = false;
					}
		    		
					UICtrl.PrjLst[(int)zPlayGame.Proj.StageClear].visible = true;	
		    		UICtrl.PrjLst[(int)zPlayGame.Proj.StageClear].Objlst[(int)zPlayGame.OJ_StageClear.txGetCoin].FileName = ((GetCoin*CoinPrice)).ToString("#,0");		    			    		
		    		UICtrl.PrjLst[(int)zPlayGame.Proj.StageClear].Objlst[(int)zPlayGame.OJ_StageClear.txLeaveTime].FileName = (Stime - RecordTime).ToString("#,0");		    			    		
		    		UICtrl.PrjLst[(int)zPlayGame.Proj.StageClear].Objlst[(int)zPlayGame.OJ_StageClear.txClearPoint].FileName = goldBonus.ToString();
		    		// Total gold is coins plus seconds left plus the bonus. For example, 12 coins,
		    		// Stime 60 and a 40-second first gold clear give 12 + 20 + 50 = 82.
		    		UICtrl.PrjLst[(int)zPlayGame.Proj.StageClear].Objlst[(int)zPlayGame.OJ_StageClear.txTotalGetGold].FileName = ((GetCoin*CoinPrice) + (Stime - RecordTime) + goldBonus).ToString("#,0");		    			    		
					PlayerPrefs.SetInt("GoldCnt", PlayerPrefs.GetInt("GoldCnt", 0) + (GetCoin*CoinPrice) + (Stime - RecordTime) + goldBonus);		

		    		
		    		DebugStr = "Coin " + GetCoin.ToString() + "/" + ShowCoin.ToString(); 
		    		Debug.Log(DebugStr);
		    		
		    	}
		    	//---------------------------------
		   		DbJumpController main = MainChar.GetComponent<DbJumpController>();
		   		main.enabled  = false;
		    	
		    	
		   		foxAni myani = MainChar.GetComponent<foxAni>();
		   		myani.enabled  = false;
		   		
		   		Cam1 = GameObject.Find("Camera1");
				GameObject Cam2 = GameObject.Find("Camera2");
				GameObject Cam3 = GameObject.Find("Camera3");
				
				// Camera3 is used for success and Camera2 for failure; Camera1 is the play camera
				// set in Start.
				if(isSuccess == true)
				{
					Cam1.camera.enabled = false;
					Cam2.camera.enabled = false;
					Cam3.camera.enabled = true;
				}
				else
				{				
					Cam1.camera.enabled = false;
					Cam2.camera.enabled = true;
					Cam3.camera.enabled = false;
				}
		    	
		    	MainChar.animation.Play(fanimName);
		    	
		    	isProcessEndless = true;
		    	
		    	// Turns the character 180 degrees about the y axis after starting the end
		    	// animation.
		    	MainChar.transform.Rotate(new Vector3(0, 180, 0));
    		}
    		else
    		{
    			
    		}
    	}
    	else
    	{		
		

    		// Falling below y = -10 counts as death; the end handling runs on the next tick.
    		if(MainChar.transform.position.y < -10.0f)	
    		{    			
	    		isDead = true;
	    		isEnd = true;    		
	    		audio.PlayOneShot(FailSound);	    		    		
    		}
    		else    		
    		{
				DbJumpController main = GetComponent<DbJumpController>();
				main.moveFront(Speed);
				// Speed grows by 0.1 per second in endless mode and by 0.03 in staged mode, so a
				// 60-second endless run adds 6.
				if(Endless == true)				
					Speed += (Time.deltaTime * 0.1f);
				else
					Speed += (Time.deltaTime * 0.03f);
    		}
   
    		// Elapsed time becomes remaining time against Gtime, then Stime. With Gtime 40 and
    		// Stime 60, elapsed 37 shows 3 and ticks only in endless mode, while elapsed 57 shows
    		// 3 with a tick in both modes.
    		int RecordTime = (int)(Time.time - StartTime);    	
    		
				    				
    		if(RecordTime < Gtime)
    		{
    			RecordTime = Gtime - RecordTime;
    			
    			// Comparing with the current page makes the tick play once per second value, not
    			// on every tick.
    			if(Endless == true && RecordTime <= 5 && UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.TimeEnd].Page != RecordTime)
    			{
    				UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.TimeEnd].Page = RecordTime;
    				UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.TimeEnd].visible = true;	
    				zBubble.Action((int)zPlayGame.Proj.Channel, (int)zPlayGame.OJ_Channel.TimeEnd, 1, 500);
    				audio.PlayOneShot(TickSound);
    			}
    		}
    		else if(RecordTime < Stime)
    		{
    			// Past Gtime, the stage icon changes to page 3 and the countdown shows the time
    			// left to Stime.
    			RecordTime = Stime - RecordTime;
    			UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.STAGEICON].Page = 3;			
    			
    			if(RecordTime <= 5 && UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.TimeEnd].Page != RecordTime)
    			{
    				UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.TimeEnd].Page = RecordTime;
    				UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.TimeEnd].visible = true;	
    				zBubble.Action((int)zPlayGame.Proj.Channel, (int)zPlayGame.OJ_Channel.TimeEnd, 1, 500);
    				audio.PlayOneShot(TickSound);
    			}
    		}
    		else
    		{
    			// Reaching Stime ends the run as dead and shows 0.
    			isDead = true;
	    		isEnd = true;
	    		
	    		audio.PlayOneShot(FailSound);	    		    		
	    		RecordTime = 0;
    		}
    		
    		// Refreshes the time, speed and distance displays every tick.
    		UICtrl.SetNumberObj((int)zPlayGame.Proj.Channel, (int)zPlayGame.OJ_Channel.LimitTime1, RecordTime, 100);
    		UICtrl.SetNumberObj((int)zPlayGame.Proj.Channel, (int)zPlayGame.OJ_Channel.SpeedTime1, (int)Speed, 10);
    		UICtrl.SetNumberObj((int)zPlayGame.Proj.Channel, (int)zPlayGame.OJ_Channel.Dist1, (int)(MainChar.transform.position.z + StartPos), 100000);

    		
    		if(Endless == true)
    		{
			    	// The first tick past MyRecord shows the new-record banner once, because
			    	// MyRecord then jumps to 9999999.
			    	if(MyRecord < (int)(MainChar.transform.position.z + StartPos))
			    	{
			    		MyRecord = 9999999;
			    		zBubble.Action((int)zPlayGame.Proj.Channel, (int)zPlayGame.OJ_Channel.banner, 1, 1000);
			    		UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.banner].visible = true;	//NEW icon	
			    		UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.newrecord_text].visible = true;	//New icon	
			    	}
			    	
			    	
			    	LastMiter = (int)(MainChar.transform.position.z + StartPos);		    	
			    	// Fires on any tick where the truncated distance is a positive multiple of
			    	// 500, such as 1000. The shown digits are hidden again when the banner's
			    	// bubble ends.
			    	if(LastMiter > 0 && (LastMiter%500) == 0)
			    	{
			    		zBubble.Action((int)zPlayGame.Proj.Channel, (int)zPlayGame.OJ_Channel.banner, 1, 1000);
				    	UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.banner].visible = true;	//NEW icon	
						UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.meter_text].visible = true;	//font	
						UICtrl.SetNumberCenter((int)zPlayGame.Proj.Channel, (int)zPlayGame.OJ_Channel.DistCnt01, LastMiter, 5, (int)zPlayGame.OJ_Channel.Buf1_Item);
			    	}
			 }  
    	}
    }
   
    /// <summary>
    /// The normal UI is drawn only when the result screen is not shown.
    /// </summary>
    private void OnGUI()
    {    	
        if(GameResultView == true)
		{
			sGameResult.OnGUI();
			return;
		}
		
		GUI.skin = MainSkin;			
		UICtrl.DrawAllObject(true);        
    }
        
    /// <summary>
    /// Loads "MapData/Stage" plus the index and writes the stage's speed, gold time and silver
    /// time, which Start reads after the next scene loads.
    /// </summary>
    private void SetGamePlayPrefs(int index)
    {
		
		
		// If the stage file is missing, the method returns without writing any prefs, so the
		// previous speed and times stay.
		TextAsset strText = (TextAsset)Resources.Load("MapData/Stage" + index.ToString(), typeof(TextAsset));
		if(strText == null)
		{
			Debug.Log("Not File");
			return;
		}
	
		StringReader rdr = new StringReader(strText.text);		
		
	 	// Expects the first three lines to hold the speed, then GoldTime, then SilverTime; the
	 	// speed parses with InvariantCulture.
	 	PlayerPrefs.SetFloat("GameSpeed", float.Parse(rdr.ReadLine(), CultureInfo.InvariantCulture));
	  	PlayerPrefs.SetInt("GoldTime", int.Parse(rdr.ReadLine()));
	 	PlayerPrefs.SetInt("SilverTime", int.Parse(rdr.ReadLine())); 
	  	PlayerPrefs.SetInt("PlayStage", index);
	 		
    }  
    
    
}
