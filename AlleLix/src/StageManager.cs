/*
 * Builds and streams the level around the player. Start picks a chapter from saved preferences,
 * loads the tile and object prefabs, textures the tiles for that chapter and loads the stage data.
 * Each frame, Update finds the player's tile line, animates moving platforms near it and, in
 * endless mode, appends random blocks. Only when that line changes does it destroy instances
 * behind and ahead and instantiate the lines in between.
 */
using UnityEngine;


public class StageManager : MonoBehaviour
{
	public const int limitFront = 15;
	public const int limitBack = -1;

	public GameObject player;
	public Transform[] prefabTile;
	public Transform[] prefabObj;

	public Texture[] TileRes;

	StageData data = new StageData();
	private bool EndlessMode;
	/// <summary>
	/// The first Update builds tiles unless the player happens to be on line -999.
	/// </summary>
	int lastPosZ = -999;
	/// <summary>
	/// Cleared when a treasure box replaces a coin, so one StageManager places at most one box.
	/// </summary>
	bool FirstTimeP = true;

	public void Start()
	{
		Shader shader = Shader.Find("Unlit/Texture");
		int Chapter = 0;
		
		if(PlayerPrefs.GetInt("Endless") == 1)
		{
			// Endless mode takes the chapter directly from EndlessStage, which defaults to 0 when
			// unset.
			Chapter = PlayerPrefs.GetInt("EndlessStage",0);
		}
		else
		{
			int stage = PlayerPrefs.GetInt("PlayStage");
			// Stages below 28 use chapter 0, stages 28 to 67 use chapter 1, and stages 68 and up use
			// chapter 2.
			if(stage >= 28)
			{
				if(stage < 68)
					Chapter = 1;
				else
					Chapter = 2;
			}
		}
		
		data.Init();
		
		// タイルをロード
		prefabTile = new Transform[(int)Util.TileType.__MAX__];
		// Each slot is indexed by TileType, so these assignments must follow the enum. A resource
		// that fails to load leaves a null, which the loop below logs and skips.
		prefabTile[(int)Util.TileType.NORMAL0]
			= (Transform)Resources.Load("Prefab/Tile/Forest/Tile0", typeof(Transform));
		prefabTile[(int)Util.TileType.NORMAL1]
			= (Transform)Resources.Load("Prefab/Tile/Forest/Tile1", typeof(Transform));
		prefabTile[(int)Util.TileType.NORMAL2]
			= (Transform)Resources.Load("Prefab/Tile/Forest/Tile2", typeof(Transform));
		prefabTile[(int)Util.TileType.NORMAL3]
			= (Transform)Resources.Load("Prefab/Tile/Forest/Tile3", typeof(Transform));
		prefabTile[(int)Util.TileType.NORMAL4]
			= (Transform)Resources.Load("Prefab/Tile/Forest/Tile4", typeof(Transform));
		prefabTile[(int)Util.TileType.SLOP0]
			= (Transform)Resources.Load("Prefab/Tile/Forest/Tile5Slope", typeof(Transform));
		prefabTile[(int)Util.TileType.TRIANGLE0]
			= (Transform)Resources.Load("Prefab/Tile/Forest/Tile8TriRB", typeof(Transform));
		prefabTile[(int)Util.TileType.TRIANGLE1]
			= (Transform)Resources.Load("Prefab/Tile/Forest/Tile9TriLB", typeof(Transform));
		prefabTile[(int)Util.TileType.TRIANGLE2]
			= (Transform)Resources.Load("Prefab/Tile/Forest/Tile6TriLT", typeof(Transform));
		prefabTile[(int)Util.TileType.TRIANGLE3]
			= (Transform)Resources.Load("Prefab/Tile/Forest/Tile7TriRT", typeof(Transform));
		
		for (int i = 0; i < (int)Util.TileType.__MAX__; ++i)
		{
			if (prefabTile[i] == null)
			{
				Debug.Log("Tile Error!!!!!!!!!!");
				continue;
			}

			// Each chapter uses two textures, at Chapter*2 and Chapter*2+1. Chapter 2 reads
			// TileRes[4] and TileRes[5], so TileRes needs six entries.
			prefabTile[i].renderer.materials[0].mainTexture = TileRes[Chapter*2];
			prefabTile[i].renderer.materials[1].mainTexture = TileRes[Chapter*2+1];
			prefabTile[i].renderer.materials[0].shader = shader;
			prefabTile[i].renderer.materials[1].shader = shader;
		}
		
		// オブジェクトをロード
		prefabObj = new Transform[(int)Util.ObjType.__MAX__];
		prefabObj[(int)Util.ObjType.ENDTRIGGER]
			= (Transform)Resources.Load("Prefab/Obj/EndTrigger", typeof(Transform));
		prefabObj[(int)Util.ObjType.COIN]
			= (Transform)Resources.Load("Prefab/Obj/Coin", typeof(Transform));
		prefabObj[(int)Util.ObjType.COINR]
			= (Transform)Resources.Load("Prefab/Obj/CoinR", typeof(Transform));
		prefabObj[(int)Util.ObjType.COLUMN]
			= (Transform)Resources.Load("Prefab/Obj/Coulmn", typeof(Transform));
		prefabObj[(int)Util.ObjType.DUMMY]
			= (Transform)Resources.Load("Prefab/Obj/dummy", typeof(Transform));
		prefabObj[(int)Util.ObjType.MUSHROOM]
			= (Transform)Resources.Load("Prefab/Obj/MushRoom", typeof(Transform));
		prefabObj[(int)Util.ObjType.BAT]
			= (Transform)Resources.Load("Prefab/Obj/Bat", typeof(Transform));
		prefabObj[(int)Util.ObjType.WIND]
			= (Transform)Resources.Load("Prefab/Obj/Winds", typeof(Transform));
		prefabObj[(int)Util.ObjType.HAMMER]
			= (Transform)Resources.Load("Prefab/Obj/hammer", typeof(Transform));
		prefabObj[(int)Util.ObjType.GOAL]
			= (Transform)Resources.Load("Prefab/Obj/goal", typeof(Transform));
		prefabObj[(int)Util.ObjType.TBOX]
			= (Transform)Resources.Load("Prefab/Obj/tbox", typeof(Transform));
		
		for(int i=0; i<(int)Util.ObjType.__MAX__; ++i)
		{
			if (prefabObj[i] == null)
			{
				Debug.Log("Obj Error!!!!!!!!!!");
			}
		}
		
		// ステージデータロード
		if(PlayerPrefs.GetInt("Endless") == 1)
		{
			EndlessMode = true;
			data.LoadStageEndless();
		}
		else
		{
			EndlessMode = false;
			int stage = PlayerPrefs.GetInt("PlayStage");
			data.LoadStage(stage);
		}
	}
	
