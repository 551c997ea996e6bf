/*
 * Sets the camera background colour by chapter, using the same endless-mode and story-stage rules
 * as the sky.
 */
using UnityEngine;

public class seCameraBackColor : MonoBehaviour {

	/// <summary>
	/// Converts a 0–255 channel to 0–1, for example 159 becomes about 0.62.
	/// </summary>
	float Cl(int rgb){ return rgb/255.0f; }
	// Use this for initialization
	void Start () {
		int Chapter = 0;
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
			case 0:	camera.backgroundColor = new Color(Cl(78),Cl(159),Cl(221)); break;
			case 1:	camera.backgroundColor = new Color(Cl(83),Cl(196),Cl(243)); break;	
			// Chapter 2 and every higher endless stage get this colour.
			default: camera.backgroundColor = new Color(Cl(136),Cl(52),Cl(18),255); break;	
		}			
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
