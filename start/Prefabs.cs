// Stands in for the Unity prefab assets the game loads with Resources.Load(path, typeof(Transform)).
using UnityEngine;

// Objects are placed with Util.TileRotate, under which local x is world -x, local y world z and local z world up.
public static class Prefabs
{
	public static void Register()
	{
		// One tile cell, 4.5 x 4.5 wide and 2.35 deep, its top at the tile's position; StageManager sets two materials.
		foreach (string name in new string[] { "Tile0", "Tile1", "Tile2", "Tile3", "Tile4", "Tile5Slope", "Tile6TriLT", "Tile7TriRT", "Tile8TriRB", "Tile9TriLB" })
			EngineHost.RegisterPrefab("Prefab/Tile/Forest/" + name, () => Make(name, 2, new Vector3(0, 0, -1.175f), new Vector3(4.5f, 4.5f, 2.35f), false));
		EngineHost.RegisterPrefab("Prefab/Obj/Coin", () => Pickup(Make("Coin", 1, new Vector3(0, 0, 1.6f), new Vector3(3, 3, 3), true)));
		EngineHost.RegisterPrefab("Prefab/Obj/CoinR", () => Pickup(Make("CoinR", 1, new Vector3(0, 0, 1.6f), new Vector3(3, 3, 3), true)));
		EngineHost.RegisterPrefab("Prefab/Obj/goal", () => Pickup(Make("goal", 1, new Vector3(0, 0, 3), new Vector3(6, 2, 6), true)));
		EngineHost.RegisterPrefab("Prefab/Obj/EndTrigger", () => { GameObject o = Make("EndTrigger", 1, new Vector3(0, 0, 3), new Vector3(6, 2, 6), true); o.renderer.enabled = false; return o; });
		EngineHost.RegisterPrefab("Prefab/Obj/tbox", () => Pickup(Make("TBox", 1, new Vector3(0, 0, 1.6f), new Vector3(3, 3, 3), true)));
		EngineHost.RegisterPrefab("Prefab/Obj/Winds", () => Make("Winds", 1, new Vector3(0, 0, 3), new Vector3(4.5f, 4.5f, 6), true));
		// Obstacles: DbJumpController pushes the fox back from a side hit on a tag "EN" + three digits.
		// StageData moves MushRoom 2 back (down), so its box starts 2 higher.
		EngineHost.RegisterPrefab("Prefab/Obj/MushRoom", () => Enemy(Make("MushRoom", 1, new Vector3(0, 0, 3), new Vector3(2, 2, 2), false), "EN001"));
		EngineHost.RegisterPrefab("Prefab/Obj/Bat", () => { GameObject o = Enemy(Make("Bat", 1, new Vector3(0, 0, 2.5f), new Vector3(2, 1, 1.5f), false), "EN002"); o.AddComponent<scPingPong>(); return o; });
		EngineHost.RegisterPrefab("Prefab/Obj/Coulmn", () => Enemy(Make("Coulmn", 1, new Vector3(0, 0, 3), new Vector3(1.5f, 1.5f, 6), false), "EN003"));
		EngineHost.RegisterPrefab("Prefab/Obj/hammer", () => Enemy(Make("hammer", 1, new Vector3(0, 0, 2), new Vector3(1, 1, 4), false), "EN004"));
		EngineHost.RegisterPrefab("Prefab/Obj/dummy", () => new GameObject("dummy"));
		// The sea/desert/lava plane 12 below the track (csFloorCtrl); no collider, so a fall still ends the run.
		EngineHost.RegisterPrefab("Prefab/floor_pan", () => { GameObject o = new GameObject("floor_pan"); o.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Unlit/Texture")); return o; });
		// mbMakeNonDestory instantiates it once; scStartMenu only finds it by name.
		EngineHost.RegisterPrefab("Prefab/NonDestory", () => new GameObject("NonDestory"));
	}

	static GameObject Make(string name, int materials, Vector3 center, Vector3 size, bool isTrigger)
	{
		GameObject o = new GameObject(name);
		BoxCollider box = o.AddComponent<BoxCollider>();
		box.center = center;
		box.size = size;
		box.isTrigger = isTrigger;
		Material[] mats = new Material[materials];
		for (int i = 0; i < materials; i++)
			mats[i] = new Material(Shader.Find("Unlit/Texture"));
		o.AddComponent<MeshRenderer>().materials = mats;
		return o;
	}

	// scGetBox tells the fox by the clone's name: treasure box, goal, coin or red coin.
	static GameObject Pickup(GameObject o)
	{
		o.AddComponent<scGetBox>();
		return o;
	}

	static GameObject Enemy(GameObject o, string tag)
	{
		o.tag = tag;
		return o;
	}
}
