using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Base64 of UTF-8 text (pref keys and nicknames), saved times, the app's storage folder and PNG
/// files in it.
/// </summary>
public static class zUtil
{
	public static string Base64Encode(string str)
	{
		return System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(str));
	}

	/// <summary>
	/// A blank value (a missing pref read as "" or " ") decodes to "".
	/// </summary>
	public static string Base64Decode(string str)
	{
		if (str.Trim().Length == 0) return "";
		return System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(str));
	}

	/// <summary>
	/// Reads a time saved with ToString("o"), which reads the same in every culture. One saved
	/// earlier in the device culture's format still reads while that culture is set; one that reads
	/// in neither gives now.
	/// </summary>
	public static System.DateTime ParseTime(string str)
	{
		System.DateTime t;
		if (System.DateTime.TryParseExact(str, "o", CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out t) || System.DateTime.TryParse(str, out t)) return t;
		return System.DateTime.Now;
	}

	/// <summary>
	/// Ends in a separator, so a file name can be appended directly. The folder is created if
	/// missing.
	/// </summary>
	public static string GetStoragePath()
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		return Application.persistentDataPath + "/";
	}

	public static Texture2D LoadTextureFile(string path)
	{
		Texture2D tex = new Texture2D(2, 2, TextureFormat.ARGB32, false);
		if (!tex.LoadImage(File.ReadAllBytes(path))) return null;
		return tex;
	}

	public static void SaveTextureFile(string path, Texture2D tex)
	{
		File.WriteAllBytes(path, tex.EncodeToPNG());
	}
}
