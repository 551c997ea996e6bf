/*
 * Plays one story chapter as a row of pictures that slide left one screen at a time. Start builds
 * the UI controller from the "story" layout, tiles the background, sets the caption page for the
 * saved chapter and places that chapter's pictures 640 apart. Update turns a tap on Next into a
 * new slide target and starts the slide, leaving the scene once the last picture is reached.
 * FixedUpdate animates the slide and shows Next again when it ends, and OnGUI draws everything.
 * Update and FixedUpdate share stStep, ps and Scroll.
 */
using UnityEngine;
using AlleLix.zstory;
using System;
using AlleLix;
using zstory = AlleLix.zstory;

public class scScenario : MonoBehaviour
{
    public GUISkin MainSkin;

    /// <summary>
    /// Built in Start; every other method reads panels and objects through it.
    /// </summary>
    AlleLix.zInterFaceCtrl UICtrl;
    AlleLix.zstory.Proj LastIndex;

    zUIBubble zBubble;

    /// <summary>
    /// Slide progress from 0 to 1, reset by each accepted Next tap and raised by 0.015 per
    /// FixedUpdate, so a slide lasts 67 fixed steps.
    /// </summary>
    float ps;
    /// <summary>
    /// True while a slide runs; Update ignores Next and FixedUpdate moves the pictures only while
    /// it is set.
    /// </summary>
    bool Scroll = false;
    /// <summary>
    /// Chapter number from PlayerPrefs "Scenario"; only 1 to 4 create pictures.
    /// </summary>
    int sce;

    /// <summary>
    /// Start of the slide that follows the next tap; the pictures rest at offset stStep - 640, so
    /// 640 means unmoved. The first tap lowers it to 0 and slides from 0 to -640.
    /// </summary>
    float stStep=640.0f;

	
    /// <summary>
    /// Ep is the zero-based chapter; each chapter takes two pages plus a language offset, so Ep 1
    /// gives page 2 in Korean, 10 in Japanese, 11 in Chinese and 3 otherwise.
    /// </summary>
    public void SetLanguage(int Ep)
    {
        switch (zLanguage.eLang)
        {
            case zLanguage.Language._Korean:
                UICtrl.PrjLst[(int)zstory.Proj.Scenario].Objlst[(int)zstory.OJ_Scenario.episodetext].Page = 0 + Ep * 2;
                break;
            case zLanguage.Language._Japanese:
                UICtrl.PrjLst[(int)zstory.Proj.Scenario].Objlst[(int)zstory.OJ_Scenario.episodetext].Page = 8 + Ep * 2;
                break;
            case zLanguage.Language._Chinese:
                UICtrl.PrjLst[(int)zstory.Proj.Scenario].Objlst[(int)zstory.OJ_Scenario.episodetext].Page = 9 + Ep * 2;
                break;
            default:
                UICtrl.PrjLst[(int)zstory.Proj.Scenario].Objlst[(int)zstory.OJ_Scenario.episodetext].Page = 1 + Ep * 2;
                break;
        }
    }

	void SetProjectFocus(AlleLix.zstory.Proj PrjIdx, bool clear = false)
	{	
	
	}

	void onScrollButtonClick(int PrjIdx, int index, int x, int y)
	{
		
	
	}
	
	void onPrjDrawFinish(int PrjIdx)
	{
	

	}

