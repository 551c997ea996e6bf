/*
 * Swings an object along a spherical arc around a center point and keeps it facing that center.
 * Camera_moving_set stores the start and end offsets from the center and resets the clock. Each
 * Camera_moving call then advances the clock by the fixed timestep and returns false once rot_time
 * has passed.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour {
	
	Vector3 startPosition;
	Vector3 endPosition;
	Vector3 rot_center;
	float rot_time;
	float rot_chktime;
	GameObject moveObj;
	
	void Start ()
	{
	}
	
	void Update ()
	{
	}
	
	public void Camera_moving_set(Vector3 center,Vector3 start,Vector3 end,ref GameObject movObj,float time)
	{
		startPosition = start - center;
		endPosition = end - center;
		rot_center = center;
		rot_time = time;
		rot_chktime = 0;
		moveObj = movObj;
	}
	
	
	public bool Camera_moving()
	{
		rot_chktime += Time.fixedDeltaTime;
		if(rot_chktime < 2.3f)
		{
			Vector3 slerpVec = Vector3.Slerp(startPosition, endPosition, rot_chktime/rot_time);
			moveObj.transform.position = new Vector3(slerpVec.y,slerpVec.x,slerpVec.z);
			moveObj.transform.position += rot_center;
			moveObj.transform.LookAt(rot_center);
		}
		else if(rot_chktime < rot_time)
		{
			// In the later phase the object moves a tenth of its remaining distance to the end
			// point on each call.
			moveObj.transform.position = Vector3.Slerp(moveObj.transform.position, (endPosition + rot_center), 0.1f);
			moveObj.transform.LookAt(rot_center);
		}
		else
		{
			return false;
		}
		return true;
	}

}
