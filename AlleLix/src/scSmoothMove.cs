/*
 * Eases the object from StartPostion to EndPostion over Sec seconds, once, through a coroutine
 * started in Start.
 */
using UnityEngine;
using System.Collections;

public class scSmoothMove : MonoBehaviour {
	
	public Vector3 StartPostion,EndPostion;
	public float Sec;
	
	// Use this for initialization
	void Start () {
		StartCoroutine(SmoothMove (StartPostion, EndPostion, Sec));
	}
	
	
	IEnumerator SmoothMove( Vector3 startpos, Vector3 endpos, float seconds)
	{
		float t = 0.0f;
		while(t<=1.0f){
			// t gains each frame's share of the duration. SmoothStep clamps it, so the frame where
			// t passes 1 lands exactly on endpos.
			t+=Time.deltaTime/seconds;
			this.transform.position = Vector3.Lerp(startpos, endpos, Mathf.SmoothStep(0.0f, 1.0f, t));
			yield return (true);
		}
	}
}
