using System;
using UnityEngine;

[RequireComponent (typeof (CharacterController))]
[AddComponentMenu ("2D Platformer/Platformer Controller")]
public class DbJumpController : MonoBehaviour
{
	/// <summary>
	/// The order is the number foxAni.aniSet receives: IDLE=0 idle, RUN=1 run, WALK=2 walk,
	/// JUMP0_UP=3 to JUMP1_DN=6 the four jump clips. DEAD=7 has no case there, so the previous clip
	/// keeps playing.
	/// </summary>
	private enum CHAR_ANISET { IDLE,RUN,WALK,JUMP0_UP,JUMP0_DN,JUMP1_UP,JUMP1_DN,DEAD};

	public AudioClip Wave_Jump;
	
	private CHAR_ANISET	charani;

	public bool canControl = true;
	public PlatformerControllerMovement movement = new PlatformerControllerMovement();
	public PlatformerControllerJumping jump = new PlatformerControllerJumping();
	
	private CharacterController controller;
	private Vector3 lastPosition = Vector3.zero;
	
	private Vector3 vfront;
	private Vector3 vfront_l;
	private Vector3 vfront_r;
	
	// When using the CharacterController, we can no longer rely on rigidbody
	//  movement.  So platforms are now a bit more complicated for us.
	// We need the transform of whatever platform we're on, as well as its last
	//  position and rotation.  With those two, we can extract the delta and 
	//  then apply that to our own self.
	private Transform activePlatform;  // The active platform, null if none
	private Vector3 activeLocalPlatformPoint = Vector3.zero;
	private Vector3 activeGlobalPlatformPoint = Vector3.zero; 
	
	// When the player lands on a platform, his momentum carries through to it.
	// But when the platform then changes trajectory, normally the player would stay constant
	//  in position relative to global space.  This is because he's using platform.transform.TransformPoint.
	//  However, now we're keeping track of the player's movement as if it also gains the platform's velocity.
	//  Where we would normally store some saved platform transforms, we also store our own estimated velocity.
	
	private Vector3 lastPlatformVelocity= new Vector3(0,0,0); // Used to transfer platform momentum
	
	private bool areEmittersOn;
	
	private foxAni	foxA;
	private float	frontMoveflag;
	private bool	frontMove = true;
	private bool	press_jumpkey_Up;
	private bool	press_jumpkey_Down;
	
	private float	press_lr;
	
	private bool			tog_booster;
	
	private bool			colision_f = false;
	private float			colision_time=0.0f;
	
	void Awake () {
		charani = CHAR_ANISET.RUN;
		
		movement.direction = transform.TransformDirection(Vector3.forward);
		
		controller = GetComponent <CharacterController>();
		Spawn();
		
		foxA = GetComponent<foxAni>();
		
		foxA.aniSet((int)CHAR_ANISET.RUN);
		
		// Unit headings in the XZ plane. 0° gives (0,0,1), 45° gives (-0.71,0,0.71) forward-left,
		// 315° gives (0.71,0,0.71) forward-right.
		vfront   = ret_XZ( 0.0f);
		vfront_l = ret_XZ(45.0f);
		vfront_r = ret_XZ(315.0f);
	}
	
	void Spawn () {
		
		// reset the character's speed
		movement.verticalSpeed = 0.0f;
		movement.speed = 0.0f;
	}
	
	void OnDeath () {
		Spawn();
	}
	
