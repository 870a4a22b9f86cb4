/*
 * Turns moveDirection into motion each Act, with x as the turn input and y as the forward or back
 * input: it sets rigidbody velocity and yaw, drives the animator floats and, optionally, banks the
 * model. FixedUpdate separately tilts the body toward the ground normal, and Update plays or
 * pauses a movement sound from the measured speed. OnDeactivate resets the animator child's local
 * pose.
 */
using UnityEngine;

public class MoveAbility : PassiveAbility
{
	[UnityEngine.Header("Move")]
	public Vector3 moveDirection;

    public bool rotateToGround;
    public LayerMask layerMask;
    public LayerMask moveMask;

	public float moveSpeed = 1;
	public float speedMultiplyer = 1;
	public float rotateSpeed = 90;

	public bool rotateZ = false;
	public float zRotateAngle = 30;
	public float zRotateOffset = 2;

	public bool rotationSlowsAnimation;

	public float maxMoveBackSpeed = 0.3f;
	public float maxUpCoefficient = 0.6f;

	public AudioClip moveSound;

	protected Vector3 totalVelocity;

	float velocity;
	Vector3 lastPosition;
	bool moveSoundPlaying;

    protected virtual void FixedUpdate()
    {
		if (rotateToGround)
		{
			RaycastHit hit;
			// The ray starts 0.2 above the body along its up axis and is cast 10 units along local
			// down; if it misses, a 100-unit world-down cast is tried.
			Ray ray = new Ray(animal.transform.position + animal.transform.up * .2f, -animal.transform.up);
			if (Physics.Raycast(ray, out hit, 10, layerMask, QueryTriggerInteraction.Ignore))
			{
				// Up and forward are eased toward the surface at a rate of 8 × deltaTime, so the
				// tilt follows the ground over several frames.
				var upDir = Vector3.Lerp(animal.transform.up, hit.normal, Time.deltaTime * 8);
				var centerDir = Vector3.Lerp(animal.transform.forward, Vector3.Cross(animal.transform.right, hit.normal), Time.deltaTime * 8);
				// The upward part of the new forward is capped at maxUpCoefficient, which limits
				// how steeply the body can pitch up.
				if (centerDir.y > maxUpCoefficient) { centerDir.y = maxUpCoefficient; }
				animal.transform.LookAt(animal.transform.position + centerDir, upDir);
				animal.transform.eulerAngles = animal.transform.eulerAngles.XY();

			}
			else
			{
				ray.direction = Vector3.down;
				if (Physics.Raycast(ray, out hit, 100, layerMask, QueryTriggerInteraction.Ignore))
				{
					var upDir = Vector3.Lerp(animal.transform.up, hit.normal, Time.deltaTime * 8);
					var centerDir = Vector3.Lerp(animal.transform.forward, Vector3.Cross(animal.transform.right, hit.normal), Time.deltaTime * 8);
					if (centerDir.y > maxUpCoefficient) { centerDir.y = maxUpCoefficient; }
					animal.transform.LookAt(animal.transform.position + centerDir, upDir);
					animal.transform.eulerAngles = animal.transform.eulerAngles.XY();
				}
			}
		}
	}

    protected virtual void Update()
    {
		if (moveSound != null)
        {
			// Speed is the distance since the last frame divided by refreshTime, which is the step
			// length the PassiveAbility loop set on its last Act.
			velocity = Vector3.Distance(lastPosition, animal.transform.position) / refreshTime;
			// Two thresholds avoid flicker: the sound starts above 0.8 and pauses below 0.3, and
			// between them it keeps its current state.
			if (velocity > 0.8f)
			{
				if (!animal.audioSource.isPlaying)
                {
					animal.audioSource.clip = moveSound;
					animal.audioSource.volume = 10;
					animal.audioSource.UnPause();
					if (!animal.audioSource.isPlaying) animal.audioSource.Play();
				}
			}
			else if (velocity < 0.3f)
            {
				animal.audioSource.Pause();
			}
        }
		lastPosition = animal.transform.position;
	}

	public override void Act()
	{
		base.Act();
		
		// Backward input is scaled down; with the default 0.3, y = -1 becomes -0.3.
		if (moveDirection.y < 0) moveDirection.y *= maxMoveBackSpeed;

		// Diagonal input is clamped to length 1, so (1, 1) becomes about (0.707, 0.707).
		if (moveDirection.magnitude > 1) moveDirection.Normalize();

		Move();
		UpdateAnimator();
	}

	protected virtual void UpdateAnimator()
    {
		var fwd = animal.animator.GetFloat("moveForward");
		// While turning hard (|x| > 0.3), 0.3 is subtracted before easing and added back when
		// stored, so the animator float sits 0.3 higher than the value passed to RotateModel.
		var forward = Mathf.Lerp(fwd - (Mathf.Abs(moveDirection.x) > .3f ? .3f : 0), moveDirection.y * speedMultiplyer, Time.deltaTime * 12);
		animal.animator.SetFloat("moveForward", forward + (Mathf.Abs(moveDirection.x) > .3f ? .3f : 0));
		animal.animator.SetFloat("rotate", moveDirection.x);

		RotateModel(forward);
	}
	protected virtual void Move()
    {
		float directionMultiplyer = 1;
		if (animal.transform.forward.y > 0)
		{
			// Uphill speed falls with tilt; a body tilted 30° from vertical gets 1 - 30/90 ≈ 0.67.
			directionMultiplyer = 1 - (Vector3.Angle(Vector3.up, animal.transform.up) / 90f);
		}

		totalVelocity = animal.transform.forward * moveDirection.y * moveSpeed * speedMultiplyer * directionMultiplyer;

		// Gravity is added as a constant velocity each step, because the rigidbody velocity is
		// overwritten here.
		animal.rb.velocity = totalVelocity + Physics.gravity;

		// Yaw turns at rotateSpeed degrees per second at full x; with the default 90 and x = 1,
		// one 0.02 s step turns 1.8°.
		animal.transform.eulerAngles += Vector3.up * moveDirection.x * rotateSpeed * refreshTime;
	}
    void RotateModel(float forward)
    {
        if (forward > 0 && rotateZ)
        {
            var t = animal.animator.transform;
            float angle = -zRotateAngle * forward * moveDirection.x;
            // When the current z angle reads above 180, 360 is added to the target so the Lerp
            // does not sweep the long way round.
            if (t.eulerAngles.z > 180) angle += 360;
            t.eulerAngles = Vector3.Lerp(t.eulerAngles, t.eulerAngles.XY(angle), Time.deltaTime * 4);
            float angleZ = t.eulerAngles.z;
            if (angleZ > 180) angleZ -= 360;
            // The signed roll is rescaled so zRotateAngle degrees maps to zRotateOffset; with the
            // defaults 30 and 2, a roll of -15° gives -1 before it goes through YZ into
            // localPosition.
            angleZ *= zRotateOffset / zRotateAngle;
            t.localPosition = t.localPosition.YZ(angleZ);
        }
    }

    protected override void OnDeactivate()
    {
        base.OnDeactivate();

        var t = animal.animator.transform;
        t.localRotation = Quaternion.identity;
        t.localPosition = Vector3.zero;
	}
}
