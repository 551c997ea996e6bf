/*
 * Shows the stage select screen, a 7 by 7 grid of stage buttons paged over the stages, each drawn
 * by its saved state. Start turns the saved states into ButtonList, loads the last played stage's
 * settings and opens on its page. OnGUI draws the title, the menu and page arrows and the grid.
 * The first tap on a playable stage loads its map settings into PlayerPrefs, and a second tap on
 * the same stage starts PlayGame. SetGamePlayPrefs and the grid share NowGameStageIndex, GoldTime
 * and SilverTime, and Update keeps the hero's success animation looping.
 */
using UnityEngine;
using System.IO;
using System.Globalization;

public class scSelectLevel : MonoBehaviour
{
    public GUISkin guiSkin;
    public GUISkin ButtonSkin;
    
    /// <summary>
    /// Ten digit images indexed by digit value, used to draw the three-digit times.
    /// </summary>
    public Texture2D[] NumberImg=new Texture2D[10];
    public Texture2D TitleImage;

    /// <summary>
    /// Grid state per stage at index stage number - 1, holding the 0 to 3 that OnGUI's switch
    /// reads.
    /// </summary>
    int[] ButtonList;

    /// <summary>
    /// Scratch for the time being drawn; OnGUI overwrites it with each three-digit value.
    /// </summary>
    public int DisplayValue = 127;
    /// <summary>
    /// Grid top as a percentage of screen height; the menu and arrow buttons sit 75 pixels above
    /// it.
    /// </summary>
    int StartPosYper = 40;

    int LvColCount = 7;
    int LvRowCount = 7;

    // The stages of the program; the grid shows one page of LvColCount * LvRowCount of them.
    int StageCount = 107;
    /// <summary>
    /// Zero-based page of 49 stages, so 107 stages give pages 0 to 2, the last holding 9.
    /// </summary>
    int LvPage;

    public GameObject Hero;

    public scBubbleButton BubbleRect;

    bool isLoading;

    /// <summary>
    /// Settings of the selected stage, filled by SetGamePlayPrefs; GoldTime and SilverTime are the
    /// times the open cell shows.
    /// </summary>
    float GameSpeed;
    int GoldTime;
    int SilverTime;

    /// <summary>
    /// Set by Start to the last played stage when its file loads, so that stage plays on its first
    /// tap while any other stage is only selected.
    /// </summary>
    int NowGameStageIndex; //이미 Select 한 상태에서 다시 눌러서 Play상태로 만들기위해.

    /// <summary>
    /// Reads three lines from the text resource MapData/Stage plus index: the game speed, parsed
    /// with the invariant culture so a dot decimal works in any locale, then the gold and silver
    /// times as integers. It stores them with the stage number in PlayerPrefs and sets Endless to
    /// 0. Without such a resource nothing changes; too few lines or non-numeric text make the
    /// parses throw.
    /// </summary>
    void SetGamePlayPrefs(int index)
    {
        Debug.Log("SetGamePlayPrefs : " + index);
        TextAsset file = (TextAsset)Resources.Load("MapData/Stage" + index, typeof(TextAsset));
        if (file == null)
        {
            Debug.Log("Not File");
            return;
        }
        StringReader sr = new StringReader(file.text);
	
        GameSpeed = float.Parse(sr.ReadLine(), CultureInfo.InvariantCulture);
        GoldTime = int.Parse(sr.ReadLine());
        SilverTime = int.Parse(sr.ReadLine());

        PlayerPrefs.SetFloat("GameSpeed", GameSpeed);
        PlayerPrefs.SetInt("GoldTime", GoldTime);
        PlayerPrefs.SetInt("SilverTime", SilverTime);
        PlayerPrefs.SetInt("PlayStage", index);
        PlayerPrefs.SetInt("Endless", 0);

        // Set last, so only a stage whose file loaded becomes the one a second tap plays.
        NowGameStageIndex = index;
    }


