/*
 * Keeps a strip of textured floor tiles under the camera as it moves forward along z. Start picks
 * a stage texture from saved preferences and lays tiles 40 units apart, from 40 behind the camera
 * to just short of 120 ahead. Then, each time the camera passes the next 40-unit mark, Update adds
 * one tile 120 ahead and destroys the oldest, so the list keeps the same length.
 */
using UnityEngine;
using System.Collections.Generic;

public class csFloorCtrl : MonoBehaviour {
	
	GameObject MainCamera;
	
	// 바닥
	Transform FloorObj;
	List<Transform> FloorList=new List<Transform>();
	/// <summary>
	/// The next camera z that triggers a shift. It advances 40 per trigger, so a camera that jumps
	/// more than 40 units is caught up one tile per frame.
	/// </summary>
	float zPos;
	Texture StageTx;
	
	 private Shader shader;

	
	// Use this for initialization
	void Start () {
		
		// 셰이더 생생
		shader = Shader.Find ("Unlit/Texture");
		
		int nStage = 0;
		
		// 엔들리스
		if( PlayerPrefs.GetInt ("Endless")==1 )
		{
			// 엔들리스 스테이지
			nStage = PlayerPrefs.GetInt ("EndlessStage", 0 );
		}
		
		// 챕터 모드
		else
		{
			int nPlayStage = PlayerPrefs.GetInt("PlayStage");
			// Stages 28 to 67 use the desert floor and 68 and up use lava; an endless stage other
			// than 0 or 1 also falls to lava.
			if( nPlayStage >= 28 && nPlayStage < 68 ) nStage = 1;
			else if( nPlayStage >= 68 ) nStage = 2;
		}
		
		// 스테이지 배경 바닥
		switch( nStage ) {
		case 0 : StageTx = Resources.Load("Building/sea", typeof(Texture)) as Texture; break;
		case 1 : StageTx = Resources.Load("Building/desert", typeof(Texture)) as Texture; break;
		default: StageTx = Resources.Load("Building/lava", typeof(Texture)) as Texture; break;
		}
		
		FloorObj = Resources.Load("Prefab/floor_pan", typeof(Transform)) as Transform;
		
		MainCamera = GameObject.Find("Camera1");
		zPos = MainCamera.transform.position.z;
		
		float posZ = MainCamera.transform.position.z - 40;
		// With the camera at z 0 this places tiles at -40, 0, 40 and 80, and stops once posZ
		// reaches 120.
		while( MainCamera.transform.position.z + 120 > posZ )
		{
			Transform obj = (Transform) Instantiate(FloorObj, new Vector3( MainCamera.transform.position.x, -12, posZ), Quaternion.identity);
			obj.renderer.material.mainTexture = StageTx;
			
			// 셰이더 생생
			obj.renderer.material.shader = shader;
			
			obj.Rotate(new Vector3 (90, 90, 0));
			FloorList.Add( obj );
			posZ += 40.0f;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if( MainCamera.transform.position.z > zPos ) {
			zPos += 40.0f;
			
			// 앞쪽 바닥 생성
			Transform obj0 = (Transform) Instantiate(FloorObj, new Vector3( MainCamera.transform.position.x, -12, MainCamera.transform.position.z+120), Quaternion.identity);
			obj0.renderer.material.mainTexture = StageTx;
			
			// 셰이더 생생
			obj0.renderer.material.shader = shader;
			
			obj0.Rotate(new Vector3 (90, 90, 0));
			FloorList.Add( obj0 );
			
			
			// 뒤쪽 바닥 제거
			Transform obj = FloorList[0];
			FloorList.RemoveAt(0);
			Destroy( obj.gameObject );
		}
	}
}
