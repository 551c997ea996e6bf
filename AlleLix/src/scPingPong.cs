using UnityEngine;
 
public class scPingPong : MonoBehaviour {

	private float pos;
	// Use this for initialization
	void Start () {
	
		pos = transform.position.y;
	}
	
	// Update is called once per frame
	void Update () {
		// Bobs between the starting height and 3 units above it.
		float pingPongY= Mathf.PingPong(Time.time, 3);
		transform.position = new Vector3(transform.position.x, pos + pingPongY, transform.position.z);
	}
}
