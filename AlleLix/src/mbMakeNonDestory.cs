/*
 * Keeps a single NonDestory instance: Awake does nothing when an object named "NonDestory(Clone)"
 * already exists, otherwise it loads the Prefab/NonDestory resource and instantiates it.
 */
using UnityEngine;

public class mbMakeNonDestory : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		if( GameObject.Find("NonDestory(Clone)") != null)
		{
			return;	
		}
		Transform prefab = (Transform)Resources.Load("Prefab/NonDestory",typeof(Transform));
        Instantiate(prefab);
	}
}
