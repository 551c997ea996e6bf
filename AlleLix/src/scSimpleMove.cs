using UnityEngine;

public class scSimpleMove : MonoBehaviour {
	public float Speed = 10.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Speed is in units per second along the object's forward axis.
		base.gameObject.transform.Translate(Vector3.forward * Time.deltaTime * Speed);
	}
}
