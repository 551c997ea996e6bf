/*
 * Places a ground decoration at a random side offset and moves it ahead of Camera1 once the camera
 * passes it. Start fills the two-entry Cloud array with a chapter-specific texture pair loaded
 * from Resources, using the same preference rule as the other backdrop scripts. It then applies a
 * random texture from the pair, a transparent unlit shader and a random position. The object never
 * moves by itself. The camera moving past it is what makes Update place it again.
 */
using UnityEngine;

public class scMoveGround : MonoBehaviour {

	private GameObject MainCamera;
	private MeshRenderer MainCameraRender; 
	public Texture[] Cloud = new Texture[2];
	// Use this for initialization
	void Start () {
	
		Shader shader = Shader.Find ("Unlit/Transparent");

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
		switch(Chapter)
		{
		case 0:
			Cloud[0] = (Texture)Resources.Load ("Building/tree", typeof(Texture));
			Cloud[1] = (Texture)Resources.Load ("Building/whale", typeof(Texture));break;
		case 1:
			Cloud[0] = (Texture)Resources.Load ("Building/cactus1", typeof(Texture));
			Cloud[1] = (Texture)Resources.Load ("Building/oasis", typeof(Texture));break;
		default:
			Cloud[0] = (Texture)Resources.Load ("Building/hole3", typeof(Texture));
			Cloud[1] = (Texture)Resources.Load ("Building/hole2", typeof(Texture));break;
		}


		MainCamera = GameObject.Find("Camera1");
		MainCameraRender = MainCamera.GetComponent<MeshRenderer>();

		// The int form of Random.Range gives an offset of 20 to 69, which is negated half the
		// time. So the object always sits at least 20 units to one side of x zero.
		float posx = Random.Range(20,70);
		if(Random.Range(0,2)==0)posx *= -1;
		base.renderer.material.mainTexture = Cloud[Random.Range(0,2)];
		base.renderer.material.shader = shader;
		// At start the object is spread 0 to 139 units ahead of the camera, at a fixed height of
		// -7.5.
		transform.position = new Vector3(posx,-7.5f,MainCamera.transform.position.z + Random.Range(0,140));
		

		
	}
	
	// Update is called once per frame
	void Update () {

		// Nothing happens while the object is still ahead of the camera.
		if(MainCamera.transform.position.z < base.gameObject.transform.position.z)
		{
		} else
		{
			base.renderer.material.mainTexture = Cloud[Random.Range(0,2)];
			
			float posx = Random.Range(20,70);
			if(Random.Range(0,2)==0)posx *= -1;


			// A respawned object always goes exactly 140 units ahead, just past the far end of the
			// Start spread.
			transform.position = new Vector3(posx,-7.5f,MainCamera.transform.position.z + 140);
		
		}
	}
}
