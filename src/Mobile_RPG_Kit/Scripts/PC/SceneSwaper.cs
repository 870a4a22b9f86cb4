/*
 * NextScene loads the build index after the scene that was active at Awake, and wraps to index 0
 * after the last scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneSwaper : MonoBehaviour {

	int curScene;

	void Awake(){
		curScene = SceneManager.GetActiveScene().buildIndex;
	}

	public void NextScene(){

		// For example, with 4 scenes in the build settings, index 2 loads 3 and index 3 loads 0.
		if(curScene + 1 <= SceneManager.sceneCountInBuildSettings - 1){
			SceneManager.LoadScene(curScene + 1);
		}
		else SceneManager.LoadScene(0);
		
	}

}
