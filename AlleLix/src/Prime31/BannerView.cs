#if UNITY_ANDROID || UNITY_IOS


namespace Prime31
{
	public class BannerView
	{
	}
}

#endif
