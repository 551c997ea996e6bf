/*
 * Runs the start menu scene. Start seeds default player values in PlayerPrefs, builds the UI
 * controller from the "MainPage" layout, applies the language and sends a version request. Replies
 * come back later through OnLoadWeb and OnLoadWebTexture, which show dialogs, store account data
 * and install the event banner. Each frame Update looks for a button hit and routes it to dialogs,
 * settings, scene loads or web calls. The static flags FreeGrapesOpen, PresentOpen and
 * sRouletteOpen hand Update, FixedUpdate and OnGUI over to the ad, present and roulette helpers,
 * which Start builds with this component.
 */
using UnityEngine;
using System;
using System.Globalization;
using AlleLix;
using zMainPage = AlleLix.zMainPage;

public class scStartMenu : MonoBehaviour 
{	

    /// <summary>
    /// Compared with the first field of the version reply; a larger server value shows the update
    /// dialog. For example, a reply starting "1.8|" gives 1.8 &gt; 1.7, so NeedUpdate is shown.
    /// </summary>
    private float Version = 1.7f;
    /// <summary>
    /// Opened by the small button of the NeedUpdate dialog.
    /// </summary>
    public static string UpdateURL = "market://details?id=com.VelveLor.FoxTail";
    public static string LinkURL = "market://details?id=com.VelveLor.FoxTail";
    /// <summary>
    /// Opened when the home button on the channel page is tapped.
    /// </summary>
    private string FaceBookURL = @"https://www.facebook.com/pages/game-page/000000000000000";

    public  AudioClip      ButtonClickWave;
    /// <summary>
    /// Played by PlaySound with index 0; RouletteGetSound below is played with index 1.
    /// </summary>
    public  AudioClip      RouletteSound;
    public  AudioClip      RouletteGetSound;

    public  GUISkin MainSkin;
    public  zInterFaceCtrl UICtrl;
    
    zMainPage.Proj LastIndex;
    /// <summary>
    /// Set in Start and cleared in OnDestroy, so it is null before Start runs and after this object
    /// is destroyed.
    /// </summary>
    public static scStartMenu handle;

    zBubbleCtrl zBub;

    /// <summary>
    /// Checked first in Update and OnGUI; while true, only the ad helper runs. The FreeAd button
    /// sets it, and nothing in this class clears it.
    /// </summary>
    public static bool FreeGrapesOpen;
    /// <summary>
    /// Second in priority after FreeGrapesOpen; set by the present button after sPresent.init, and
    /// reset to false in Start.
    /// </summary>
    public static bool PresentOpen;
    /// <summary>
    /// Third in priority; FixedUpdate also gives the whole fixed step to the roulette helper while
    /// it is true.
    /// </summary>
    public static bool sRouletteOpen;
    /// <summary>
    /// Loaded from the "EventIdx" preference at the end of Start, with 0 when the key is missing.
    /// </summary>
    public int EventIdx = 0;

    /// <summary>
    /// Created in Start and ticked on every Update, before any overlay check, so play time keeps
    /// counting while helpers are open.
    /// </summary>
    public  scPlayTimeCheck zPlayTime;

    #region 2013-12-13 타임라인 버전
    scPresent sPresent;
    public scAdJoin sAdJoin;
    public scRoulette sRoulette;
    #endregion

    #region 웹 바이너리 통신 용
    public string gNotice = string.Empty;
    int bannerH = Screen.height;
    /// <summary>
    /// The '|'-split version reply. OnLoadWebTexture reads fields 1 and 2 from it to record the
    /// banner version and show count once a download succeeds.
    /// </summary>
    string[] Ad_Ver_RevData;

    /// <summary>
    /// Created in Start with OnLoadWeb and OnLoadWebTexture as callbacks; FixedUpdate reads its
    /// RunCnt to decide whether the loading overlay is shown.
    /// </summary>
    zWebData zWebdata;

    public float[] gtemp = new float[4];

    /// <summary>
    /// Each value is passed as the request index and comes back as ReturnIndex in OnLoadWeb, which
    /// tells the callback which reply it is handling.
    /// </summary>
    private enum eWebText
    {
        _Ver=0,
        _VerLite=1,
        _Ranking=2,
        _SetNickName=3,
        _MyInfo=4,
    }
    
    /// <summary>
    /// Same role as eWebText, for texture downloads handled by OnLoadWebTexture.
    /// </summary>
    private enum eWebTexture
    {
        _Event=0,
    }
    #endregion

    #region 언어에 맞게 변경  2014- 03-18

