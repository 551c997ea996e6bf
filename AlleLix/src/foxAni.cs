/*
 * Plays the character's animation clips from a number set by another component: aniSet stores it,
 * and every frame Update cross-fades to the matching clip. Awake turns all of this off by clearing
 * the Animation reference when the component or a required clip is missing.
 */
using UnityEngine;

public class foxAni : MonoBehaviour
{	
	private enum CharacterState {
		Idle = 0,
		Walking = 1,
		Trotting = 2,
		Running = 3,
		Jumping = 4,
		Collision = 5,
		Collision_end = 6,
		success = 7,
		fail = 8,
	}

	// The name of the animations. All following animation variables are name of the animations.
	// These are the names you will need to use in scripting.
	public AnimationClip idleAnimation; 
	public AnimationClip walkAnimation; 
	public AnimationClip runAnimation;
	public AnimationClip jumpPoseAnimation;
	public AnimationClip jumpPoseEndAnimation;
	public AnimationClip jumpPose2Animation;
	public AnimationClip jumpPose2EndAnimation;
	
	public AnimationClip collisonAnimation;
	public AnimationClip successAnimation;
	public AnimationClip failAnimation;
	
	public AudioClip Wave_Jump;
	
	
	// The speed at which the character's animation is playing.
	// This is used for adjusting the speed according to the velocity.	
	public float walkMaxAnimationSpeed = 0.75f;
	public float trotMaxAnimationSpeed = 1.0f;
	public float runMaxAnimationSpeed = 0.5f;
	public float jumpAnimationSpeed = 1.0f;
	public float landAnimationSpeed = 1.0f;
	
	private Animation _animation;
	
	private CharacterState _characterState;
	private CharacterState _characterState_save;
	
	int aniN;
	
	void Awake ()
	{
		_animation = GetComponent<Animation>();
		
		if(!_animation) {
			Debug.Log("The character you would like to control doesn't have animations. Moving her might look weird.");
		}
		
		// Each missing clip among idle, walk, run and the four jump poses clears the reference,
		// which makes Update return at once; the collision, success and fail clips are not checked
		// here.
		if(!idleAnimation) {
			_animation = null;
			Debug.Log("No idle animation found. Turning off animations.");
		}
		if(!walkAnimation) {
			_animation = null;
			Debug.Log("No walk animation found. Turning off animations.");
		}
		if(!runAnimation) {
			_animation = null;
			Debug.Log("No run animation found. Turning off animations.");
		}
		
		if(!jumpPoseAnimation) {
			_animation = null;
			Debug.Log("No jump animation found and the character has canJump enabled. Turning off animations.");
		}
		
		if(!jumpPoseEndAnimation) {
			_animation = null;
			Debug.Log("No jumpPoseEndAnimation animation. .");
		}
		
		if(!jumpPose2Animation) {
			_animation = null;
			Debug.Log("No jumpPose2Animation animation. .");
		}
		if(!jumpPose2EndAnimation) {
			_animation = null;
			Debug.Log("No jumpPose2EndAnimation animation. .");
		}
		
		_characterState = CharacterState.Idle;
		_characterState_save = CharacterState.Idle;
	}
	
	void Start ()
	{
	}
	
	void Update () {
		if (!_animation)
			return;
		
		// Numbers follow the CHAR_ANISET order in DbJumpController: 0 idle, 1 run, 2 walk, 3 and 4
		// first jump rise and fall, 5 and 6 double jump rise and fall. Any other value, such as 7
		// for DEAD, matches no case and leaves the current clip playing.
		switch (aniN) {
		case 0 :	_animation.CrossFade(idleAnimation.name);
			break;
		case 1 :
			// With the default of 0.5 the run clip plays at half speed, and this speed is
			// rewritten on every frame that run is selected.
			_animation[runAnimation.name].speed = Mathf.Clamp (runMaxAnimationSpeed, 0f, runMaxAnimationSpeed);
			_animation.CrossFade(runAnimation.name);
			break;
		case 2 :	_animation.CrossFade(walkAnimation.name);
			break;
		case 3 :	_animation.CrossFade(jumpPoseAnimation.name);
			break;
		case 4 :	_animation.CrossFade(jumpPoseEndAnimation.name);
			break;
		
		case 5 :	_animation.CrossFade(jumpPose2Animation.name);
			break;
		case 6 :	_animation.CrossFade(jumpPose2EndAnimation.name);
			break;
		}
	}
	
	/// <summary>
	/// Only records the number; nothing plays until the next Update.
	/// </summary>
	public void aniSet(int anin) {
		aniN = anin;
	}
	
}
