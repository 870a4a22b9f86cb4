/*
 * PerformClick uses BroadcastMessage to call the method named clickFunction ("Click" by default)
 * on clickObject and its children.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ClickBehaviour : MonoBehaviour {

	public GameObject clickObject;
	public string clickFunction = "Click";

	void Start(){
		
	}

	public void PerformClick(){
		clickObject.BroadcastMessage(clickFunction);
	}

	void Update(){
		
	}

}
