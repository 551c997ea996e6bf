// Stands in for the Unity scene files: builds each scene's objects, components and inspector values.
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		EngineHost.RegisterScene("Main", BuildMain);
		// The ItemReady scene is only a camera carrying scItemReady and its LevelUP sound.
		EngineHost.RegisterScene("ItemReady", () => MainCamera().AddComponent<scItemReady>().sndLevelUP = Sound("LevelUP"));
		EngineHost.RegisterScene("NewRank", () => { GameObject cam = MainCamera(); cam.AddComponent<scNewRank>(); cam.AddComponent<zFPS>(); });
		EngineHost.RegisterScene("Scenario", () => MainCamera().AddComponent<scScenario>());
		// scSelectLevel serves both names the code loads; SelectLv has no class of its own.
		EngineHost.RegisterScene("SelectLevel", BuildSelectLevel);
		EngineHost.RegisterScene("SelectLv", BuildSelectLevel);
		EngineHost.RegisterScene("Store", BuildStore);
		EngineHost.RegisterScene("PlayGame", BuildPlayGame);
	}

	// The menus play their sounds through the camera's AudioSource, which their sound switch mutes.
	static GameObject MainCamera()
	{
		GameObject cam = new GameObject("Main Camera");
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		cam.AddComponent<AudioListener>();
		return cam;
	}

	static void BuildMain()
	{
		GameObject cam = MainCamera();
		cam.AddComponent<zFPS>();
		cam.AddComponent<mbMakeNonDestory>();
		cam.AddComponent<scAdWeb>();
		// The start menu's three sounds are separate clips named after their fields.
		scStartMenu menu = cam.AddComponent<scStartMenu>();
		menu.ButtonClickWave = Sound("ButtonClick");
		menu.RouletteSound = Sound("Roulette");
		menu.RouletteGetSound = Sound("RouletteGet");
	}

	static void BuildSelectLevel()
	{
		MainCamera();
		GameObject hero = new GameObject("Hero");
		// The hero on the level screen holds only the "success" clip.
		AddClips(hero.AddComponent<Animation>(), Clip("success"));
		scSelectLevel sel = new GameObject("SelectLevel").AddComponent<scSelectLevel>();
		sel.guiSkin = Skin("Lock", "Gold", "Silver", "Go!!", "mainMenuTitle");
		sel.ButtonSkin = Skin("mainMenuTitle", "ArrowLeft", "ArrowRight");
		// Fills digit images num0 to num9 by index into NumberImg as scSelectLevel creates it, so
		// that array must already hold at least ten slots.
		for (int i = 0; i < 10; i++)
			sel.NumberImg[i] = Blank("num" + i);
		sel.TitleImage = Blank("title");
		sel.Hero = hero;
	}

	// SamsungIAB finds the store by the name "Main"; scStore finds the billing object as "AndroidIAB".
	static void BuildStore()
	{
		MainCamera();
		new GameObject("Main").AddComponent<scStore>();
		new GameObject("AndroidIAB").AddComponent<SamsungIAB>();
	}

	static void BuildPlayGame()
	{
		// The fox starts 2 units above the origin. CameraChild below offsets each camera from this
		// position.
		GameObject fox = new GameObject("fox");
		fox.transform.position = new Vector3(0, 2, 0);
		fox.AddComponent<CharacterController>();
		fox.AddComponent<AudioSource>();
		fox.AddComponent<AudioListener>();
		// The clip order follows the names array, and the foxAni fields below pick clips by these
		// indices, so the two lists must change together.
		AnimationClip[] clips = new AnimationClip[10];
		string[] names = { "idle", "walk", "run", "jump0_up", "jump0_dn", "jump1_up", "jump1_dn", "collision", "success", "fail" };
		for (int i = 0; i < clips.Length; i++)
			clips[i] = Clip(names[i]);
		AddClips(fox.AddComponent<Animation>(), clips);
		// foxAni before DbJumpController: the controller's Awake hands it the run clip.
		foxAni ani = fox.AddComponent<foxAni>();
		ani.idleAnimation = clips[0]; ani.walkAnimation = clips[1]; ani.runAnimation = clips[2];
		ani.jumpPoseAnimation = clips[3]; ani.jumpPoseEndAnimation = clips[4];
		ani.jumpPose2Animation = clips[5]; ani.jumpPose2EndAnimation = clips[6];
		ani.collisonAnimation = clips[7]; ani.successAnimation = clips[8]; ani.failAnimation = clips[9];
		ani.Wave_Jump = Sound("Jump");
		// The controller gets the same jump clip object as foxAni, not a second one.
		fox.AddComponent<DbJumpController>().Wave_Jump = ani.Wave_Jump;
		fox.AddComponent<CameraMove>();
		scRunFox run = fox.AddComponent<scRunFox>();
		// After scRunFox: its Update maps a new press to UICtrl.LastMousePos, which jumpkey then reads.
		fox.AddComponent<jumpkey>();
		run.MainChar = fox;
		run.SuccessSound = Sound("Success");
		run.FailSound = Sound("Fail");
		run.GetCoinSound = Sound("GetCoin");
		run.GetBoxSound = Sound("GetBox");
		run.TickSound = Sound("Tick");
		run.FailImage = Blank("fail");

		// Camera1 follows behind; Camera2 (fail) and Camera3 (success) look back at the fox from ahead.
		GameObject cam1 = CameraChild(fox, "Camera1", new Vector3(0, 5, -8));
		CameraChild(fox, "Camera2", new Vector3(0, 3, 6));
		CameraChild(fox, "Camera3", new Vector3(2, 3, 6));

		StageManager stage = new GameObject("StageManager").AddComponent<StageManager>();
		stage.player = fox;
		// Six tile textures, tile0 to tile5, indexed by StageManager.
		stage.TileRes = new Texture[6];
		for (int i = 0; i < 6; i++)
			stage.TileRes[i] = Blank("tile" + i);

		new GameObject("FloorCtrl").AddComponent<csFloorCtrl>();
		// The sea plane sits 12 below the origin and 120 ahead, and follows the fox's transform.
		Scenery("Sea", new Vector3(0, -12, 120)).AddComponent<scFollowObject>().MainObj = fox.transform;
		GameObject sky = Scenery("Sky", new Vector3(0, 5, 400));
		// The sky is given its world position first, then parented, so from here on it moves with
		// Camera1.
		sky.transform.parent = cam1.transform;
		sky.AddComponent<scSky>();
		for (int i = 1; i <= 3; i++)
			Scenery("Cloud" + i, Vector3.zero).AddComponent<scMoveCloud>().Cloud = new Texture[] { Blank("cloud1"), Blank("cloud2"), Blank("cloud3"), Blank("cloud4") };
		for (int i = 1; i <= 4; i++)
			Scenery("Ground" + i, Vector3.zero).AddComponent<scMoveGround>();
		Scenery("Plan1", Vector3.zero).AddComponent<scMovePlan>().Cloud = new Texture[] { Blank("plan1"), Blank("plan2"), Blank("plan3") };
		GameObject hills = new GameObject("Hills");
		// Only the hill carries a renderer. The empty Hills parent holds the texture switcher with
		// sea, desert and lava variants.
		Scenery("Hill", new Vector3(0, -10, 300)).transform.parent = hills.transform;
		hills.AddComponent<scChangeTexture>().TileRes = new Texture[] { Blank("hill_sea"), Blank("hill_desert"), Blank("hill_lava") };
	}

	static GameObject CameraChild(GameObject parent, string name, Vector3 offset)
	{
		GameObject o = new GameObject(name);
		o.transform.parent = parent.transform;
		// The world position is set after parenting, as the parent's position plus the offset: fox
		// (0,2,0) with offset (0,5,-8) gives (0,7,-8).
		o.transform.position = parent.transform.position + offset;
		o.AddComponent<Camera>();
		o.AddComponent<seCameraBackColor>();
		return o;
	}

	static GameObject Scenery(string name, Vector3 position)
	{
		GameObject o = new GameObject(name);
		o.transform.position = position;
		// Every scenery object gets a fresh material of its own, so a texture change on one does
		// not touch the others.
		o.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Unlit/Texture"));
		return o;
	}

	static AudioClip Sound(string name) { return new AudioClip { name = name }; }

	static AnimationClip Clip(string name) { return new AnimationClip { name = name }; }

	static void AddClips(Animation anim, params AnimationClip[] clips)
	{
		// Each clip is registered under its own name, so lookups by clip name find it.
		foreach (AnimationClip c in clips)
			anim.AddClip(c, c.name);
	}

	/// <summary>
	/// A 4x4 placeholder texture, told apart only by its name.
	/// </summary>
	static Texture2D Blank(string name) { return new Texture2D(4, 4) { name = name }; }

	// Each style draws its own picture (named as the style), as the skins of the scene do.
	static GUISkin Skin(params string[] styles)
	{
		GUISkin skin = new GUISkin();
		// The custom styles keep the argument order, so index i in the skin is the i-th name
		// passed.
		skin.customStyles = new GUIStyle[styles.Length];
		for (int i = 0; i < styles.Length; i++)
			skin.customStyles[i] = new GUIStyle { name = styles[i], normal = { background = Blank(styles[i]) } };
		return skin;
	}
}
