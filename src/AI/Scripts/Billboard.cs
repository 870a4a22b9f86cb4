/*
 * Each LateUpdate turns the object toward the main camera and rescales it by its depth in front of
 * the camera, so it keeps a roughly steady on-screen size that is multiplied by size.
 */
using UnityEngine;

public class Billboard : MonoBehaviour {

	private Camera cam;
	public float size = 1;

	void Start(){
		cam = Camera.main;
	}

	void LateUpdate () {

		// The camera is looked up again if the cached reference has gone missing.
		if(cam == null) cam = Camera.main;
		transform.LookAt(cam.transform, cam.transform.up);
		transform.localScale = Vector3.one * CalculateGizmoScale(transform.position) * size;
		Vector3 euler = transform.localRotation.eulerAngles;
		transform.localRotation = Quaternion.Euler(euler);

	}

	float CalculateGizmoScale (Vector3 pos)
	{
		// dot is depth along the camera's forward axis rather than straight-line distance, so a
		// point behind the camera gives a negative value, which Max raises to 0.0001.
		float dot = Vector3.Dot(pos - cam.transform.position, cam.transform.forward);
		var p = cam.pixelWidth;
		var q = cam.pixelHeight;
		float pixelRatio = Mathf.Sqrt(p * p + q * q) * Mathf.Tan(cam.fieldOfView * Mathf.Deg2Rad);		
		return Mathf.Max(0.0001f, dot / pixelRatio * 100);
	}

}