    /// <summary>
    /// Must run after UICtrl.LoadXML, because it indexes PrjLst. It takes the skin from
    /// zLanguage.InitLanguage and then picks per-language pages. Korean uses page 0. Japanese uses
    /// page 2 for the help pack and banner and page 1 for the small title. Every other language
    /// uses page 1 and hides the small title.
    /// </summary>
    public void SetLanguage()
    {
        MainSkin = zLanguage.InitLanguage(UICtrl);

        switch ( zLanguage.eLang )
        {
            case zLanguage.Language._Korean:
                UICtrl.PrjLst[(int)zMainPage.Proj.Help].Objlst[(int)zMainPage.OJ_Help.PackObject].Page = 0;
                UICtrl.PrjLst[(int)zMainPage.Proj.Channel].Objlst[(int)zMainPage.OJ_Channel.Adbanner].Page = 0;
				
                UICtrl.PrjLst[(int)zMainPage.Proj.Channel].Objlst[(int)zMainPage.OJ_Channel.foxtailsmalltitle].Page = 0;
                break;

            case zLanguage.Language._Japanese:
                UICtrl.PrjLst[(int)zMainPage.Proj.Help].Objlst[(int)zMainPage.OJ_Help.PackObject].Page = 2;
                UICtrl.PrjLst[(int)zMainPage.Proj.Channel].Objlst[(int)zMainPage.OJ_Channel.Adbanner].Page = 2;
                UICtrl.PrjLst[(int)zMainPage.Proj.Channel].Objlst[(int)zMainPage.OJ_Channel.foxtailsmalltitle].Page = 1;
                break;
            default:
                UICtrl.PrjLst[(int)zMainPage.Proj.Help].Objlst[(int)zMainPage.OJ_Help.PackObject].Page = 1;
                UICtrl.PrjLst[(int)zMainPage.Proj.Channel].Objlst[(int)zMainPage.OJ_Channel.Adbanner].Page = 1;
                UICtrl.PrjLst[(int)zMainPage.Proj.Channel].Objlst[(int)zMainPage.OJ_Channel.foxtailsmalltitle].visible = false;
                break;
        }

    }
    #endregion


    #region 효과음 재생


    /// <summary>
    /// Index 0 plays the roulette sound and 1 plays the roulette reward sound, through this
    /// object's AudioSource; other indices play nothing.
    /// </summary>
    public void PlaySound(int index)
    {
        switch (index)
        {
            case 0 :
                audio.PlayOneShot(RouletteSound);
                break;
            case 1 :
                audio.PlayOneShot(RouletteGetSound);
                break;
        }
    }
    #endregion 

    #region Switch Project 

    void SetProjectFocus(zMainPage.Proj PrjIdx, bool clear = false)
    {
    }

    /// <summary>
    /// Handed to the zInterFaceCtrl constructor in Start as the scroll-click callback; it only logs
    /// the project and item index.
    /// </summary>
    private void onScrollButtonClick(int PrjIdx, int index, int x, int y)
    {
        Debug.Log(PrjIdx.ToString()+" / "+index.ToString());
    }

    private void onPrjDrawFinish(int PrjIdx) 
    {
    }

    #endregion

    /// <summary>
    /// Posts the registration form, keyed by the device identifier as ClientID. The reply returns
    /// to OnLoadWeb as _SetNickName.
    /// </summary>
    public void WWW_SetNickName(string Email, string NickName, string support)
    {
        Debug.Log(Email + "   /   " + NickName);

        
        WWWForm form = new WWWForm();

        form.AddField("GameIndex", 1);
        form.AddField("NickName", NickName);
        form.AddField("Email", Email);
        form.AddField("ClientID", SystemInfo.deviceUniqueIdentifier);
        form.AddField("support", support);

        StartCoroutine(zWebdata.iLoadWebText((int)eWebText._SetNickName, "http://www.game-server.example:8844/Client/ChangeID.aspx", form));
    }

