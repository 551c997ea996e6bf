/*
 * Drifts an object toward Camera1 and recycles it ahead, like the cloud mover but placed 5 to 20
 * units above the camera and up to 55 to either side. While it is ahead on z it moves at 10.5
 * units per second. Once passed, it respawns 300 to 490 units ahead.
 */
using UnityEngine;

public class scMovePlan : MonoBehaviour {

	private GameObject MainCamera; 
	public Texture[] Cloud = new Texture[3];
	// Use this for initialization
	void Start () {

		

		MainCamera = GameObject.Find("Camera1");
		// The first placement spans 10 to 490 units ahead, so objects are spread along the whole
		// visible depth.
		transform.position = new Vector3(Random.Range(MainCamera.transform.position.x-55,MainCamera.transform.position.x+55),Random.Range(MainCamera.transform.position.y + 5,MainCamera.transform.position.y+ 20),Random.Range(MainCamera.transform.position.z+10,MainCamera.transform.position.z + 490));
		

	}
	
	// Update is called once per frame
	void Update () {

		if(MainCamera.transform.position.z < base.gameObject.transform.position.z)
		{
			base.gameObject.transform.Translate(base.gameObject.transform.forward * -1 * Time.deltaTime * 10.5f);
		} else
		{
			// The texture changes only on respawn and is picked from index 0 or 1 of Cloud. Until
			// the first respawn the material keeps its own texture.
			base.renderer.material.mainTexture = Cloud[Random.Range(0,2)];
			transform.position = new Vector3(Random.Range(MainCamera.transform.position.x-55,MainCamera.transform.position.x+55),Random.Range(MainCamera.transform.position.y + 5,MainCamera.transform.position.y+ 20),Random.Range(MainCamera.transform.position.z+300,MainCamera.transform.position.z + 490));
		
		}
	}

}
