/*
 * On Awake, statically batches the meshes under this GameObject, with the GameObject as the root.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AwakeBatch : MonoBehaviour {

	void Awake(){
		StaticBatchingUtility.Combine(this.gameObject);
	}
	
}
