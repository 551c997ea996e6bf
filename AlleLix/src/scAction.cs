/*
 * Runs a runner's per-frame animation and jump as a small state machine in IsJump. Each frame the
 * player is placed at LastPos, and falling below y = -1 reloads SelectLevel. The Jump button or a
 * touch starts a jump, which rises until y passes 1, and landing is detected either by a
 * controller hit or by the height no longer changing.
 */
using UnityEngine;

public class scAction : MonoBehaviour {
	
	public GameObject Player;
	public Vector3 LastPos = new Vector3(0f, 0f, 0f);  
    /// <summary>
    /// 0 on the ground, 1 rising, 2 past the top and waiting to land.
    /// </summary>
    protected int IsJump = 0;
	private int NowIntanceID = 0;
	/// <summary>
	/// Height at the end of the previous frame, compared against the current height to detect
	/// landing.
	/// </summary>
	private float LastPosY = 0;
	protected string accelText = string.Empty;

	void OnTriggerEnter(Collider other) 
	{
		print ("OnTriggerEnter");
	}
	
	void OnCollisionEnter(Collision collision) {
		print ("OnCollisionEnter");
    }
	
	
	void OnControllerColliderHit (ControllerColliderHit hit) 
	{
		print(hit.gameObject.tag);
		
		if(NowIntanceID != hit.gameObject.GetInstanceID() && hit.gameObject.tag == "Block")
		{
		}
		
		//점프중이었으면
		if(IsJump == 2)
		{			
			// Any controller hit while in state 2 ends the jump.
			IsJump = 0;
		}
	}
	
	
	// Update is called once per frame
	void Update () 
	{			
		if (!Player.animation.isPlaying)
        {
           Player.animation.Play("Run");
        }
		
		// 가속도센서 디버그용--------------------------------
		Vector3 v = Vector3.zero;
		// Sums each sample's acceleration times its time slice, giving a rough velocity change for
		// the frame that is used only for the debug text.
		foreach (AccelerationEvent evnt in Input.accelerationEvents) {
            v += evnt.acceleration * evnt.deltaTime;
		}
		accelText = v.x.ToString() + " , " + v.y.ToString() + " , "  + v.z.ToString();
		//--------------------------------------------------
		Player.transform.position = new Vector3(LastPos.x, LastPos.y, LastPos.z);
		
		//아래로 떨어지면 다시실행
		if(Player.transform.position.y < -1) 
		{
		    Application.LoadLevel("SelectLevel");     
			return;
		}		
		
		//점프시작 버튼입력
		if(IsJump == 0 )
		{
			
			if(Input.GetButtonDown("Jump"))
			{
				IsJump = 1;			
			
				Player.animation.Play("jump2");
			}
		}	
		
		//점프중임
		if(IsJump == 1)
		{
			// Rising adds 0.2 per frame until y exceeds 1, then switches to state 2.
			if(Player.transform.position.y > 1) 
			{
				IsJump = 2;	//최대로 올라왔음 이제 내려가면됨
			}
			else
			{
				Player.transform.position = new Vector3(Player.transform.position.x
														   , Player.transform.position.y+0.2f
														   , Player.transform.position.z);		
			}
		}
		
		//점프를 성공적으로 하였다면 상태변수 0으로 변경
		// lastY와 nowY를 비교해서 같으면 0로 
		else if (IsJump == 2)
		{
			// Landing is taken as an unchanged height between frames, compared with exact float
			// equality.
			if(LastPosY == Player.transform.position.y)
			{
				IsJump = 0;        
			}
		}
		
		//화면에 뭔가 터치가 들어왔으면
		else if(Input.touchCount != 0)
		{
			IsJump = 1;			
			
			Player.animation.Play("jump2");
		}
		
		LastPosY = Player.transform.position.y;
	}
}
