#if UNITY_ANDROID || UNITY_IOS
using UnityEngine;


public class VungleEventListener : MonoBehaviour
{
}
#endif