    // Use this for initialization
    void Start()
    {
        

        // A missing "SoundONOFF" reads as 1, so sound stays on unless a value other than 1 was
        // saved.
        if (PlayerPrefs.GetInt("SoundONOFF", 1) == 1)
        {
            GameObject.Find("Main Camera").GetComponent<AudioListener>().audio.mute = false;
        }
        else
        {
            GameObject.Find("Main Camera").GetComponent<AudioListener>().audio.mute = true;
        }

        //
        // 화면 전환을 위한 UI 테스트...
        //        
        UICtrl = new AlleLix.zInterFaceCtrl(new Vector2(640.0f, 960.0f), null, onScrollButtonClick);
		UICtrl.LoadXML("story", null);

        // The returned skin replaces any skin set in the Inspector and is what OnGUI applies.
        MainSkin = zLanguage.InitLanguage(UICtrl);

        //
        // 타일을 만들어줍니다.
        //
        for (int y = 0; y < 15; y++)
            for (int x = 0; x < 10; x++)
            {
                // Fills the 640 by 960 area given to the controller with 150 tiles of 64 by 64,
                // ten across and fifteen down.
                UICtrl.CreateObject((int)zstory.Proj.backGG, "GG", 4, zAttrib.aImage, x * 64, y * 64, 64, 64, true, 0);
            }

        zBubble = new zUIBubble(UICtrl);
        // Ties the bubble to Next; FixedUpdate drives it every fixed step.
        zBubble.AddBubble((int)zstory.Proj.Scenario, (int)zstory.OJ_Scenario.Next);

        // Defaults to chapter 1; SetLanguage takes the zero-based index.
        sce = PlayerPrefs.GetInt("Scenario", 1);
        SetLanguage(sce - 1);

        // Picture y goes to x = (y - 1) * 640 + 86, one 640-wide screen each, with 86 on both
        // sides of the 468-wide image (86 + 468 + 86 = 640).
        switch (sce)
        {
            case 1:
                for (int y = 1; y < 7; y++)
                {
                    UICtrl.CreateObject((int)zstory.Proj.Scenario, "NN", UICtrl.AddResource("ImageRes/scenario", "1-" + y.ToString(), 1, 1), zAttrib.aImage, (y - 1) * 640 + 86, 300, 468, 448, true, 0);
                }
                UICtrl.CreateObject((int)zstory.Proj.Scenario, "NN", UICtrl.AddResource("ImageRes/scenario", "2-8", 1, 1), zAttrib.aImage, 3926, 300, 468, 448, true, 0);
                break;
            case 2:
                for (int y = 1; y < 9; y++)
                {
                    UICtrl.CreateObject((int)zstory.Proj.Scenario, "NN", UICtrl.AddResource("ImageRes/scenario", "2-" + y.ToString(), 1, 1), zAttrib.aImage, (y - 1) * 640 + 86, 300, 468, 448, true, 0);
                }
                break;
            case 3:
                for (int y = 1; y < 7; y++)
                {
                    UICtrl.CreateObject((int)zstory.Proj.Scenario, "NN", UICtrl.AddResource("ImageRes/scenario", "3-" + y.ToString(), 1, 1), zAttrib.aImage, (y - 1) * 640 + 86, 300, 468, 448, true, 0);
                }
                break;
            case 4:
                for (int y = 1; y < 8; y++)
                {
                    UICtrl.CreateObject((int)zstory.Proj.Scenario, "NN", UICtrl.AddResource("ImageRes/scenario", "4-" + y.ToString(), 1, 1), zAttrib.aImage, (y - 1) * 640 + 86, 300, 468, 448, true, 0);
                }
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        int prj, obj;

        //
        // 마우스와 터치 이벤트를 받아왔는지 검사합니다.
        // 여기서 Focus를 부여할 수 있습니다.
        //
        if (UICtrl.GetObjectFromPosition(out prj, out obj, true, true))
        {
            // Only a hit on Next in the Scenario panel does anything; other hits are ignored.
            switch ((zstory.Proj)prj)
            {
                case AlleLix.zstory.Proj.Scenario:
                    {
                        switch ((AlleLix.zstory.OJ_Scenario)obj)
                        {
                            case AlleLix.zstory.OJ_Scenario.Next:

                                // Taps during a slide are dropped, so stStep moves one step per
                                // finished slide.
                                if (Scroll) return;
                                // The seventh tap in chapter 4 finds stStep at 640 - 6 * 640 =
                                // -3200, with the seventh picture on screen.
                                if (sce == 4 && stStep == -3200)
                                {
                                    Application.LoadLevel("Main");
                                }
                                // The panel holds Next and episodetext before the pictures, so a tap
                                // on the last picture opens level selection (chapter 4 keeps Main).
                                // Since LoadLevel takes effect after the frame, the code below still runs once.
                                else if (((UICtrl.PrjLst[(int)Proj.Scenario].Objlst.Count - 4)) * -640 == stStep)
                                {
                                    UICtrl.PrjLst[(int)AlleLix.zstory.Proj.Loading].visible = true;
                                    Application.LoadLevel("SelectLv");
                                }
                                stStep -= 640;
                                ps = 0.0f;
                                Scroll = true;
                                // Next stays hidden until FixedUpdate ends the slide.
                                UICtrl.PrjLst[(int)zstory.Proj.Scenario].Objlst[(int)zstory.OJ_Scenario.Next].visible = false;
                                
                                break;
                        }
                    }
                    break;
            }
        }
    }

    void FixedUpdate()
    {
        // The bubble runs every fixed step, whether or not a slide is in progress.
        zBubble.Action((int)zstory.Proj.Scenario, (int)zstory.OJ_Scenario.Next, 1, 500);
        zBubble.Update();
        if (Scroll)
        {
            // ts eases from stStep to stStep - 640 as ps goes from 0 to 1; ps is read before it
            // grows, so the last applied position uses ps near 0.99.
            float ts = Mathf.SmoothStep(stStep, stStep - 640, ps);
            ps += 0.015f;
            for (int i = 2; i < UICtrl.PrjLst[(int)Proj.Scenario].Objlst.Count; i++)
            {
                // Only the pictures, after Next and episodetext, are laid out again from their
                // order, which keeps the 640 spacing and 86 margin used when they were created.
                UICtrl.PrjLst[(int)Proj.Scenario].Objlst[i].x = ts + (i - 2) * 640 + 86;
            }
            // Ends at the first step where ps reaches 1 and shows Next again.
            if (ps >= 1)
            {
                Scroll = false;
                UICtrl.PrjLst[(int)zstory.Proj.Scenario].Objlst[(int)zstory.OJ_Scenario.Next].visible = true;
            }
            
        }
    }

    void OnGUI()
    {
        // The skin is set on every OnGUI call, before the controller draws.
        GUI.skin = MainSkin;
        UICtrl.DrawAllObject();
    }
}