    /// <summary>
    /// Callback for every text request sent through zWebdata. The reply is split on '|', a failed
    /// request is ignored after logging, and ReturnIndex chooses the branch.
    /// </summary>
    private void OnLoadWeb(bool Sucess, int ReturnIndex, System.Object ReturnValue  )
    {
        string downloadHandlerText = (string)ReturnValue;
        eWebText loadType = (eWebText)ReturnIndex;
        Debug.Log( loadType + "/" + downloadHandlerText);
        string[] RevData = downloadHandlerText.Split('|');

        if (RevData.Length < 1) return;
        if (!Sucess ) return;

        switch (loadType)
        {
            // If field 0 is "0" the server has no account for this device, so the first-time
            // registration dialog opens. Otherwise fields 1 to 5 are nickname, email, icon, grapes
            // and gold. The nickname is stored Base64-encoded, tails are reset to 5 and roulette
            // counts to 0.
            case eWebText._MyInfo:
                
                if (RevData[0] == "0")
                {
                    UICtrl.PrjLst[(int)zMainPage.Proj.FirstTimeReg].visible = true;
                    return;
                }
                PlayerPrefs.SetString("NickName", zUtil.Base64Encode(RevData[1]));  //닉네임
                PlayerPrefs.SetString("UserEmail", RevData[2]);     //이메일
                // int.Parse throws on a field that is not a whole number, which ends the callback
                // before the remaining values are saved.
                PlayerPrefs.SetInt("MyICON", int.Parse(RevData[3]));     //아이콘
                PlayerPrefs.SetInt("GrapeCnt", int.Parse(RevData[4]));   //포도수
                PlayerPrefs.SetInt("GoldCnt", int.Parse(RevData[5]));   //골드수
                PlayerPrefs.SetInt("TailCnt", 5);   //꼬리수
                PlayerPrefs.SetInt("RouletteCnt", 0);   //미니룰렛    
                PlayerPrefs.SetInt("TotRouletteCnt", 0);   //미니룰렛    

                break;


            // The lite and full version requests share one handler.
            case eWebText._VerLite:
            case eWebText._Ver:


                // Field 0 is the latest app version, field 1 the banner version and field 2 the
                // banner show count. They are parsed with the invariant culture so '.' is the
                // decimal separator on any device locale.
                Ad_Ver_RevData = downloadHandlerText.Split('|');
                if (float.Parse(Ad_Ver_RevData[0], CultureInfo.InvariantCulture) > Version)
                {
                    UICtrl.PrjLst[(int)zMainPage.Proj.NeedUpdate].visible = true;
                    return;                     //업데이트 다이얼로그 출력
                }

                // A banner version different from the stored "AD_Ver" (0 when missing) starts a
                // download of the banner for the current language. AD_Ver is only saved after the
                // download succeeds, so a failed download is retried on the next version reply.
                if (float.Parse(Ad_Ver_RevData[1], CultureInfo.InvariantCulture) != PlayerPrefs.GetFloat("AD_Ver", 0))
                {
                    //광고 버너 이미지 다름.

                    switch ( zLanguage.eLang )
                    {
                        case zLanguage.Language._Korean:
                            StartCoroutine(zWebdata.iLoadWebTexture((int)eWebTexture._Event, "http://www.game-events.example/event.png"));
                            break;
                        case zLanguage.Language._Japanese:
                            StartCoroutine(zWebdata.iLoadWebTexture((int)eWebTexture._Event, "http://www.game-events.example/event_japan.png"));
                            break;
                        default :
                            StartCoroutine(zWebdata.iLoadWebTexture((int)eWebTexture._Event, "http://www.game-events.example/event_eng.png"));
                            break;
                    }
                }
                else
                {
                    
                    // Only Korean players trigger the scAdWeb list request.
                    if (zLanguage.eLang == zLanguage.Language._Korean)
                        scAdWeb.handle.Get_GetList();
                    // Loads the locally saved event.png as a UI resource. A result of -1 takes the
                    // same download path as a new banner version and ends the handler.
                    int rxidx = UICtrl.AddResource("", "event.png", 1, 1, false);
                    if (rxidx == -1) { 
                        switch ( zLanguage.eLang )
                        {
                            case zLanguage.Language._Korean :
                                StartCoroutine(zWebdata.iLoadWebTexture((int)eWebTexture._Event, "http://www.game-events.example/event.png"));
                                break;
                            case zLanguage.Language._Japanese :
                                StartCoroutine(zWebdata.iLoadWebTexture((int)eWebTexture._Event, "http://www.game-events.example/event_japan.png"));
                                break;
                            default :
                                StartCoroutine(zWebdata.iLoadWebTexture((int)eWebTexture._Event, "http://www.game-events.example/event_eng.png"));
                                break;
                        }

                        return;
                    }
                    // Points the event page object at the loaded banner resource so the Dev page
                    // draws it.
                    UICtrl.PrjLst[(int)zMainPage.Proj.Dev].Objlst[(int)zMainPage.OJ_Dev.EventPage].index = rxidx;
                    UICtrl.PrjLst[(int)zMainPage.Proj.Dev].Objlst[(int)zMainPage.OJ_Dev.EventPage].Resource = UICtrl.ResLst[rxidx];

                    // The event page appears once per new show count. For example, a stored AD_Cnt
                    // of 3 and a reply count of 4 stores 4 and shows the page; the next launch
                    // reads 4 again and does not show it.
                    if (float.Parse(Ad_Ver_RevData[2], CultureInfo.InvariantCulture) != PlayerPrefs.GetFloat("AD_Cnt", 0))
                    {
                        PlayerPrefs.SetFloat("AD_Cnt", float.Parse(Ad_Ver_RevData[2], CultureInfo.InvariantCulture));
                        Debug.Log( "광고 노출카운트 다름");
                        UICtrl.PrjLst[(int)zMainPage.Proj.Dev].visible = true;        //이벤트 출력
                    }
                }

                break;

            // Field 0 "0" means the server rejected the registration. Field 1 is an error code: 2,
            // 5, 7, 9 and 12 select specific message keys, and any other code shows "msg_cantuse".
            case eWebText._SetNickName:
                if (RevData[0] == "0")
                {

                    switch (int.Parse(RevData[1]))
                    {
                        case 2:
                            UICtrl.PrjLst[(int)zMainPage.Proj.MsgBox].Objlst[(int)zMainPage.OJ_MsgBox.txText].FileName = zLanguage.txText["msg_emailworng"];
                            break;
                        case 5:
                            UICtrl.PrjLst[(int)zMainPage.Proj.MsgBox].Objlst[(int)zMainPage.OJ_MsgBox.txText].FileName = zLanguage.txText["msg_used"];
                            break;
                        case 7:
                            UICtrl.PrjLst[(int)zMainPage.Proj.MsgBox].Objlst[(int)zMainPage.OJ_MsgBox.txText].FileName = zLanguage.txText["msg_spword"];
                            break;
                        case 9:
                            UICtrl.PrjLst[(int)zMainPage.Proj.MsgBox].Objlst[(int)zMainPage.OJ_MsgBox.txText].FileName = zLanguage.txText["msg_forbidden"];
                            break;
                        case 12:
                            UICtrl.PrjLst[(int)zMainPage.Proj.MsgBox].Objlst[(int)zMainPage.OJ_MsgBox.txText].FileName = zLanguage.txText["msg_nothere"];
                            break;
                        default:
                            UICtrl.PrjLst[(int)zMainPage.Proj.MsgBox].Objlst[(int)zMainPage.OJ_MsgBox.txText].FileName = zLanguage.txText["msg_cantuse"];                      
                            break;
                    }
                    UICtrl.PrjLst[(int)zMainPage.Proj.MsgBox].visible = true;
                    return;
                }

                // On success the dialog closes and the account is saved from the dialog's edit
                // fields, not from the reply. A new account starts with 0 grapes and gold, 5
                // tails, 3 roulette spins and the default level string.
                UICtrl.PrjLst[(int)zMainPage.Proj.FirstTimeReg].visible = false;

                PlayerPrefs.SetString("NickName", zUtil.Base64Encode(UICtrl.PrjLst[(int)zMainPage.Proj.FirstTimeReg].Objlst[(int)zMainPage.OJ_FirstTimeReg.edNickName].FileName));
                PlayerPrefs.SetString("UserEmail", UICtrl.PrjLst[(int)zMainPage.Proj.FirstTimeReg].Objlst[(int)zMainPage.OJ_FirstTimeReg.edEmail].FileName);
                PlayerPrefs.SetInt("CharStyle", 0);

                PlayerPrefs.SetInt("GrapeCnt", 0);  
                PlayerPrefs.SetInt("TailCnt", 5);
                PlayerPrefs.SetInt("GoldCnt", 0);
                PlayerPrefs.SetInt("RouletteCnt", 3);   //미니룰렛    
                PlayerPrefs.SetInt("TotRouletteCnt", 3);   //미니룰렛    

                // The level key is Base64-encoded, the same as in Start, so both places read and
                // write one entry.
                PlayerPrefs.SetString(zUtil.Base64Encode("ChLevel"), "1,0,0,0,0,0,0");

                // Asks for gifts, then downloads the banner for the current language so the new
                // player always gets an event page.
                GiftRead();

                switch ( zLanguage.eLang )
                {
                    case zLanguage.Language._Korean :
                        StartCoroutine(zWebdata.iLoadWebTexture((int)eWebTexture._Event, "http://www.game-events.example/event.png"));
                        break;
                    case zLanguage.Language._Japanese :
                        StartCoroutine(zWebdata.iLoadWebTexture((int)eWebTexture._Event, "http://www.game-events.example/event_japan.png"));
                        break;
                    default :
                        StartCoroutine(zWebdata.iLoadWebTexture((int)eWebTexture._Event, "http://www.game-events.example/event_eng.png"));
                        break;
                }

                break;

        }
    }
    
