/*
 * Picks the sky texture for the current chapter, using the endless stage or the story stage bands
 * below 28 and below 68, and applies it with the Unlit/Texture shader.
 */
using UnityEngine;

public class scSky : MonoBehaviour {
		
	// Use this for initialization
	void Start () {
		Texture tex;
		Shader SP = Shader.Find("Unlit/Texture");				
		int Chapter = 0;
		
		//무한모드
		if( PlayerPrefs.GetInt("Endless") == 1)
		{			
			Chapter = PlayerPrefs.GetInt("EndlessStage",0);
		}
		else
		{
			int playStage = PlayerPrefs.GetInt("PlayStage");			
			if( playStage < 28) {}
			else if( playStage < 68) Chapter = 1;
			else Chapter = 2;
		}
		
		switch(Chapter)
		{
		case 0:
			tex = (Texture)Resources.Load("Building/SKY", typeof(Texture));break;
		case 1:
			tex = (Texture)Resources.Load("Building/SKY_2_256", typeof(Texture));break;			
		// Any chapter above 1, including endless stages beyond 2, uses the third sky.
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
