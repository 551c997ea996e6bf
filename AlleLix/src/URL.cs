/*
 * Holds the parts of a URL, read once from a java.net.URL AndroidJavaObject, as settable
 * properties that never call back into Java.
 */
using UnityEngine;

//********************************************************************* 
// URL information read from a java.net.URL AndroidJavaObject.
//********************************************************************* 
public class URL
{
	// Instance variables
	private string _Authority;
	private string _File;
	private string _Path;
	private string _Host;
	private string _Protocol;
	private string _Query;
	private string _Ref;
	private int _Port;
	private int _DefaultPort;

	//********************************************************************* 
	// Create a URL object from the AndroidJavaObject.
	// Parameters:
	//		mSource : URL AndroidJavaObject
	//********************************************************************* 
	public URL(AndroidJavaObject mSource)
	{
		// With a null source the strings become empty and both ports stay 0, the int default.
		if(mSource != null)
		{
			_Authority = mSource.Call<string>("getAuthority");
			_File = mSource.Call<string>("getFile");
			_Path = mSource.Call<string>("getPath");
			_Host = mSource.Call<string>("getHost");
			_Protocol = mSource.Call<string>("getProtocol");
			_Query = mSource.Call<string>("getQuery");
			_Ref = mSource.Call<string>("getRef");
			// java.net.URL.getPort returns -1 when the URL names no explicit port, while
			// getDefaultPort gives the protocol's default, for example 443 for https.
			_Port = mSource.Call<int>("getPort");
			_DefaultPort = mSource.Call<int>("getDefaultPort");
		}
		else
		{
			_Authority = "";
			_File = "";
			_Path = "";
			_Host = "";
			_Protocol = "";
			_Query = "";
			_Ref = "";
		}
	}

	/// <summary>
	/// Setters change only this object, never the Java URL it was read from.
	/// </summary>
	public string Authority
	{
		get { return _Authority; }
		set { _Authority = value; }
	}

	public string File
	{
		get { return _File; }
		set { _File = value; }
	}

	public string Path
	{
		get { return _Path; }
		set { _Path = value; }
	}

	public string Host
	{
		get { return _Host; }
		set { _Host = value; }
	}

	public string Protocol
	{
		get { return _Protocol; }
		set { _Protocol = value; }
	}

	public string Query
	{
		get { return _Query; }
		set { _Query = value; }
	}

	public string Ref
	{
		get { return _Ref; }
		set { _Ref = value; }
	}

	public int Port
	{
		get { return _Port; }
		set { _Port = value; }
	}

	public int DefaultPort
	{
		get { return _DefaultPort; }
		set { _DefaultPort = value; }
	}
}
