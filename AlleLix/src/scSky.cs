using UnityEngine;

public class scSky : MonoBehaviour {
		
	// Use this for initialization
	void Start () {
		Texture tex;
		Shader SP = Shader.Find("Unlit/Texture");				
		int Stage = 0;
		
		//무한모드
		if( PlayerPrefs.GetInt("Endless") == 1)
		{			
			Stage = PlayerPrefs.GetInt("EndlessStage",0);
		}
		else
		{
			int playStage = PlayerPrefs.GetInt("PlayStage");			
			if( playStage < 28) {}
			else if( playStage < 68) Stage = 1;
			else Stage = 2;
		}
		
		switch(Stage)
		{
		case 0:
			tex = (Texture)Resources.Load("Building/SKY", typeof(Texture));break;
		case 1:
			tex = (Texture)Resources.Load("Building/SKY_2_256", typeof(Texture));break;			
		default:
			tex = (Texture)Resources.Load("Building/SKY_3_256", typeof(Texture));break;			
		}
		gameObject.renderer.material.mainTexture = tex;
		gameObject.renderer.material.shader = SP;		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