	void UpdateSmoothedMovementDirection () {
		Vector3 cameraForward;
		
		// Always ignore the camera's tilt
		cameraForward = Vector3.forward;
		
		cameraForward.y = 0;
		cameraForward = cameraForward.normalized;
		
		// Get the camera's right vector, again ignoring the Y component
		Vector3 right = new Vector3(cameraForward.z, 0, -cameraForward.x);
		
		//--------------------------- Input ---------------------------
		
		float v = Input.GetAxisRaw("Vertical");
		float h = Input.GetAxisRaw("Horizontal");
		
		// Outside the Windows player, steering comes only from press_LR and the keyboard axis is
		// ignored.
		if (Application.platform != RuntimePlatform.WindowsPlayer)
		{
			h = press_lr;
		}
		// Halved, so a press_LR value must exceed 0.2 in magnitude to pass the 0.1 isMoving
		// threshold.
		h *= 0.5f;
		
		if (!canControl)
			h = 0;
		
		movement.isMoving = Mathf.Abs(h) > 0.1f || Mathf.Abs(v) > 0.1f;
		
		// Target direction relative to the camera
		if (movement.isMoving)
		{
			if (frontMove) {
				v = 0.5f;
			}
			
			// This is replaced just below by one of three unit vectors, so only the sign of h
			// picks the heading.
			movement.direction = h * right + v * cameraForward;
			
			if (h < 0) {
				movement.direction=vfront_l;
			}
			else if (h > 0) {
				movement.direction=vfront_r;
			}
			else {
				movement.direction=vfront;
			}
			
		}
		else
		{
			movement.direction = Vector3.forward;
			movement.direction=vfront;
		}
		
		// Grounded controls  -------------------------------------------------------------------------------------------------------------------------
		if (controller.isGrounded)
		{
			// Smooth the speed based on the current target direction
			float curSmooth = movement.speedSmoothing * Time.deltaTime;
			
			// Choose target speed
			//* We want to support analog input but make sure you cant walk faster diagonally than just forward or sideways
			float targetSpeed = Mathf.Min(movement.direction.magnitude, 1.0f);
			
			if (Input.GetButton ("Fire2") && canControl)
			{
				targetSpeed *= movement.runSpeed;
			}
			else
			{
				targetSpeed *= movement.walkSpeed;
			}
			
			movement.speed = Mathf.Lerp(movement.speed, targetSpeed, curSmooth);
			
			// Reset the vertical speed and the jump timer
			movement.hangTime = 0.0f;
		}
		// In air controls  ---------------------------------------------------------------------------------------------------------------------------
		else
		{
			movement.hangTime += Time.deltaTime;
			
			// Adjust existing air velocity based on input
			if (movement.isMoving)
			{
				// Sideways drift in the air is along world X and keeps accumulating until landing
				// resets it.
				movement.inAirVelocity += new Vector3(h*15,0,0) * Time.deltaTime * movement.inAirControlAcceleration;
			}
		}
	}
	
	
	void ApplyJumping () {
		
		// Prevent jumping too fast after each other
		if (jump.lastTime + jump.repeatTime > Time.time)
			return;
		
		// A press up to jump.timeout (0.15 s) before landing still jumps on touchdown. DidJump
		// then sets lastButtonTime to -10, so the same press cannot fire twice.
		if (controller.isGrounded && jump.enabled)
		{
			if ((Time.time < jump.lastButtonTime + jump.timeout))
			{
				movement.verticalSpeed = CalculateJumpVerticalSpeed (jump.height);
				movement.inAirVelocity = lastPlatformVelocity;
				
				// DidJump on this object sets jumping, lastTime and lastStartHeight, which the
				// repeat guard and the held-jump rule depend on.
				SendMessage("DidJump", SendMessageOptions.DontRequireReceiver);
				
				charani = CHAR_ANISET.JUMP0_UP;
			}
		}
		
	}
	
	void ApplyGravity () {
		
		bool press_JUMPkey = Input.GetButton("Jump") || press_jumpkey_Down;
		if (!canControl)
			press_JUMPkey = false;
		
		//
		// When we reach the apex of the jump we send out a message
		if (jump.jumping && !jump.reachedApex && movement.verticalSpeed <= 0.0f)
		{
			jump.reachedApex = true;
			SendMessage("DidJumpReachApex", SendMessageOptions.DontRequireReceiver);
		}
		
		// This parses as (jumping && released && !doubleJumping) || (falling faster than 12
		// without having jumped). So a double jump is armed either by releasing jump on the first
		// jump or by running off an edge.
		if (jump.jumping && ((Input.GetButtonUp("Jump")||press_jumpkey_Up) && !jump.doubleJumping ) || 
			(!controller.isGrounded && !jump.jumping && !jump.doubleJumping && movement.verticalSpeed < -12.0f)){
			
			jump.canDoubleJump = true;
			
			charani = CHAR_ANISET.JUMP0_DN;
		}
		
		if (jump.canDoubleJump)
		{
			if (Input.GetButtonDown ("Jump") || (press_jumpkey_Down) )
			{
				if(!IsTouchingCeiling())
				{
					jump.doubleJumping = true;
					movement.verticalSpeed = CalculateJumpVerticalSpeed (jump.doubleJumpHeight);
					jump.canDoubleJump = false;
					
					audio.PlayOneShot(Wave_Jump);
					charani = CHAR_ANISET.JUMP1_UP;
				}
			}
		}
		
		// While jump is held on the rising first jump, gravity is skipped entirely until the
		// character is extraHeight above the start. Holding longer therefore jumps higher. The
		// fall-speed clamp is skipped too.
		bool holdRise = jump.jumping &&
			!jump.doubleJumping &&
			movement.verticalSpeed > 0.0f &&
			press_JUMPkey &&
			transform.position.y < jump.lastStartHeight + jump.extraHeight &&
				!IsTouchingCeiling();
		if (holdRise){
			return;
		}
		
		
		if (controller.isGrounded)
		{
			// A small downward speed keeps the controller pressed onto the ground so isGrounded
			// stays true next frame.
			movement.verticalSpeed = - movement.gravity * Time.deltaTime;
			jump.canDoubleJump = false;
			charani = CHAR_ANISET.RUN;
		}
		else
		{
			movement.verticalSpeed -= movement.gravity * Time.deltaTime;
			if( movement.verticalSpeed<0f ){
				if( charani==CHAR_ANISET.JUMP0_UP ){
					charani=CHAR_ANISET.JUMP0_DN;
				}
				if( charani==CHAR_ANISET.JUMP1_UP ){
					charani=CHAR_ANISET.JUMP1_DN;
				}
			}
			
		}
		
		movement.verticalSpeed = Mathf.Max (movement.verticalSpeed, -movement.maxFallSpeed);
	}
	
	
	/// <summary>
	/// v = sqrt(2·h·g). For example height 1.0 with gravity 20 gives sqrt(40) ≈ 6.3 units per
	/// second.
	/// </summary>
	float CalculateJumpVerticalSpeed (float targetJumpHeight)
	{
		// From the jump height and gravity we deduce the upwards speed
		// for the character to reach at the apex.
		return Mathf.Sqrt(2.0f * targetJumpHeight * movement.gravity);
	}
	
