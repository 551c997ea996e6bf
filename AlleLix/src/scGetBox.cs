/*
 * Handles a pickup touched by the player: on first contact it hides itself and tells scRunFox on
 * "fox" to collect a box, finish at the goal, or change coins.
 */
using UnityEngine;

public class scGetBox : MonoBehaviour {
	[HideInInspector]
	public bool Hit = false;
	
	void Start () {	
	}
	
	void OnTriggerStay () 
	{		
		// OnTriggerStay fires every frame of contact, so Hit limits the effect to once.
		if(Hit == true) return;
		
		Hit = true;
		Debug.Log("touch");
		renderer.enabled = false;
		GameObject fox = GameObject.Find("fox");
		scRunFox s = fox.GetComponent<scRunFox>();
		if(name == "TBox(Clone)")
		{
			s.GetBox();			
		}
		else if(name == "goal(Clone)")
		{
			s.isSuccess = true;
			s.isEnd = true;
		}
		else
		{
			// CoinR pickups subtract 5 and every other pickup adds 5.
			s.TakeCoin(name == "CoinR(Clone)" ? -5.0f : 5.0f);
		}
	}
	
}
