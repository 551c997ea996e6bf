using UnityEngine;

public class scChangeTexture : MonoBehaviour {
	public Texture[] TileRes;
	
	// Use this for initialization
	void Start () {
		Shader SP = Shader.Find("Unlit/Texture");		
		
		int Stage = 0;
		if( PlayerPrefs.GetInt("Endless") != 1)
		{
			int playStage = PlayerPrefs.GetInt("PlayStage");
			if( playStage < 28) {}
			else if( playStage < 68) Stage = 1;
			else Stage = 2;
		}
		else
		{
			Stage = PlayerPrefs.GetInt("EndlessStage",0);
		}
		
		
		// 타일 세팅
		foreach( MeshRenderer M in gameObject.GetComponentsInChildren<MeshRenderer>(true))
		{
			M.material.SetTexture("_MainTex",TileRes[Stage]);
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