    /// <summary>
    /// Fixed values for endless play: speed 8, 50 for both times and stage number 9999.
    /// </summary>
    void SetGamePlay_EndlessPrefs()
    {
        Debug.Log("SetGamePlay_EndlessPrefs");
        GameSpeed = 8.0f;
        GoldTime = 50;
        SilverTime = 50;
        PlayerPrefs.SetFloat("GameSpeed", 8.0f);
        PlayerPrefs.SetInt("GoldTime", GoldTime);
        PlayerPrefs.SetInt("SilverTime", GoldTime);
        PlayerPrefs.SetInt("PlayStage", 9999);
    }
    // Use this for initialization
    void Start()
    {
        // One saved state per stage. The keys "State1" to "State107" are 1-based and
        // saved as 1 locked, 0 open, 2 gold and 3 silver clear; + 3 mod 4 turns them into the
        // grid's 0 locked, 1 gold, 2 silver and 3 open.
        ButtonList = new int[StageCount];

        for (int i = 0; i < StageCount; i++)
        {
            // A missing key reads as 0, which maps to 3, so stages with no saved state show as
            // open.
            ButtonList[i] = (PlayerPrefs.GetInt("State" + (i + 1)) + 3) % 4;
        }

        // A missing PlayStage reads as 0, and the Stage0 resource is looked up.
        SetGamePlayPrefs(PlayerPrefs.GetInt("PlayStage"));
        // Opens on that stage's page (endless mode's 9999 on the last one).
        LvPage = System.Math.Min((PlayerPrefs.GetInt("PlayStage") - 1) / (LvColCount * LvRowCount), (StageCount - 1) / (LvColCount * LvRowCount));
    }

    // Update is called once per frame
    void Update()
    {
        // Replays "success" whenever the hero's animation stops, so it loops.
        if (!Hero.animation.isPlaying)
        {
            Hero.animation.Play("success");
        }
    }