    /// <summary>
    /// Callback for texture downloads. Only _Event is handled: the image is saved to storage as
    /// event.png so later launches can load it through AddResource, then it is registered and the
    /// Dev page is shown.
    /// </summary>
    private void OnLoadWebTexture(bool Sucess, int ReturnIndex, System.Object ReturnValue)
    {
        Texture2D t = (Texture2D)ReturnValue;

        if (!Sucess) return;

        eWebTexture loadType = (eWebTexture)ReturnIndex;
        Debug.Log(loadType);

        switch (loadType)
        {
            case eWebTexture._Event:

                zUtil.SaveTextureFile(zUtil.GetStoragePath() + "event.png", t);
                
                int rxidx = UICtrl.AddResource("", "event.png", 1, 1, false);
                Debug.Log("rxidx : " + rxidx);
                UICtrl.PrjLst[(int)zMainPage.Proj.Dev].Objlst[(int)zMainPage.OJ_Dev.EventPage].index = rxidx;
                UICtrl.PrjLst[(int)zMainPage.Proj.Dev].Objlst[(int)zMainPage.OJ_Dev.EventPage].Resource = UICtrl.ResLst[rxidx];
                UICtrl.PrjLst[(int)zMainPage.Proj.Dev].visible = true;        //이벤트 출력

                if (Ad_Ver_RevData == null) break;      // the version reply has not come
                // Stores the banner version and count from the version reply, so the next reply
                // with the same values skips the download and uses the saved file.
                PlayerPrefs.SetFloat("AD_Ver", float.Parse(Ad_Ver_RevData[1], CultureInfo.InvariantCulture));
                PlayerPrefs.SetFloat("AD_Cnt", float.Parse(Ad_Ver_RevData[2], CultureInfo.InvariantCulture));

                break;

        }
        
    }

    /// <summary>
    /// Clears the static handle so other scripts do not reach a destroyed menu.
    /// </summary>
    void OnDestroy()
    {
        handle = null;
    }

