/*
 * Textures the renderer by chapter and, while isMove is set, keeps the object 120 units ahead of
 * MainObj along z at its own height. Start reads the chapter from stored preferences, loads the
 * sea, desert or lava texture and switches to an unlit shader. Update repeats only the follow
 * step.
 */
using UnityEngine;

public class scFollowObject : MonoBehaviour {

	public Transform MainObj;
	public bool isMove = true;

	// Use this for initialization
	void Start () {

		int Chapter = 0;
		
		if(PlayerPrefs.GetInt("Endless") == 1)
		{
			// In endless mode the stored stage is used as the chapter directly, so any value other
			// than 0 or 1 gets the lava texture.
			Chapter = PlayerPrefs.GetInt("EndlessStage",0); 
		}
		else
		{
			int stepCnt = PlayerPrefs.GetInt("PlayStage");
			// PlayStage below 28 gives chapter 0, 28 to 67 gives chapter 1, and 68 or more gives
			// chapter 2. For example, stage 30 loads desert.
			if(stepCnt < 28)Chapter = 0;
			else if(stepCnt < 68)Chapter = 1;
			else Chapter = 2;
		}
		switch(Chapter)
		{
		case 0:base.renderer.material.mainTexture = (Texture)Resources.Load ("Building/sea", typeof(Texture));break;
		case 1:base.renderer.material.mainTexture = (Texture)Resources.Load ("Building/desert", typeof(Texture));break;
		default:base.renderer.material.mainTexture = (Texture)Resources.Load ("Building/lava", typeof(Texture));break;
		}


		
		base.renderer.material.shader = Shader.Find ("Unlit/Texture");

		if(isMove)transform.position = new Vector3(MainObj.transform.position.x ,transform.position.y,MainObj.transform.position.z + 120);
	}
	
	// Update is called once per frame
	void Update () {
	
		if(isMove)transform.position = new Vector3(MainObj.transform.position.x ,transform.position.y,MainObj.transform.position.z+ 120);
	}
}
