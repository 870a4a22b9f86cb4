/*
 * Drives a hand toward targetPos with inverse kinematics for punch and spray attacks. AbilityStart
 * saves the authored IK weights and zeroes them. Each frame, Update eases those weights back
 * toward the saved values when the hand origin is within maxTargetDistance of targetPos, or toward
 * zero otherwise. Act starts the coroutine for the weapon's type only when none is running and the
 * target was in range at the last Update. The coroutine clears attackCoroutine when it ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RootMotion.FinalIK;

public class WeaponAttackAbility : ActiveAbility {

    public float maxTargetDistance = 1.5f;

    public Transform handTarget;
    public Transform handOriginPos;
    public Transform handOriginSprayPos;
    public Vector3 targetPos;
    public Weapon currentWeapon;
    public BipedIK ik;

    Coroutine attackCoroutine;
    float distance;

    float IKPositionWeight;
    float IKRotationWeight, IKSpineWeight, IKLookAtWeight;

    Quaternion punchRotation, sprayRotation;

    public override void AbilityStart() {
        base.AbilityStart();
        currentWeapon = animal.GetComponentInChildren<Weapon>();

        punchRotation = handTarget.localRotation;
        sprayRotation = handOriginSprayPos.localRotation;

        IKPositionWeight = ik.solvers.rightHand.IKPositionWeight;
        IKRotationWeight = ik.solvers.rightHand.IKRotationWeight;
        IKSpineWeight = ik.solvers.spine.IKPositionWeight;
        IKLookAtWeight = ik.solvers.lookAt.headWeight;

        DisableIK(1);
    }

    public override void Act() {
        base.Act();

        if (attackCoroutine == null && distance <= maxTargetDistance) {
            // Weapon types other than Punch and Spray start nothing.
            switch (currentWeapon.type) {
                case (Weapon.Type.Punch):
                    attackCoroutine = StartCoroutine(PunchAttack());
                    break;
                case (Weapon.Type.Spray):
                    attackCoroutine = StartCoroutine(SprayAttack());
                    break;
            }
        }
    }

    protected override void Update() {
        base.Update();

        distance = Vector3.Distance(handOriginPos.position, targetPos);

        if (distance <= maxTargetDistance) {
            // A Lerp by Time.deltaTime closes part of the gap each frame, about 1/60 of it at 60
            // fps, so the weights ease in and out.
            EnableIK(Time.deltaTime);
        } else {
            DisableIK(Time.deltaTime);
        }
    }

    void EnableIK(float speed) {
        ik.solvers.rightHand.IKPositionWeight = Mathf.Lerp(ik.solvers.rightHand.IKPositionWeight, IKPositionWeight, speed);
        ik.solvers.rightHand.IKRotationWeight = Mathf.Lerp(ik.solvers.rightHand.IKRotationWeight, IKRotationWeight, speed);
        ik.solvers.spine.IKPositionWeight = Mathf.Lerp(ik.solvers.spine.IKPositionWeight, IKSpineWeight, speed);
    }

    void DisableIK(float speed) {
        ik.solvers.rightHand.IKPositionWeight = Mathf.Lerp(ik.solvers.rightHand.IKPositionWeight, 0, speed);
        ik.solvers.rightHand.IKRotationWeight = Mathf.Lerp(ik.solvers.rightHand.IKRotationWeight, 0, speed);
        ik.solvers.spine.IKPositionWeight = Mathf.Lerp(ik.solvers.spine.IKPositionWeight, 0, speed);
    }

    IEnumerator PunchAttack() {
        // The target is captured once, so the punch lands where the target was when it started.
        Vector3 target = targetPos;
        animal.animator.SetTrigger("attack");
        // For about 0.2 s the blend fraction t*5 rises from 0 to 1. The hand then snaps to the
        // target, holds for 0.2 s, and returns to handOriginPos over about a second as 1-t rises.
        for (float t = 0; t <= 0.2f; t += Time.deltaTime) {
            handTarget.position = Vector3.Lerp(handTarget.position, target, t * 5);
            handTarget.localRotation = Quaternion.Lerp(handTarget.localRotation, punchRotation, t * 5);
            yield return 0;
        }

        handTarget.position = target;
        yield return new WaitForSeconds(0.2f);

        for (float t = 1; t >= 0; t -= Time.deltaTime) {
            handTarget.position = Vector3.Lerp(handTarget.position, handOriginPos.position, 1-t);
            handTarget.rotation = handOriginPos.rotation;
            yield return 0;
        }
        attackCoroutine = null;
        yield break;
    }

    IEnumerator SprayAttack() {

        for (float t = 1.4f; t >= 0; t -= Time.deltaTime) {
            // Follows targetPos for about 1.4 s, closing deltaTime*4 of the gap each frame, then
            // returns to handOriginSprayPos over about a second.
            handTarget.position = Vector3.Lerp(handTarget.position, targetPos, Time.deltaTime*4);
            yield return 0;
        }

        for (float t = 1; t >= 0; t -= Time.deltaTime) {
            handTarget.position = Vector3.Lerp(handTarget.position, handOriginSprayPos.position, 1-t);
            yield return 0;
        }
        
        attackCoroutine = null;
        yield break;
    }
}
