/*
 * Each Act steers straight toward target, giving a unit moveDirection, or zero once within
 * stopDistance or when there is no target.
 */
using UnityEngine;

//поиск пути: навигационной сетки нет, идём прямо к цели
public class PathFindAbility : PassiveAbility
{
	public Transform target;
	public float stopDistance = 1;
	public Vector3 moveDirection;

	public bool TargetReached { get; private set; }

	public override void Act()
	{
		base.Act();

		if (target == null)
		{
			moveDirection = Vector3.zero;
			return;
		}

		Vector3 direction = target.position - animal.transform.position;
		// Height is dropped, so a target 3 up and 1 ahead counts as 1 away.
		direction.y = 0;
		TargetReached = direction.magnitude <= stopDistance;
		moveDirection = TargetReached ? Vector3.zero : direction.normalized;
	}
}