    /// <summary>
    /// The order of steps matters. UICtrl must exist and have its layout loaded before SetLanguage
    /// and the sound checkbox touch PrjLst. zWebdata must exist before the version request. The
    /// helpers must be built before GiftRead, which posts through sPresent.zWebdata.
    /// </summary>
    void Start () 
    {
        handle = this;

        // Initialises the video ad plugin with the app id before any ad can be requested.
        VungleAndroid.init("YOUR_VUNGLE_APP_ID");

        // Converts the old integer level key into the comma-separated level string, adding 1 to
        // the first entry. For example, a stored ChLv of 2 becomes "3,0,0,0,0,0,0". Deleting the
        // old key makes this conversion run only once.
        if (PlayerPrefs.HasKey(zUtil.Base64Encode("ChLv")))
        {
            Debug.Log("PlayerPrefs.HasKey");
            PlayerPrefs.SetString(zUtil.Base64Encode("ChLevel"), (PlayerPrefs.GetInt(zUtil.Base64Encode("ChLv")) + 1).ToString() + ",0,0,0,0,0,0");

            PlayerPrefs.DeleteKey(zUtil.Base64Encode("ChLv"));
        }
        else
        {

            // A missing or shorter-than-5 level string is replaced by the default, which starts
            // the first entry at 1.
            if (PlayerPrefs.GetString(zUtil.Base64Encode("ChLevel")).Trim().Length < 5)
                PlayerPrefs.SetString(zUtil.Base64Encode("ChLevel"), "1,0,0,0,0,0,0");
        }


        // -1 is a sentinel for a missing key, so only the first launch grants 3 roulette spins.
        if (PlayerPrefs.GetInt("RouletteCnt", -1) == -1)
        {
            PlayerPrefs.SetInt("RouletteCnt", 3);
            PlayerPrefs.SetInt("TotRouletteCnt", 3);
        }


        PresentOpen = false;

        sRouletteOpen = false;

        // On first launch the player gets 5 tails and a "datetime" three minutes ahead, stored in
        // the round-trip "o" format.
        if (PlayerPrefs.GetInt("TailCnt", -1) == -1)
        {
            PlayerPrefs.SetInt("TailCnt", 5);
            PlayerPrefs.SetString("datetime", DateTime.Now.AddMinutes(3).ToString("o"));
        }
        zPlayTime = new scPlayTimeCheck();


        // Level00 and Level01 are reset to 0 on every start.
        for (int i = 0; i < 2; i++)
        {
            PlayerPrefs.SetInt("Level0" + i.ToString(), 0);
        }

        // 640x960 is the layout's design size; scroll clicks go to onScrollButtonClick.
        UICtrl = new zInterFaceCtrl(new Vector2(640, 960), null, new OnScrollClick(onScrollButtonClick) );
        UICtrl.LoadXML("MainPage");

        SetLanguage();

        // The sound preference defaults to on (1). Checkbox page 0 means on and page 1 means off.
        // The mute flag is set on the AudioSource reached through the AudioListener of the object
        // named "Main Camera".
        if (PlayerPrefs.GetInt("SoundONOFF", 1) == 1)
        {
            UICtrl.PrjLst[(int)zMainPage.Proj.Channel].Objlst[(int)zMainPage.OJ_Channel.checkbutton].Page = 0;

            GameObject.Find("Main Camera").GetComponent<AudioListener>().audio.mute = false;
            PlayerPrefs.SetInt("SoundONOFF", 1);
        }
        else
        {
            UICtrl.PrjLst[(int)zMainPage.Proj.Channel].Objlst[(int)zMainPage.OJ_Channel.checkbutton].Page = 1;

            GameObject.Find("Main Camera").GetComponent<AudioListener>().audio.mute = true;
        }
        zWebdata = new zWebData(OnLoadWeb, OnLoadWebTexture);
        // The reply arrives later in OnLoadWeb as _Ver, where it can open the update dialog or the
        // event banner.
        StartCoroutine(zWebdata.iLoadWebText((int)eWebText._Ver, "http://www.game-server.example:7494/foxtailVer.txt"));       //공용 서버에 최신 버전 요청.

        // Needs UICtrl, because FixedUpdate uses it to show bubbles over channel page objects.
        zBub = new zBubbleCtrl(UICtrl);

        GameObject observer = GameObject.Find("NonDestory(Clone)");

        // For stages 1 to 108, a missing StateFirst key gets 0 and a missing State key gets 1.
        for (int i = 1; i < 109; i++)
        {
            if (PlayerPrefs.GetInt("StateFirst" + i.ToString(), -1) == -1)
                PlayerPrefs.SetInt("StateFirst" + i.ToString(), 0);

            if (PlayerPrefs.GetInt("State" + i.ToString(), -1) == -1)
                PlayerPrefs.SetInt("State" + i.ToString(), 1);
        }

        // Then StateFirst 1 to 107 are set to 1 on every start, so only stage 108 keeps the value
        // from the loop above.
        for (int i = 1; i < 108; i++)
        {
            PlayerPrefs.SetInt("StateFirst" + i.ToString(), 1);
        }

        if (PlayerPrefs.GetInt("BestRecord", -1) == -1) PlayerPrefs.SetInt("BestRecord", 0);
        if (PlayerPrefs.GetInt("LastRecord", -1) == -1) PlayerPrefs.SetInt("LastRecord", 0);

        // A State1 value of 1 is turned into 0 on every start.
        if (PlayerPrefs.GetInt("State1") == 1)
            PlayerPrefs.SetInt("State1", 0);


        // Each helper gets this component so it can reach UICtrl and the request methods here.
        sAdJoin = new scAdJoin(this);
        sPresent = new scPresent(this);
        sRoulette = new scRoulette(this);

        EventIdx = PlayerPrefs.GetInt("EventIdx", 0);

        #region 2013-12-13 타임라인 버전
        // A missing GrapeCnt means no account is stored locally. The server is asked for the
        // account, which may open registration; otherwise gifts are fetched right away.
        if (!PlayerPrefs.HasKey("GrapeCnt"))
            WWW_MyInfo();
        else
        {
            GiftRead();
        }

        #endregion
    }
    #region 2013-10-17 타임라인 버전

    /// <summary>
    /// Posts through the roulette helper's zWebdata, so the reply is handled by scRoulette under
    /// _SetSpin rather than by OnLoadWeb. BuyType is always 2 here.
    /// </summary>
    public void WWW_SetSpin(int ItemType, int Cnt)
    {
        WWWForm form = new WWWForm();
        
        form.AddField("GameIndex", 1);
        form.AddField("ClientID", SystemInfo.deviceUniqueIdentifier);
        form.AddField("BuyType", 2);
        form.AddField("ItemType", ItemType);
        form.AddField("Cnt", Cnt);
        StartCoroutine(sRoulette.zWebdata.iLoadWebText((int)scRoulette.eWebText._SetSpin, "http://www.game-server.example:8844/Client/Point.aspx", form));
    }

