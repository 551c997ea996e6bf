/*
 * Spins the object around its local up axis at 100 degrees per second.
 */
using UnityEngine;

public class mbRotate : MonoBehaviour {
	
	public mbRotate() {
	}

	void Start()
	{
	}

	void Update()
	{
		this.transform.Rotate(Vector3.up*Time.deltaTime*100);
	}
}
