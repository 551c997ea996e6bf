using UnityEngine;

public class seCameraBackColor : MonoBehaviour {

	float Cl(int rgb){ return rgb/255.0f; }
	// Use this for initialization
	void Start () {
		int Stage = 0;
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
			case 0:	camera.backgroundColor = new Color(Cl(78),Cl(159),Cl(221)); break;
			case 1:	camera.backgroundColor = new Color(Cl(83),Cl(196),Cl(243)); break;	
			default: camera.backgroundColor = new Color(Cl(136),Cl(52),Cl(18),255); break;	
		}			
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
