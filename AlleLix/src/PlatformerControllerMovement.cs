using UnityEngine;

/// <summary>
/// Movement state of DbJumpController, sibling of PlatformerControllerJumping. Speeds are units
/// per second; walkSpeed is replaced every step by scRunFox through moveFront.
/// </summary>
public class PlatformerControllerMovement {
	public float walkSpeed = 3.0f;
	public float runSpeed = 10.0f;
	public float inAirControlAcceleration = 1.0f;
	public float gravity = 60.0f;
	public float maxFallSpeed = 20.0f;
	public float speedSmoothing = 5.0f;
	public Vector3 direction = Vector3.zero;
	public float verticalSpeed = 0.0f;
	public float speed = 0.0f;
	public bool isMoving = false;
	public CollisionFlags collisionFlags;
	public Vector3 velocity;
	public Vector3 inAirVelocity = Vector3.zero;
	public float hangTime = 0.0f;
}
