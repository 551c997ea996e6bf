// Stand-in for the Vungle Android video-ad plugin: no video is ever available.
public class VungleAndroid
{
	public static void init(string appId)
	{
	}

	public static bool isVideoAvailable()
	{
		return false;
	}

	public static void displayAdvert()
	{
	}
}
