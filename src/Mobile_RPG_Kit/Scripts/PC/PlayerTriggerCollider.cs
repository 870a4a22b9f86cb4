/*
 * Keeps a list of objects inside this trigger and passes each enter and exit to every Ability in
 * itemCheckers.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerTriggerCollider : MonoBehaviour {

	public List<GameObject> collidedObjects;
	public List<Ability> itemCheckers;

	void OnTriggerEnter(Collider col){

		// The Contains check keeps the list free of duplicates, but the checkers are notified on
		// every enter, including repeated ones.
		if(!collidedObjects.Contains(col.gameObject)) collidedObjects.Add(col.gameObject);
		for(int i = 0; i < itemCheckers.Count; i++)
			itemCheckers[i].CheckItem(col.gameObject);

	}

	void OnTriggerExit(Collider col){

		// Remove does nothing for an object that is not in the list.
		collidedObjects.Remove(col.gameObject);
		for(int i = 0; i < itemCheckers.Count; i++)
			itemCheckers[i].UncheckItem(col.gameObject);

	}
}
