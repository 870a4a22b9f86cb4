/*
 * Moves this object toward a target on each physics step. When wall clipping is on, it stops short
 * of walls found by a sphere cast from wallClipStartPos toward the target. With damping on,
 * position and rotation are eased with Lerp. A ratio of this object's distance from
 * wallClipStartPos to the start-to-target distance drives both the rotation blend and the alpha of
 * the cached materials. SetTransparency only works on materials that UpdateMaterials has
 * collected, which OnEnable does.
 */
using UnityEngine;
using System.Collections.Generic;

public class SmoothFollow : MonoBehaviour {

	[SerializeField]
	public Transform target;
	[SerializeField]
	public float positionDamping;
	[SerializeField]
	public float rotationDamping;
	public bool useDamping = true;
	
	[Header ("WallClip")]
	public bool useWallClip;
	public LayerMask wallClipMask;
	public float sphereCastRadius = .3f;
	public Transform wallClipStartPos;
	public Renderer[] transparentRenderers;
	public AnimationCurve transparencyByDistanceCurve;
	public List<Material> materials;
	
	void OnEnable(){
		UpdateMaterials();
	}
	
	void FixedUpdate () {
		
		//Не назначена цель слежения
		if (!target)
		{
			Debug.LogError("There is no target!");
			return;
		}
		
		// The goal is the target itself unless wall clipping replaces it with a point nearer the
		// start.
		Vector3 worldPosition = target.position;
		
		//Если активирован wallclip
		if(useWallClip){
			worldPosition = WallClipPosition();
		}
		
		//Если присутствует затухание у перемещения камеры
		if(useDamping)
		{
			//Вычисляет позицию
			worldPosition = Vector3.Lerp(transform.position, worldPosition, Time.deltaTime * positionDamping);
			transform.position = worldPosition;
			
			//Вычисляет насколько близко расстояние между камерой и её целью
			float distanceToPlayer =  (transform.position - wallClipStartPos.position).magnitude / (wallClipStartPos.position - target.position).magnitude;
			SetTransparency(transparencyByDistanceCurve.Evaluate(distanceToPlayer));
			// The blend runs from the start point's rotation at ratio 0 to the target's rotation
			// at ratio 1, and ratios above 1 are clamped.
			Quaternion worldRotation = Quaternion.Lerp(wallClipStartPos.rotation, target.rotation, distanceToPlayer);
			transform.rotation = Quaternion.Lerp(transform.rotation, worldRotation, Time.deltaTime * rotationDamping);
		}
		 
		//Если затухание перемещения камеры отсутствует
		else
		{
			// On this path no transparency or rotation blend is applied.
			transform.Set(target, false, false);
		}
	}
	
	Vector3 WallClipPosition(){
		RaycastHit hit;
		Vector3 direction = target.position - wallClipStartPos.position;// Направление приведения
		// The ray begins one radius behind wallClipStartPos so that a wall touching the start
		// point is still hit, and the cast length adds that radius back.
		Ray ray = new Ray(wallClipStartPos.position - direction.normalized * sphereCastRadius, direction);
		if (Physics.SphereCast(ray, sphereCastRadius, out hit, direction.magnitude + sphereCastRadius, wallClipMask, QueryTriggerInteraction.Ignore))
		{
			// For example, with radius 0.3 and hit.distance 3, the result lies 3 - 1.8 = 1.2 units
			// from the start along the direction.
			return wallClipStartPos.position + direction.normalized * (hit.distance - sphereCastRadius * 6);
		}
		else
			return target.position;
	}

	public void UpdateMaterials(){
		// Renderer.material gives each renderer its own material instance, so alpha changes reach
		// only these renderers.
		materials = new List<Material>();
		foreach (Renderer r in transparentRenderers) materials.Add(r.material);
	}

	void SetTransparency(float transparency){
		foreach (Material m in materials) { Color c = m.color; c.a = transparency; m.color = c; }
	}
}
