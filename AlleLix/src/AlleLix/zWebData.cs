using System.Collections;
using UnityEngine;

namespace AlleLix
{
	/// <summary>
	/// Handler of a finished request: ReturnIndex is the caller's tag, ReturnValue the body text,
	/// the Texture2D, or on failure the error text (null for a texture).
	/// </summary>
	public delegate void OnWebData(bool Sucess, int ReturnIndex, object ReturnValue);

	/// <summary>
	/// Runs WWW requests as coroutines of the caller (StartCoroutine) and hands each result to
	/// its handler. RunCnt counts the requests in flight.
	/// </summary>
	public class zWebData
	{
		public int RunCnt;
		OnWebData onText;
		OnWebData onTexture;

		// No caller passes a third handler.
		public zWebData(OnWebData onText, OnWebData onTexture = null, OnWebData third = null)
		{
			this.onText = onText;
			this.onTexture = onTexture;
		}

		/// <summary>
		/// Without a form the request is a GET, with one a POST.
		/// </summary>
		public IEnumerator iLoadWebText(int idx, string url, WWWForm form = null)
		{
			RunCnt++;
			WWW www = form == null ? new WWW(url) : new WWW(url, form);
			yield return www;
			RunCnt--;

			bool ok = www.error == null;
			string text = ok ? System.Text.Encoding.UTF8.GetString(www.bytes) : www.error;
			www.Dispose();
			if (onText != null) onText(ok, idx, text);
		}

		public IEnumerator iLoadWebTexture(int idx, string url)
		{
			RunCnt++;
			WWW www = new WWW(url);
			yield return www;
			RunCnt--;

			Texture2D tex = null;
			if (www.error == null)
			{
				tex = new Texture2D(2, 2, TextureFormat.ARGB32, false);
				if (!tex.LoadImage(www.bytes)) tex = null;
			}
			www.Dispose();
			if (onTexture != null) onTexture(tex != null, idx, tex);
		}
	}
}