    /// <summary>
    /// The reply comes back to OnLoadWeb as _MyInfo.
    /// </summary>
    public void WWW_MyInfo()
    {
        WWWForm form = new WWWForm();

        form.AddField("GameIndex", 1);
        form.AddField("ClientID", SystemInfo.deviceUniqueIdentifier);
        StartCoroutine(zWebdata.iLoadWebText((int)eWebText._MyInfo, "http://www.game-server.example:8844/Client/MyInfo.aspx", form));
    }

    #endregion

    #region 2013-12-13 타임라인 버전

    // 내가 받은 포도들
    public void GiftRead()
    {
        // Posts through sPresent's zWebdata, so the present helper handles the reply as _Present.
        WWWForm form = new WWWForm();

        form.AddField("GameIndex", 1);
        form.AddField("ClientID", SystemInfo.deviceUniqueIdentifier);
        Debug.Log( SystemInfo.deviceUniqueIdentifier);
        StartCoroutine( sPresent.zWebdata.iLoadWebText((int)scPresent.eWebText._Present, "http://www.game-server.example:8844/Client/Gift.aspx", form ));
    }

    // 받은 포도 받기
    public void GiftReceive(int ItemIndex)
    {
        Debug.Log(ItemIndex + " 아이템 주세요");
        // ItemIndex names the gift to claim; the reply goes to the present helper as _ItemReceive.
        WWWForm form = new WWWForm();

        form.AddField("GameIndex", 1);
        form.AddField("ClientID", SystemInfo.deviceUniqueIdentifier);
        Debug.Log(SystemInfo.deviceUniqueIdentifier);
        form.AddField("ItemIndex", ItemIndex);
        StartCoroutine(sPresent.zWebdata.iLoadWebText((int)scPresent.eWebText._ItemReceive, "http://www.game-server.example:8844/Client/GiftGet.aspx", form ) );
    }
    #endregion


