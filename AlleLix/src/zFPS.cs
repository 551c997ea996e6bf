/*
 * Counts elapsed fixed-step time, in tenths of a second, in the static FrameCnt.
 */
using UnityEngine;

public class zFPS : MonoBehaviour {

	public static double FrameCnt = 0;

	void Start () {
	}
	
	void FixedUpdate () {
		
		FrameCnt += Time.deltaTime * 10;
	}
}