	public void Update()
	{
		Util.Point3 pos = Util.ToTilePos(player.transform.position);
		
		// 移動タイル更新
		UpdateMoveTile(pos);
		
		if(EndlessMode)
		{
			// While fewer than 72 lines remain past the player, one block is appended per frame.
			// Its id runs from 10000 to 10020, since Random.Range with ints excludes the upper
			// bound, and LoadBlock's result becomes the new end.
			if(data.lastPos.z < pos.z + 72)
			{
				data.lastPos = data.LoadBlock(10000 + Random.Range(0, 21), data.lastPos);
			}
		}
		
		// Creation and removal run only when the player enters a new tile line.
		if (lastPosZ == pos.z)
		{
			return;
		}
		lastPosZ = pos.z;
		
		// タイルの生成と削除
		RemoveTile(pos.z, -7, -2);
		RemoveTile(pos.z, 16, 21);
		CreateTile(pos.z, limitBack, limitFront);
	}
	
	private void UpdateMoveTile(Util.Point3 pos)
	{
		for (int i = limitBack; i <= limitFront; ++i)
		{
			StageData.TileLine tile = data.GetTileLine(pos.z + i);
			if (tile == null)
			{
				continue;
			}
			// The phase is the fractional part of Time.time / tileSpeed turned into an angle,
			// giving one sine cycle every tileSpeed seconds. For example, tileSpeed 4 at time 5
			// gives 1.25, fraction 0.25, angle π/2 and sin 1.
			float et = Time.time;
			et /= data.tileSpeed;
			float t = et - ((int)et);
			t *= Mathf.PI * 2f;
			float sin = Mathf.Sin(t);
			
			// 左右動く足場
			foreach (StageData.MoveTransform move in tile.moveLR)
			{
				// Horizontal platforms swing up to one tile width (4.5) either side of move.pos.
				float posX = sin*Util.TileInterval.x;
				Vector3 currPos = move.tile.transform.position;
				move.tile.transform.position = new Vector3(move.pos+posX, currPos.y, currPos.z);
			}
			
			// 上下動く足場
			foreach (StageData.MoveTransform move in tile.moveTB)
			{
				float posZ = sin*Util.TileInterval.z;
				Vector3 currPos = move.tile.transform.position;
				move.tile.transform.position = new Vector3(currPos.x, move.pos+posZ, currPos.z);
			}
		}
	}
	