	/// <summary>
	/// After ticking play time, an open helper takes the whole frame and returns early, which also
	/// skips UICtrl.Update. Otherwise a tapped button is found by GetObjectFromPosition and
	/// dispatched first by page, then by object.
	/// </summary>
	void Update () 
    {
        #region 보너스 쓸거임
        zPlayTime.Update();
        #endregion

        int prjIdx, objIdx;

        if (FreeGrapesOpen)
        {
            sAdJoin.Update();
            return;
        }

        else if (PresentOpen)
        {
            sPresent.Update();
            return;
        }

        else if (sRouletteOpen)
        {
            sRoulette.Update();
            return;
        }
        

        else if (UICtrl.GetObjectFromPosition(out prjIdx, out objIdx, true, true, zAttrib.aButton))
        {
            switch ((zMainPage.Proj)prjIdx)
            {

                case zMainPage.Proj.FreeAd:
                    FreeGrapesOpen = true;
                    break;

                case zMainPage.Proj.MsgBox:

                    switch ((zMainPage.OJ_MsgBox)objIdx)
                    {
                        case zMainPage.OJ_MsgBox.SmallBt:
                            UICtrl.PrjLst[prjIdx].visible = false;
                            break;
                    }
                    break;

                case zMainPage.Proj.FirstTimeReg:

                    switch ((zMainPage.OJ_FirstTimeReg)objIdx)
                    {
                        case zMainPage.OJ_FirstTimeReg.checkbutton:
                            // (Page + 1) % 2 toggles the checkbox between page 0 and page 1.
                            UICtrl.PrjLst[(int)zMainPage.Proj.FirstTimeReg].Objlst[(int)zMainPage.OJ_FirstTimeReg.checkbutton].Page = (UICtrl.PrjLst[(int)zMainPage.Proj.FirstTimeReg].Objlst[(int)zMainPage.OJ_FirstTimeReg.checkbutton].Page + 1) % 2;
                            break;

                        case zMainPage.OJ_FirstTimeReg.cancel:
                            // Freezes game time before asking the application to quit.
                            Time.timeScale = 0;
                            Application.Quit();
                            break;

                        case zMainPage.OJ_FirstTimeReg.ok:
                            // The nickname must be 3 to 8 characters long, both limits included.
                            // For example, "ab" is rejected and "abc" passes.
                            if (UICtrl.PrjLst[(int)zMainPage.Proj.FirstTimeReg].Objlst[(int)zMainPage.OJ_FirstTimeReg.edNickName].FileName.Length < 3 || UICtrl.PrjLst[(int)zMainPage.Proj.FirstTimeReg].Objlst[(int)zMainPage.OJ_FirstTimeReg.edNickName].FileName.Length > 8)
                            {
                                UICtrl.PrjLst[(int)zMainPage.Proj.MsgBox].Objlst[(int)zMainPage.OJ_MsgBox.txText].FileName = zLanguage.txText["msg_Nickname"];
                                UICtrl.PrjLst[(int)zMainPage.Proj.MsgBox].visible = true;

                                return;
                            }

                            // The email is never typed by the player; it is the nickname with a
                            // fixed suffix appended.
                            UICtrl.PrjLst[(int)zMainPage.Proj.FirstTimeReg].Objlst[(int)zMainPage.OJ_FirstTimeReg.edEmail].FileName = UICtrl.PrjLst[(int)zMainPage.Proj.FirstTimeReg].Objlst[(int)zMainPage.OJ_FirstTimeReg.edNickName].FileName + "@이메일.com";

                            // The support field is optional. When it is not blank, its untrimmed
                            // text gets the same 3 to 8 length check, and the trimmed text is
                            // sent.
                            if (UICtrl.PrjLst[(int)zMainPage.Proj.FirstTimeReg].Objlst[(int)zMainPage.OJ_FirstTimeReg.edSupport].FileName.Trim().Length > 0)
                            {
                                if (UICtrl.PrjLst[(int)zMainPage.Proj.FirstTimeReg].Objlst[(int)zMainPage.OJ_FirstTimeReg.edSupport].FileName.Length < 3 || UICtrl.PrjLst[(int)zMainPage.Proj.FirstTimeReg].Objlst[(int)zMainPage.OJ_FirstTimeReg.edSupport].FileName.Length > 8)
                                {
                                    UICtrl.PrjLst[(int)zMainPage.Proj.MsgBox].Objlst[(int)zMainPage.OJ_MsgBox.txText].FileName = zLanguage.txText["msg_Nickname"];
                                    UICtrl.PrjLst[(int)zMainPage.Proj.MsgBox].visible = true;

                                    return;
                                }
                            }

                            WWW_SetNickName( UICtrl.PrjLst[(int)zMainPage.Proj.FirstTimeReg].Objlst[(int)zMainPage.OJ_FirstTimeReg.edEmail].FileName, UICtrl.PrjLst[(int)zMainPage.Proj.FirstTimeReg].Objlst[(int)zMainPage.OJ_FirstTimeReg.edNickName].FileName, UICtrl.PrjLst[(int)zMainPage.Proj.FirstTimeReg].Objlst[(int)zMainPage.OJ_FirstTimeReg.edSupport].FileName.Trim());

                            break;
                    }

                    break;

                case zMainPage.Proj.Channel:

                    switch ((zMainPage.OJ_Channel)objIdx)
                    {                        
                        case zMainPage.OJ_Channel.rtChartor:

                            // Sets the endless flag to 1, shows the loading page and loads the
                            // ItemReady scene.
                            if (PlayerPrefs.GetInt("Endless", 0) == 0)
                                PlayerPrefs.SetInt("Endless", 1);
                            UICtrl.PrjLst[(int)zMainPage.Proj.Loading].visible = true;
                            Application.LoadLevel("ItemReady");

                            break;

                        case zMainPage.OJ_Channel.checkbutton:  //사운드 온오프
                            // Flips the stored preference, the checkbox page and the mute flag
                            // together, so all three stay in step.
                            if (PlayerPrefs.GetInt("SoundONOFF", 1) == 1)
                            {
                                PlayerPrefs.SetInt("SoundONOFF", 0);
                                UICtrl.PrjLst[(int)zMainPage.Proj.Channel].Objlst[(int)zMainPage.OJ_Channel.checkbutton].Page = 1;
                                GameObject.Find("Main Camera").GetComponent<AudioListener>().audio.mute = true;
                            }
                            else
                            {
                                PlayerPrefs.SetInt("SoundONOFF", 1);
                                UICtrl.PrjLst[(int)zMainPage.Proj.Channel].Objlst[(int)zMainPage.OJ_Channel.checkbutton].Page = 0;
                                GameObject.Find("Main Camera").GetComponent<AudioListener>().audio.mute = false;
                            }
                            break;

                        case zMainPage.OJ_Channel.present:
                            // Prepares the present helper before raising its flag, so it is ready
                            // when Update hands it the next frame.
                            sPresent.init();
                            PresentOpen = true;
                            break;
                        case zMainPage.OJ_Channel.btn_info:
                            UICtrl.PrjLst[(int)zMainPage.Proj.Dev].visible = true;
                            break;
                        
                        case zMainPage.OJ_Channel.button01:              // 스토리
                            PlayerPrefs.SetInt("Endless", 0);
                            UICtrl.PrjLst[(int)zMainPage.Proj.Loading].visible = true;
                            // The first story start plays the scenario once and records it; every
                            // later start goes straight to level select.
                            if (PlayerPrefs.GetInt("ShowScenario", 0) == 0)
                            {
                                PlayerPrefs.SetInt("ShowScenario", 1);
                                PlayerPrefs.SetInt("Scenario", 1);
                                Application.LoadLevel("Scenario");
                            }
                            else
                            {
                                Application.LoadLevel("SelectLv");
                            }

                            break;
                       case zMainPage.OJ_Channel.button02:              // 무한모드
                            PlayerPrefs.SetInt("Endless", 1);
                            UICtrl.PrjLst[(int)zMainPage.Proj.Loading].visible = true;
                            Application.LoadLevel("NewRank");
                            break;
                       case zMainPage.OJ_Channel.button03:              // 설정
                            UICtrl.PrjLst[(int)zMainPage.Proj.Help].visible = true;
                            break;
                       case zMainPage.OJ_Channel.button04:              // 종료
                            Time.timeScale = 0;
                            Application.Quit();
                            break;
		      	        case zMainPage.OJ_Channel.tiny_roulette:

                            // Prepares the roulette store and its ad check before the flag hands
                            // the frame to the roulette helper.
                            sRoulette.InitStore();
                            sRoulette.NeedAdCheck();

                            sRouletteOpen = true;


                            break;

                        case zMainPage.OJ_Channel.btn_home:         //클릭시 홈페이지로 이동

                            Application.OpenURL(FaceBookURL);

                            break;
                        case zMainPage.OJ_Channel.Adbanner:         //클릭시 이벤트 페이지 띄우기
                            UICtrl.PrjLst[(int)zMainPage.Proj.Dev].visible = true;
                            break;

                    }
                    break;

                case zMainPage.Proj.Dev:

                    switch ((zMainPage.OJ_Dev)objIdx)
                    {
                        // Tapping either the dark background or the banner itself closes the event
                        // page.
                        case zMainPage.OJ_Dev.black:
                        case zMainPage.OJ_Dev.EventPage:
                            UICtrl.PrjLst[(int)zMainPage.Proj.Dev].visible = false;
                            break;
                    }
                    break;

                case zMainPage.Proj.Help:

                    switch ((zMainPage.OJ_Help)objIdx)
                    {
                        case zMainPage.OJ_Help.back:
                            UICtrl.PrjLst[(int)zMainPage.Proj.Help].visible = false;
                            break;
                    }
                    break;

                case zMainPage.Proj.NeedUpdate :

                    switch ((zMainPage.OJ_NeedUpdate)objIdx)
                    {
                        case zMainPage.OJ_NeedUpdate.SmallBt :
                            Application.OpenURL(UpdateURL);
                            break;
                    }
                    break;

            }
        }
        
        // Reached only when no helper is open, so the UI controller is not updated under an
        // overlay.
        UICtrl.Update();
    }

