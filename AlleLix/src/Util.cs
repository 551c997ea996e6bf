/*
 * Shared tile-grid definitions. The enums index the prefab arrays and __MAX__ gives their length.
 * TileInterval sets one grid step per axis, which is used to convert world positions to integer
 * tile coordinates and back.
 */
using UnityEngine;

public class Util
{
	public enum TileType
	{
		NORMAL0, NORMAL1, NORMAL2, NORMAL3, NORMAL4,
		SLOP0, TRIANGLE0, TRIANGLE1, TRIANGLE2, TRIANGLE3,
		__MAX__
	};
	public enum ObjType
	{
		/// <summary>
		/// CreateTile reads object ids as this order plus one, so reordering changes which prefab a
		/// stage places.
		/// </summary>
		MUSHROOM, BAT, DUMMY, HAMMER, COLUMN, WIND, COIN, ENDTRIGGER, GOAL, COINR, TBOX,
		__MAX__
	};
	
	public static Vector3 TileInterval = new Vector3(4.5f, 2.35f, 4.5f);
	public static Quaternion TileRotate = Quaternion.Euler(270.0f, 180.0f, 0.0f);
	public static Vector3 TileScale = new Vector3(0.0f, 0.0f, 0f);
	
	public struct Point3
	{
		public int x;
		public int y;
		public int z;
		
		public Point3(int X, int Y, int Z) { x = X; y = Y; z = Z; }
		public Point3(float X, float Y, float Z) { x = FloatToInt(X); y = FloatToInt(Y); z = FloatToInt(Z); }
		public Point3(Vector3 pos) { x = FloatToInt(pos.x); y = FloatToInt(pos.y); z = FloatToInt(pos.z); }
	}

	/// <summary>
	/// Rounds half away from zero. For example, 2.5 gives 3, -2.5 gives -3 and -2.4 gives -2.
	/// </summary>
	public static int FloatToInt(float x)
	{
		if (x >= 0)
			return (int)(x + 0.5f);
		
		return (int)(x - 0.5f);
	}
	public static Point3 ToTilePos(Vector3 pos)
	{
		return new Point3(pos.x / TileInterval.x, pos.y / TileInterval.y, pos.z / TileInterval.z);
	}
	public static Vector3 ToWorldPos(Point3 pos)
	{
		return new Vector3(pos.x * TileInterval.x, pos.y * TileInterval.y, pos.z * TileInterval.z);
	}
	public static Quaternion ToWorldRot(Quaternion rot)
	{
		return rot * TileRotate;
	}
}