	/// <summary>
	/// Destroys the instances in lines posZ+posBegin through posZ+posEnd inclusive and empties
	/// their lists, so CreateTile can rebuild them later.
	/// </summary>
	private void RemoveTile(int posZ, int posBegin, int posEnd)
	{
		for (int z = posBegin; z <= posEnd; ++z)
		{
			StageData.TileLine tile = data.GetTileLine(posZ + z);
			if (tile == null)
			{
				continue;
			}
			
			foreach (Transform instance in tile.instances)
			{
				Destroy(instance.gameObject);
			}
			tile.instances.Clear();
		}
	}
	
	private void CreateTile(int posZ, int posBegin, int posEnd)
	{
		for (int z = posBegin; z <= posEnd; ++z)
		{
			StageData.TileLine tile = data.GetTileLine(posZ + z);
			if (tile == null)
				continue;
			if(tile.tiles.Count == 0)
				continue;
			
			// A line that still has instances is already built, so it is skipped rather than
			// duplicated.
			if(tile.instances.Count != 0)
				continue;
			foreach (StageData.Tile t in tile.tiles)
			{
				Transform tilePres = GetPrefabTile(t.type);
				Transform objPres = null;
				// Object ids in tile data are ObjType plus one. An id of 0 means no object and
				// reaches GetPrefabObj as -1, which returns null.
				if(t.obj-1 == (int)Util.ObjType.COIN)
				{
					// In endless mode a coin can become the single treasure box. Once the fox is
					// past z 1000, each coin has a 19 in 99 chance, since Random.Range(1,100)
					// yields 1 to 99.
					if(PlayerPrefs.GetInt("Endless") == 1)
					{
						if(FirstTimeP)
						{
							GameObject o = GameObject.Find("fox");  
							scRunFox Fox = o.GetComponent<scRunFox>();
							float foxZ = Fox.MainChar.transform.position.z;

							if(foxZ > 1000f)
							{
								if(Random.Range(1,100)<20)
								{
									objPres = GetPrefabObj((int)Util.ObjType.TBOX);
									FirstTimeP = false;
								}
							}
						}
						if(objPres == null)
							objPres = GetPrefabObj((int)Util.ObjType.COIN);
					}
					else
					{
						objPres = GetPrefabObj((int)Util.ObjType.COIN);
					}
				}
				else
				{
					objPres = GetPrefabObj(t.obj-1);
				}
				
				data.CreateTile(t.pos, tilePres, t.move, objPres);
			}
		}
	}
	
	private Transform GetPrefabTile(int type)
	{
		if (type < 0 || type >= (int)Util.TileType.__MAX__)
		{
			return null;
		}
		return prefabTile[type];
	}
	
	private Transform GetPrefabObj(int type)
	{
		if (type < 0 || type >= (int)Util.ObjType.__MAX__)
		{
			return null;
		}
		return prefabObj[type];
	}
}
