using UnityEngine;

public class mbMakeNonDestory : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		if( GameObject.Find("NonDestory(Clone)") != null)
		{
			return;	
		}
		Transform objBtn = (Transform)Resources.Load("Prefab/NonDestory",typeof(Transform));
        Instantiate(objBtn);
	}
}
