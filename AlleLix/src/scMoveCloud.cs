/*
 * Moves a cloud toward the object named Camera1 and places it ahead again once the camera passes
 * it. Start finds the camera and picks a texture pair by chapter, using the same preference rule
 * as the building backdrop. It then sets a random texture and position. Each Update either drifts
 * the cloud or respawns it with a new texture. The clouds share no state, so each instance cycles
 * on its own.
 */
using UnityEngine;

public class scMoveCloud : MonoBehaviour {

	private GameObject MainCamera;
	private MeshRenderer MainCameraRender; 
	int texPair = 0;
	public Texture[] Cloud = new Texture[3];
	// Use this for initialization
	void Start () {

	

		MainCamera = GameObject.Find("Camera1");
		MainCameraRender = MainCamera.GetComponent<MeshRenderer>();


	
		int Chapter = 0;
		
		if(PlayerPrefs.GetInt("Endless") == 1)
		{
			Chapter = PlayerPrefs.GetInt("EndlessStage",0); 
		}
		else
		{
			int stepCnt = PlayerPrefs.GetInt("PlayStage");
			if(stepCnt < 28)Chapter = 0;
			else if(stepCnt < 68)Chapter = 1;
			else Chapter = 2;
		}
		// Only chapter 2 selects the second texture pair; chapters 0 and 1 share the first.
		if(Chapter == 2)texPair = 1;


		// The int form of Random.Range excludes the maximum, so texPair 0 picks index 0 or 1 and
		// texPair 1 picks 2 or 3.
		base.renderer.material.mainTexture = Cloud[Random.Range(texPair*2,texPair*2+2)];
		// The first placement spreads clouds 50 units to either side, from 10 below to 5 above the
		// camera, and 10 to 490 units ahead, so the view starts already filled.
		transform.position = new Vector3(Random.Range(MainCamera.transform.position.x-50,MainCamera.transform.position.x+50),Random.Range(MainCamera.transform.position.y-10,MainCamera.transform.position.y+5),Random.Range(MainCamera.transform.position.z+10,MainCamera.transform.position.z + 490));
	}
	
	// Update is called once per frame
	void Update () {
	
		// While the cloud is still ahead of the camera on z, it is translated against its forward
		// direction at 10.5 units per second. Once it is level or behind, it respawns 300 to 490
		// units ahead, farther than the Start range, so it appears in the distance.
		if(MainCamera.transform.position.z < base.gameObject.transform.position.z)
		{
			base.gameObject.transform.Translate(base.gameObject.transform.forward * -1 * Time.deltaTime * 10.5f);
		} else
		{
			base.renderer.material.mainTexture = Cloud[Random.Range(texPair*2,texPair*2+2)];
			transform.position = new Vector3(Random.Range(MainCamera.transform.position.x-50,MainCamera.transform.position.x+50),Random.Range(MainCamera.transform.position.y-10,MainCamera.transform.position.y+5),Random.Range(MainCamera.transform.position.z+300,MainCamera.transform.position.z + 490));
		
		}

		
	}
}
