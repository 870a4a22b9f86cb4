/*
 * Lets callers use the same SetBool and SetTrigger calls whether the character has an Animator or
 * a legacy Animation. With an Animator the calls pass straight through. Otherwise the name selects
 * a CharacterAction, which cross-fades its clip and broadcasts its events. The clip plays at once
 * if the action may interrupt and the current action need not finish, and is queued otherwise.
 * Update switches currentAction to the action matching animation.clip once the tracked clip stops
 * playing.
 */
using System;
using UnityEngine;

[Serializable]
public class CharacterAction{

	public string name;
	public string animationName;
	public bool interrupt;
	public bool mustEnd;
	public AnimationEvent[] events;
	public float speed = 1;
	public float blendTime;

	public void Act(){
		
		// Each event's method is sent to its GameObject and children as soon as Act runs.
		foreach(AnimationEvent animEvent in this.events){
			animEvent.go.BroadcastMessage(animEvent.functionName);
		}
	}

	[Serializable]
	public class AnimationEvent{
		public GameObject go;
		public string functionName;
		public float delay;
	}

}

public class AnimationsHelper : MonoBehaviour {

	public new Animator animator;
	public new Animation animation;
	public GameObject target;
	
	//Animations (only for animation not animator controller)
	public CharacterAction[] actions;
	public CharacterAction currentAction;

	void Awake(){

		// Both searches cover this object and its children; when both components exist, target is
		// taken from the Animator.
		animator = this.GetComponentInChildren<Animator>();
		animation = this.GetComponentInChildren<Animation>();
	    
		if(animator != null)
			target = animator.gameObject;
		else if(animation != null)
			target = animation.gameObject;

	}
	
	void Update () {
		
		// Applies only to the legacy path: once the tracked clip stops, the first action whose
		// animationName matches animation.clip becomes current.
		if(animator == null && !animation.IsPlaying(currentAction.animationName)){

			foreach(CharacterAction action in actions){
				if(action.animationName == animation.clip.name){
					currentAction = action;
					break;
				}
			}

		}
	}

	public void SetBool(string _name, bool value){
		// Without an Animator, value is dropped and only the name selects an action.
		if(animator != null) animator.SetBool(_name, value);
		else ApplyAction(_name);
	}

	public void SetTrigger(string _name){
		if(animator != null) animator.SetTrigger(_name);
		else ApplyAction(_name);
	}
	
	void ApplyAction(string _name){
		for (int i = 0; i < actions.Length; i++) {

			// The first action with a matching name is used, and an unknown name does nothing.
			if(actions[i].name == _name){
				bool played = PlayAnimation(actions[i]);
				// Events fire whether the clip started now or was queued, but currentAction
				// changes only when it started now.
				actions[i].Act();
				if(played)
					currentAction = actions[i];
				break;
			}
		}
	}

	//Play the animation if it's possible
	bool PlayAnimation(CharacterAction action){

		//Set target
		foreach(CharacterAction.AnimationEvent animEvent in action.events){
			// Events with no target get the Animation's GameObject written into the action, so
			// later calls keep it.
			if(animEvent.go == null) animEvent.go = animation.gameObject;
		}
		
		if(action.interrupt && currentAction.mustEnd == false){
			// Speed is set only when the clip plays at once; a queued clip keeps its existing
			// speed.
			animation[action.animationName].speed = action.speed;
			animation.CrossFade(action.animationName, action.blendTime);
			return true;
		}
		else {
			animation.CrossFadeQueued(action.animationName, action.blendTime);
			return false;
		}
	}

}
