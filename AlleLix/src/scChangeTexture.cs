/*
 * Chooses a chapter from saved progress and applies that chapter's texture from TileRes to every
 * MeshRenderer under this object, including inactive ones.
 */
using UnityEngine;

public class scChangeTexture : MonoBehaviour {
	public Texture[] TileRes;
	
	// Use this for initialization
	void Start () {
		Shader SP = Shader.Find("Unlit/Texture");		
		
		int Chapter = 0;
		// Story mode maps PlayStage below 28 to 0, below 68 to 1 and anything higher to 2, for
		// example 40 to 1; endless mode uses EndlessStage, which must be a valid TileRes index.
		if( PlayerPrefs.GetInt("Endless") != 1)
		{
			int playStage = PlayerPrefs.GetInt("PlayStage");
			if( playStage < 28) {}
			else if( playStage < 68) Chapter = 1;
			else Chapter = 2;
		}
		else
		{
			Chapter = PlayerPrefs.GetInt("EndlessStage",0);
		}
		
		
		// 타일 세팅
		foreach( MeshRenderer M in gameObject.GetComponentsInChildren<MeshRenderer>(true))
		{
			M.material.SetTexture("_MainTex",TileRes[Chapter]);
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