	/// <summary>
	/// While the roulette is open, only its fixed step runs. Otherwise this updates the bubbles,
	/// the gift and spin hints, the roulette timer and spin label, and the loading overlay.
	/// </summary>
	void FixedUpdate()
	{
        if (sRouletteOpen)
        {
            sRoulette.FixedUpdate();
            return;
        }
        zBub.Update();

        //--- 선물 말풍선 -------------------------------------------------------------------
        if (sPresent.PItems.Count > 0)
        {
            // Shows a bubble over the present button while any gift is waiting.
            zBub.Action( (int)zMainPage.Proj.Channel, (int)zMainPage.OJ_Channel.present, true, 1, 500 );
        }

        //--- 룰렛 -------------------------------------------------------------------
        sRoulette.ztc.Update();

        // Refreshes the spin count label from PlayerPrefs on every fixed step, so changes made
        // elsewhere appear right away.
        UICtrl.PrjLst[(int)zMainPage.Proj.Channel].Objlst[(int)zMainPage.OJ_Channel.txRCnt].FileName = PlayerPrefs.GetInt("RouletteCnt").ToString();

        if (PlayerPrefs.GetInt("RouletteCnt") > 0)
        {
            zBub.Action((int)zMainPage.Proj.Channel, (int)zMainPage.OJ_Channel.tiny_roulette, true, 1, 500);
        }

        // The loading overlay stays visible, with its tail animating, while requests are running
        // on this class's or the present helper's zWebdata; requests from the roulette helper are
        // not counted.
        if (zWebdata.RunCnt == 0 && sPresent.zWebdata.RunCnt == 0 )
        {
            UICtrl.PrjLst[(int)zMainPage.Proj.LoadingInfo].visible = false;
        }
        else
        {
            UICtrl.PrjLst[(int)zMainPage.Proj.LoadingInfo].visible = true;
            UICtrl.PrjLst[(int)zMainPage.Proj.LoadingInfo].Objlst[(int)zMainPage.OJ_LoadingInfo.foxbody_tail].Animate(zFPS.FrameCnt);
        }
    }

    /// <summary>
    /// Follows the same priority as Update. The present helper also draws the loading overlay on
    /// top while its own requests run. The main skin is applied only when the main page is drawn.
    /// </summary>
    void OnGUI()
    {
        if (FreeGrapesOpen)
        {
            sAdJoin.onGUI();
            return;
        }
        else if (PresentOpen)
        {
            sPresent.OnGUI();

            if (sPresent.zWebdata.RunCnt != 0)
            {
                UICtrl.DrawObjectList(UICtrl.PrjLst[(int)zMainPage.Proj.LoadingInfo].Objlst);
            }
            
            return;
        }
        else if (sRouletteOpen)
        {
            sRoulette.OnGUI();
            return;
        }

        GUI.skin = MainSkin;
        UICtrl.DrawAllObject();
    }

    public void GetPresent(int value)
    {
        // Adds 10 to the stored grape count, starting from 0 when the key is missing.
        PlayerPrefs.SetInt("GrapeCnt", PlayerPrefs.GetInt("GrapeCnt") + 10);
    }

    /// <summary>
    /// Called on both pause and resume. A pending "Get_GetReward" flag is sent through the scAdWeb
    /// component on this object only when that component is in use, and the flag is then cleared so
    /// the reward request is sent once.
    /// </summary>
    public void OnApplicationPause(bool pause)
    {
        scAdWeb w = gameObject.GetComponent<scAdWeb>();
        if (PlayerPrefs.GetInt("Get_GetReward", 0) == 1 && w != null && w.isUseAdWeb)
        {
            w.Get_GetReward(0);
            PlayerPrefs.SetInt("Get_GetReward", 0);
        }
    }
}
