/*
 * Builds a stage's tile layout from text resources. A stage file holds a run speed, two time
 * limits, then one block index per line, and each block file is parsed into tiles that are shifted
 * to continue from the previous block's last tile. Tiles are grouped into per-z TileLine buckets.
 * CreateTile later spawns scene objects into the bucket for their z, and ClearStage destroys those
 * objects before the next load.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
using System.Globalization;

public class StageData  {
	public TextAsset[] stageFile;
	public TextAsset[] blockFile;

	public struct Tile
	{
		public Util.Point3 pos;
		public int type;
		public int obj;
		public int move;
	}

	public struct MoveTransform
	{
		public float pos;
		public Transform tile;
	}

	public class TileLine
	{
		public List<Tile> tiles = new List<Tile>();
		public List<Transform> instances = new List<Transform>();
		public List<MoveTransform> moveLR = new List<MoveTransform>();
		public List<MoveTransform> moveTB = new List<MoveTransform>();
	}

	/// <summary>
	/// AddInstance and AddMove log and skip when their z key is absent, so a bucket must first be
	/// created by AddTileInfo during LoadBlock.
	/// </summary>
	public Dictionary<int, TileLine> tileList = new Dictionary<int, TileLine>();

	public float tileSpeed = 3;
	public float runSpeed = 0.1f;
	public int limitTimeGlod = 20000;
	public int limitTimeSilver = 30000;

	public Util.Point3 lastPos = new Util.Point3(0, 0, 0);

	public void Init()
	{
	}

	public void ClearStage()
	{
		// Keys are kept and only the lists are emptied, so GetTileLine returns an empty line, not
		// null, for a z used by an earlier stage.
		foreach (KeyValuePair<int, TileLine> it in tileList)
		{
			TileLine line = it.Value;
			foreach(Transform t in line.instances)
			{
				MonoBehaviour.Destroy(t.gameObject);
			}
			line.tiles.Clear();
			line.instances.Clear();
			line.moveLR.Clear();
			line.moveTB.Clear();
		}
	}

	public void LoadStageEndless()
	{
		ClearStage();

		TextAsset ta = Resources.Load("MapData/endless", typeof(TextAsset)) as TextAsset;
		StringReader reader = new StringReader(ta.text);
		
		// 첫 블록은 기본 블록으로 가정.
		lastPos = new Util.Point3(0, 0, 0);

		// The header is three lines before the block indices. The float is parsed with the
		// invariant culture so "0.1" reads the same in any locale, while the two ints use the
		// current culture.
		runSpeed = float.Parse(reader.ReadLine(), CultureInfo.InvariantCulture);
		limitTimeGlod = int.Parse(reader.ReadLine());
		limitTimeSilver = int.Parse(reader.ReadLine());

		string line;
		while((line = reader.ReadLine()) != null)
		{
			int blockIdx = int.Parse(line);
			// Each block starts from the position returned by the previous one, chaining blocks
			// along z.
			lastPos = LoadBlock(blockIdx, lastPos);
		}

		reader.Close();
	}

	public void LoadStage(int stageIndex)
	{
		ClearStage();

		TextAsset ta = Resources.Load("MapData/Stage" + stageIndex.ToString(), typeof(TextAsset)) as TextAsset;
		StringReader reader = new StringReader(ta.text);
		
		// 첫 블록은 기본 블록으로 가정.
		lastPos = new Util.Point3(0, 0, 0);

		runSpeed = float.Parse(reader.ReadLine(), CultureInfo.InvariantCulture);
		limitTimeGlod = int.Parse(reader.ReadLine());
		limitTimeSilver = int.Parse(reader.ReadLine());

		string line;
		while((line = reader.ReadLine()) != null)
		{
			int blockIdx = int.Parse(line);
			lastPos = LoadBlock(blockIdx, lastPos);
		}

		reader.Close();
	}

	public TileLine GetTileLine(int posZ)
	{
		if (false == tileList.ContainsKey(posZ))
		{
			return null;
		}
		return tileList[posZ];
	}

	public void AddInstance(int posZ, Transform obj)
	{
		if (false == tileList.ContainsKey(posZ))
		{
			Debug.Log("add instance error");
			return;
		}

		tileList[posZ].instances.Add(obj);
	}

	public void AddMove(int posZ, Transform tile, bool isLR)
	{
		if (false == tileList.ContainsKey(posZ))
		{
			Debug.Log("add move error");
			return;
		}

		if (true == isLR)
		{
			MoveTransform t = new MoveTransform();
			// Left-right movers record their starting x, and top-bottom movers their starting y.
			t.pos = tile.transform.position.x;
			t.tile = tile;
			tileList[posZ].moveLR.Add(t);
		}
		else
		{
			MoveTransform t = new MoveTransform();
			t.pos = tile.transform.position.y;
			t.tile = tile;
			tileList[posZ].moveTB.Add(t);
		}
	}

	public void CreateTile(Util.Point3 pos, Transform prefabTile, int moveTile, Transform prefabObj)
	{
		Vector3 vec = Util.ToWorldPos(pos);
		Quaternion quat = Util.ToWorldRot(Quaternion.identity);

		if (null != prefabTile)
		{
			Transform tile = (Transform) MonoBehaviour.Instantiate(prefabTile, vec, quat);
			if (null != tile)
			{
				// The scale is added to the prefab's scale, not multiplied by it.
				tile.localScale += Util.TileScale;
				AddInstance(pos.z, tile);

				// A moveTile of 1 means left-right and 2 means top-bottom. Any other value adds no
				// move entry.
				if (1 == moveTile || 2 == moveTile)
				{
					bool isLR = (1 == moveTile);
					AddMove(pos.z, tile, isLR);
				}
			}
			else
			{
				Debug.Log("create tile error");
			}
		}
		else
		{
			Debug.Log("create tile error");
		}

		// 타일 설치 기능과 객체 설치 기능 분리.
		if (null != prefabObj)
		{
			Transform t = (Transform)MonoBehaviour.Instantiate(prefabObj, vec, quat);
			if (null != t)
			{
				AddInstance(pos.z, t);

				// Instantiate appends "(Clone)" to the prefab name, so the match is on that name.
				// The mushroom is shifted 2 units along its local back axis.
				if ("MushRoom(Clone)" == t.name)
				{
					t.transform.Translate(Vector3.back * 2);
				}
				else if ("Bat(Clone)" == t.name)
				{
				}
			}
			else
			{
				Debug.Log("create object error");
			}
		}
	}

	public Util.Point3 LoadBlock(int blockIndex, Util.Point3 lastPos)
	{
		TextAsset ta = Resources.Load("MapData/Blocks/Block" + blockIndex.ToString(), typeof(TextAsset)) as TextAsset;
		StringReader reader = new StringReader(ta.text);

		bool first = true;
		Util.Point3 dis = new Util.Point3(0, 0, 0);

		string blockLine;
		while((blockLine = reader.ReadLine()) != null)
		{
			// Each line holds six comma-separated ints: x, y, z, type, obj, move.
			string[] fields = blockLine.Split(',');

			Tile tile = new Tile();
			tile.pos.x = int.Parse(fields[0]);
			tile.pos.y = int.Parse(fields[1]);
			tile.pos.z = int.Parse(fields[2]);
			tile.type = int.Parse(fields[3]);
			tile.obj = int.Parse(fields[4]);
			tile.move = int.Parse(fields[5]);

			if(true == first)
			{
				first = false;
				// The first tile sets the offset for the whole block. With a first tile of
				// (3,0,10) and lastPos (5,1,20), dis is (-2,-1,-10), which moves that tile to
				// (5,1,21). Later tiles shift by the same dis, so the block keeps its shape.
				dis.x = tile.pos.x - lastPos.x;
				dis.y = tile.pos.y - lastPos.y;
				dis.z = tile.pos.z - lastPos.z;
			}

			tile.pos.x -= dis.x;
			tile.pos.y -= dis.y;
			tile.pos.z -= (dis.z-1);
			// The value returned is the block's last line, not necessarily its largest z.
			lastPos = tile.pos;

			AddTileInfo(tile);
		}

		reader.Close();

		return lastPos;
	}

	private void AddTileInfo(Tile item) {
		int zpos = item.pos.z;
		if (false == tileList.ContainsKey(zpos))
		{
			tileList[zpos] = new TileLine();
		}

		tileList[zpos].tiles.Add(item);
	}
}
