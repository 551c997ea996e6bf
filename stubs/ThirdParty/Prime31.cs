// Stand-in for Prime31's plugin base class MonoBehaviourGUI and its P31RestKit namespace.
using UnityEngine;

namespace Prime31
{
	public class MonoBehaviourGUI : MonoBehaviour
	{
	}
}

namespace P31RestKit
{
}