	void DidJump ()
	{
		audio.PlayOneShot(Wave_Jump);
		
		jump.jumping = true;
		jump.reachedApex = false;
		jump.lastTime = Time.time;
		jump.lastStartHeight = transform.position.y;
		jump.lastButtonTime = -10;
	}
	
	void UpdateEffects ()
	{	
	}
	
	
	// Update is called once per frame
	void Update () {
		
		// We always want the movement to be framerate independent.  Having a constant upwards or downwards speed
		//  is not desired, therefore all movement calcultions are done in "units per second" instead of 
		//  units per frame.
		//
		// Note that we run all physics calculations in the Update function and we do not use the FixedUpdate
		//  function at all.
		
		// As soon as we press jump, we set lastButtonTime so that we can check when we land if the jump button
		//  was pressed just before landing.
		if (Input.GetButtonDown ("Jump") || (press_jumpkey_Down) )
		{
			if (canControl)
				jump.lastButtonTime = Time.time;
		}
		
		UpdateSmoothedMovementDirection ();
		
		// Apply gravity to the character, and any jump since the last step
		ApplyGravity ();
		// Must follow ApplyGravity. Otherwise its grounded branch would overwrite the jump speed
		// with -gravity·dt in the same frame.
		ApplyJumping ();
		
		//----------------------------------------------
		// Apply passive platform movement
		
		// If the character touched the platform last step, he will now have his transform relative to the platform transform
		//  compute that relative point and disregard the character's other manual movements, since he is now glued to the platform.
		if (activePlatform != null)
		{	
			Vector3 newGlobalPlatformPoint = activePlatform.TransformPoint(activeLocalPlatformPoint);
			Vector3 moveDistance = (newGlobalPlatformPoint - activeGlobalPlatformPoint);
			
			transform.position = transform.position + moveDistance;
			
			// Indicate that we're getting some momentum
			lastPlatformVelocity = (newGlobalPlatformPoint - activeGlobalPlatformPoint) / Time.deltaTime;
		}
		else
		{
			lastPlatformVelocity = Vector3.zero;
		}
		
		activePlatform = null;
		
		// Save lastPosition for velocity calculation.
		lastPosition = transform.position;
		
		Vector3 theMove = movement.direction * movement.speed + new Vector3 (0, movement.verticalSpeed, 0) + movement.inAirVelocity;
		theMove*=Time.deltaTime;
		
		// For 0.5 s after hitting an enemy, input and gravity are ignored and the character is
		// pushed back 0.15 units every frame. The distance is per frame, so the total depends on
		// the frame count.
		if (colision_f) {
			colision_time += Time.deltaTime;
			movement.collisionFlags=controller.Move(-Vector3.forward*0.15f);
			
			if (colision_time >= 0.5f) {
				colision_f=false;
			}
		}
		else {
			movement.collisionFlags=controller.Move(theMove);
		}
		
		//--------------------------------------------------------------------------------
		// ComputeKCCVelocity
		movement.velocity = (transform.position - lastPosition) / Time.deltaTime;
		
		if (activePlatform != null)
		{
			activeGlobalPlatformPoint = transform.position;
			activeLocalPlatformPoint = activePlatform.InverseTransformPoint(transform.position);
		}
		
		// Handle landing / push off platform events
		if (controller.isGrounded)
		{
			movement.inAirVelocity = Vector3.zero;
			
			if (jump.jumping)
			{
				jump.jumping = false;
				jump.doubleJumping = false;
				jump.canDoubleJump = false;
				
				SendMessage("DidLand", SendMessageOptions.DontRequireReceiver);
				
				Vector3 totalMovement = movement.direction * movement.speed + movement.inAirVelocity;
				if (totalMovement.sqrMagnitude > 0.01f)
				{
					movement.direction = totalMovement.normalized;
				}
			}
		}
		
		UpdateEffects ();
		
		
		//
		// 플레이어 캐릭터 애니메이션
		foxA.aniSet((int)charani);
		
		// The release flag lasts one frame. press_jumpkey_Down stays set until press_JUMPkeyUp, so
		// it reads as a held button and a fresh press every frame.
		press_jumpkey_Up = false;
	}
	
	
	float GetSpeed () {
		return movement.speed;
	}
	