    void OnGUI()
    {
        // One style serves the title and every digit image by swapping its background.
        GUIStyle sty = new GUIStyle();
        sty.normal.background = TitleImage;

        GUI.Label(new Rect(0, 0, Screen.width * 0.98f, Screen.height * 0.15f), string.Empty, sty);

        // On a 640 by 960 screen this gives StartPosy 384, Wsub 91 and Hsub (960 - 384) / 7 = 82,
        // all in whole pixels.
        int StartPosy = Screen.height * StartPosYper / 100;

        int Wsub = Screen.width / LvColCount;
        int Hsub = (Screen.height - StartPosy) / (LvRowCount);

        GUI.skin = ButtonSkin;
        // StartPosy + Hsub - Hsub - 75 is StartPosy - 75, the same row as the arrows.
        if (GUI.Button(new Rect(10, StartPosy + Hsub - Hsub - 75, 160, 65), string.Empty, "mainMenuTitle"))
        {
            Application.LoadLevel("Main");
        }
        // The arrows page through the stages, each shown only where such a page exists.
        if (LvPage > 0 && GUI.Button(new Rect(Screen.width - 250, StartPosy - 75, 110, 65), string.Empty, "ArrowLeft"))
        {
            LvPage--;
        }
        if ((LvPage + 1) * LvColCount * LvRowCount < StageCount && GUI.Button(new Rect(Screen.width - 130, StartPosy - 75, 110, 65), string.Empty, "ArrowRight"))
        {
            LvPage++;
        }

        GUI.skin = guiSkin;
        for (int y = 0; y < LvRowCount; y++)
        {
            for (int x = 0; x < LvColCount; x++)
            {
                // Leaves a two-pixel gap on each side of every cell.
                Rect ButtonRect = new Rect(Wsub * x+2, Hsub * y + 2 + StartPosy, Wsub-4, Hsub-4);

                // Stage numbers are 1-based and count row by row: x 2, y 1 gives 10 on the first
                // page, 59 on the second. Cells past the last stage draw nothing.
                int LvNumber = x + 1 + (y * LvColCount) + LvPage * LvColCount * LvRowCount;
                if (LvNumber > StageCount) continue;

                // 0 is locked, 1 is gold, 2 is silver, 3 is the open stage, which shows its
                // gold and silver times and a Go button. Any other value draws nothing.
                switch (ButtonList[LvNumber-1])
                {
                    case 0:
                        GUI.Box(ButtonRect, string.Empty, "Lock");
                        break;
                    case 1:
                        if (GUI.Button(ButtonRect, string.Empty, "Gold"))
                        {
                            // A tap on a stage other than the selected one loads its settings; a
                            // tap on the selected one starts PlayGame. The Silver and Go!! buttons
                            // behave the same.
                            if (NowGameStageIndex != LvNumber)
                            {
                                SetGamePlayPrefs(LvNumber);
                            }
                            else
                            {
                                Application.LoadLevel("PlayGame");
                            }
                        }
                        break;
                    case 2:
                        if (GUI.Button(ButtonRect, string.Empty, "Silver"))
                        {
                            if (NowGameStageIndex != LvNumber)
                            {
                                SetGamePlayPrefs(LvNumber);
                            }
                            else
                            {
                               Application.LoadLevel("PlayGame");
                            }
                        }
                        break;
                    case 3:
                        // The times drawn here belong to the selected stage, not to this cell, and
                        // are drawn at the same fixed spot once for each open cell on the page.
                        GUI.Label(new Rect(20, Screen.height * 0.16f, Screen.width * 0.1f, Screen.height * 0.06f), string.Empty, "Gold");
                        // Keeps the last three digits and splits them into hundreds, tens and
                        // units: a GoldTime of 1234 shows 2, 3, 4 and 45 shows 0, 4, 5.
                        DisplayValue = GoldTime % 1000;
                        sty.normal.background = NumberImg[DisplayValue / 100];
                        GUI.Label(new Rect(30 + Screen.width * 0.11f, Screen.height * 0.165f, Screen.width * 0.05f, Screen.height * 0.06f), string.Empty, sty);
                        sty.normal.background = NumberImg[(DisplayValue % 100) / 10];
                        GUI.Label(new Rect(30 + Screen.width * 0.15f, Screen.height * 0.165f, Screen.width * 0.05f, Screen.height * 0.06f), string.Empty, sty);
                        sty.normal.background = NumberImg[DisplayValue % 10];
                        GUI.Label(new Rect(30 + Screen.width * 0.19f, Screen.height * 0.165f, Screen.width * 0.05f, Screen.height * 0.06f), string.Empty, sty);
                        GUI.Label(new Rect(20, Screen.height * 0.23f, Screen.width * 0.1f, Screen.height * 0.06f), string.Empty, "Silver");
                        DisplayValue = SilverTime % 1000;
                        sty.normal.background = NumberImg[DisplayValue / 100];
                        GUI.Label(new Rect(30 + Screen.width * 0.11f, Screen.height * 0.235f, Screen.width * 0.05f, Screen.height * 0.06f), string.Empty, sty);
                        sty.normal.background = NumberImg[(DisplayValue % 100) / 10];
                        GUI.Label(new Rect(30 + Screen.width * 0.15f, Screen.height * 0.235f, Screen.width * 0.05f, Screen.height * 0.06f), string.Empty, sty);
                        sty.normal.background = NumberImg[DisplayValue % 10];

                        GUI.Label(new Rect(30 + Screen.width * 0.19f, Screen.height * 0.235f, Screen.width * 0.05f, Screen.height * 0.06f), string.Empty, sty);
                        if (GUI.Button(ButtonRect, string.Empty, "Go!!"))
                        {
                            if (NowGameStageIndex != LvNumber)
                            {
                                SetGamePlayPrefs(LvNumber);
                            }
                            else
                            {
                               Application.LoadLevel("PlayGame");
                            }
                        }
                        break;
                }
            }
        }

        if (isLoading)
        {
            GUI.Label(new Rect(Screen.width / 2 - 200, Screen.height / 2 - 60, 400, 70), "..Loading..", "mainMenuTitle");
        }
    }
}
