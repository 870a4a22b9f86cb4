/*
 * When a neutral Animal enters this trigger, a coroutine halves its movement speed, deals 10
 * damage per second for up to five seconds and keeps the audio playing. Speed comes back by
 * doubling the multiplier when the coroutine times out or the animal leaves. A new neutral entrant
 * stops the running attack first.
 */
using System.Collections;
using UnityEngine;

public class Spray : MonoBehaviour {

	Animal animal;
	MoveAbility moveAbility;
	Health health;
	public AudioSource audio;
	Coroutine attackCoroutine;

	void Start(){
		audio.volume = 10;
	}

	void Update(){

		if(animal != null){

		}

	}

	void OnTriggerEnter(Collider col){

		animal = col.GetComponent<Animal>();
		
		if(animal != null && animal.side == Animal.Side.Neutral){
			// The doubling undoes the 0.5 applied at coroutine start, and it must come before the
			// next line because moveAbility still points to the previous animal here.
			if(attackCoroutine != null) { StopCoroutine(attackCoroutine); moveAbility.speedMultiplyer *= 2; }
			moveAbility = animal.GetAbility<MoveAbility>();
			health = animal.GetAbility<Health>();
			attackCoroutine = StartCoroutine(AttackCoroutine(5));
		}
		else animal = null;
	}

	void OnTriggerExit(Collider col){

		Animal _animal = col.GetComponent<Animal>();
		if(animal != null && _animal == animal){
			animal = null;
			audio.Stop();
			if(attackCoroutine != null) { StopCoroutine(attackCoroutine); moveAbility.speedMultiplyer *= 2; attackCoroutine = null; }
		}

	}

	IEnumerator AttackCoroutine(float duration){

		moveAbility.speedMultiplyer *= .5f;
		float endTime = Time.time + duration;

		while(endTime > Time.time){

			// Damage is 10 per second of frame time; for example, a 0.02 s frame deals 0.2.
			health.ApplyDamage(Time.deltaTime * 10, true, false);
			if(audio.isPlaying == false) audio.Play();
			yield return 0;

		}

		// This line runs only on timeout, and clearing the handle keeps OnTriggerExit from
		// doubling the speed a second time.
		moveAbility.speedMultiplyer *= 2;
		attackCoroutine = null;

	}

}
