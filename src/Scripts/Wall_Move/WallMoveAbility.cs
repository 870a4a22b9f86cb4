/*
 * Lets an animal crawl over surfaces of any slope. Each Move raycasts down and ahead, turns the
 * animal to match the hit surface's normal, and sets the rigidbody velocity along its forward plus
 * a pull into the surface. Gravity stays off while the ability is active. FallOff starts a
 * coroutine that turns gravity on, and any collision passed on by the animal ends the fall.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ExtensionMethods;

public class WallMoveAbility : MoveAbility {

    public LayerMask raycastMask;
    public GameObject buttonFall;
    public float raycastLength = 1f;
    public float animalRadius = 0.01f;
    public float enduranceDecrease = 1f;
    public float fallOffButtonShowAngle = 45f;
    bool falling;
    Coroutine fallCoroutine;
    Endurance endurance;

    public override void AbilityStart() {
        base.AbilityStart();
        endurance = GetAbility<Endurance>();
        // Registers for the animal's collision callbacks, which end a fall in
        // AnimalOnCollisionStay.
        animal.collisionCheckers.Add(this);
    }

    /// <summary>
    /// The empty overrides stop the base class's per-frame logic from running for this ability.
    /// </summary>
    protected override void FixedUpdate() {
    }

    protected override void UpdateState() {
        base.UpdateState();
        animal.rb.useGravity = !active;
    }

    protected override void Update() {
    } 

    protected override void Move() {
        totalVelocity = animal.transform.forward * moveDirection.y * moveSpeed * speedMultiplyer;

        // While falling, this method sets no velocity and leaves motion to gravity.
        if (falling) {
            return;
        }

        if (endurance != null) {
            endurance.Value -= enduranceDecrease * refreshTime;
        }
        Ray selfToGroundRay = new Ray(transform.position, transform.up * -1f);
        RaycastHit globalHit;
        bool isHittingGlobal = Physics.Raycast(selfToGroundRay, out globalHit, raycastLength, raycastMask, QueryTriggerInteraction.Ignore);

        Vector3 direction = transform.forward * ((moveDirection.y >= 0) ? 1 : -1);
        Ray frontFallRay = new Ray(transform.position, direction);
        RaycastHit hit;
        bool isHitting = Physics.Raycast(frontFallRay, out hit, raycastLength, raycastMask, QueryTriggerInteraction.Ignore);

        // Tries the surface ahead first, or behind when moving backward, then the surface below,
        // then the wider sweep.
        if (isHitting) {
            LerpRotate(hit);
        } else if (isHittingGlobal) {
            LerpRotate(globalHit);
        } else {
            SideRaycasts((moveDirection.y >= 0) ? 1 : -1);
        }
        animal.transform.Rotate(Vector3.up * moveDirection.x * rotateSpeed * refreshTime);

        // Subtracting the up vector adds one unit per second toward the surface.
        totalVelocity -= animal.transform.up;
        animal.rb.velocity = totalVelocity;
        
    }

    /// <summary>
    /// Searches for a surface when neither straight ray hits. The ray length grows from
    /// raycastLength in steps of animalRadius*4, which with the defaults gives 1, 1.04 and so on
    /// below 2. At each length the ray swings in 0.2 steps of yDir from straight down toward the
    /// side opposite direction. A sphere cast of radius 100 is the last resort.
    /// </summary>
    void SideRaycasts(float direction) {
        RaycastHit hit = default(RaycastHit);
        Ray selfToGroundRay = new Ray(transform.position, transform.up * -1f);

        for (float length = raycastLength; length < raycastLength * 2 && hit.collider == null; length += animalRadius * 4) {
            for (float yDir = 1; !Physics.Raycast(selfToGroundRay, out hit, length, raycastMask, QueryTriggerInteraction.Ignore) && yDir >= 0; yDir -= .2f) {
                Debug.DrawRay(selfToGroundRay.origin, selfToGroundRay.direction);

                selfToGroundRay.direction = transform.up * -yDir + transform.forward * (-direction * (1 - yDir));
            }
        }

        if (hit.collider != null) {
            LerpRotate(hit);
        } else if (Physics.SphereCast(selfToGroundRay, 100f, out hit, 100f, raycastMask)) {
            LerpRotate(hit);
        }
    }

    void LerpRotate(RaycastHit raycastHit) {
        // Blends up toward the surface normal and forward toward the tangent Cross(right, normal).
        // At 60 fps each call covers about 13% and 20% of the remaining turn.
        Vector3 rotateUp = Vector3.Lerp(animal.transform.up, raycastHit.normal, Time.deltaTime * 8);
        Vector3 rotateForward = Vector3.Lerp(transform.forward,
                                                Vector3.Cross(transform.right, raycastHit.normal),
                                                Time.deltaTime * 12);
        animal.transform.LookAt(animal.transform.position + rotateForward, rotateUp);
        if (buttonFall != null) {
            // Shows the fall button on surfaces steeper than fallOffButtonShowAngle, such as a 90°
            // wall against the default of 45, and hides it on flatter ones.
            float degree = Vector3.Angle(raycastHit.normal, Vector3.up);
            if (degree > fallOffButtonShowAngle)
                buttonFall.SetActive(true);
            else
                buttonFall.SetActive(false);
        }
    }

    public void FallOff() {
        if (!falling)
            fallCoroutine = StartCoroutine(FallCoroutine());
    }

    public override void AnimalOnCollisionStay(Collision col) {
        // Any contact ends a fall. Stopping the coroutine skips its own cleanup, so gravity is
        // switched off here as well.
        falling = false;
        if (fallCoroutine != null)
            StopCoroutine(fallCoroutine);
        
        animal.rb.useGravity = false;
    }

    IEnumerator FallCoroutine() {
        buttonFall.SetActive(false);
        falling = true;
        // Lifts the animal 0.2 along its own up before gravity is enabled.
        animal.transform.Translate(Vector3.up * 0.2f);

        animal.transform.eulerAngles = animal.transform.eulerAngles.Y();
        animal.rb.useGravity = true;

        while (true) {
            if (falling) {
                animal.transform.eulerAngles = animal.transform.eulerAngles.YZ();
            } else {
                break;
            }

            yield return 0;
        }

        animal.rb.useGravity = false;
        yield break;
    }

    protected override void OnDeactivate() {
        base.OnDeactivate();
        if (playerAbility) {
            buttonFall.SetActive(false);
        }
    }

    protected override void OnActivate() {
        base.OnActivate();
        if (playerAbility) {
            buttonFall.SetActive(true);
        }
    }
}