	Vector3 GetVelocity () {
		return movement.velocity;
	}
	
	
	bool IsMoving () {
		return movement.isMoving;
	}
	
	
	bool IsJumping () {
		return jump.jumping;
	}
	
	bool IsDoubleJumping () {
		return jump.doubleJumping;
	}
	
	bool canDoubleJump () {
		return jump.canDoubleJump;
	}
	
	bool IsTouchingCeiling ()
	{
		return (((movement.collisionFlags & CollisionFlags.Above) != 0));
	}
	
	Vector3 GetDirection () {
		return movement.direction;
	}
	
	float GetHangTime () {
		return movement.hangTime;
	}
	
	
	void Reset () {
		gameObject.tag = "Player";
	}
	
	void SetControllable (bool controllable) {
		canControl = controllable;
	}
	
	
	
	/// <summary>
	/// Sets the grounded speed used whenever Fire2 is not held.
	/// </summary>
	public void moveFront(float Speed) {
		movement.walkSpeed = Speed;
	}
	
	public void press_JUMPkeyUp() {
		press_jumpkey_Up   = true;
		press_jumpkey_Down = false;
	}
	
	/// <summary>
	/// Touch jump press. It stays latched until press_JUMPkeyUp clears it.
	/// </summary>
	public void press_JUMPkeyDown() {
		press_jumpkey_Down = true;
	}
	
	public void press_LR(float val) {
		press_lr = val;
	}
	
	public void toggle_booster() {
		tog_booster = !tog_booster;
		print ("toggle_booster()  ");
	}
	
	/// <summary>
	/// Only side hits react, and only on tags starting "EN". Characters 2 to 4 of the tag are
	/// parsed as a number, so such tags need at least five characters with digits there, or
	/// Convert.ToInt32 throws.
	/// </summary>
	void OnControllerColliderHit (ControllerColliderHit hit)
	{
		CharacterController controller_ = GetComponent<CharacterController>();
		if( (controller_.collisionFlags&CollisionFlags.Sides)!=0 ) {
			
			string tagname = hit.collider.tag;
			if (tagname[0]=='E' && tagname[1]=='N') {
				string tagNumber = "" + tagname[2] + tagname[3] + tagname[4];
				
				print("tagNumber " + tagNumber + " : " + Convert.ToInt32(tagNumber));
				
				// A new hit restarts the full 0.5 s push-back.
				colision_f = true;
				colision_time=0.0f;
				
				print("00 OnControllerColliderHit===" + hit.collider.tag);
				
			}
		}
	}
	
	
	
	Vector3 ret_XZ(float deg){
		float centerX = 0.0f;
		float centerY = 1.0f;
		float angle = deg * Mathf.Deg2Rad;
		
		float newX = centerX * Mathf.Cos(angle) - centerY * Mathf.Sin(angle);
		float newY = centerX * Mathf.Sin(angle) + centerY * Mathf.Cos(angle);
		
		return new Vector3( newX,0.0f,newY);
	}
	
	
}




/// <summary>
/// lastButtonTime -10 means no buffered jump at start. lastTime -1 lets the first jump pass the
/// repeatTime guard at once.
/// </summary>
public class PlatformerControllerJumping {
	public bool enabled = true;
	public float height = 1.0f;
	public float extraHeight = 4.1f;
	public float doubleJumpHeight = 2.1f;
	public float repeatTime = 0.05f;
	public float timeout= .15f;
	public float lastButtonTime = -10.0f;
	public float lastTime = -1.0f; 
	public bool jumping;
	public bool doubleJumping;
	public bool canDoubleJump;
	public bool reachedApex;
	public float lastStartHeight;
}
