using UnityEngine;

//детёныш: живёт дома, без еды умирает, после трёх кормлений вырастает
public class ChildAbility : PassiveAbility
{
	public Transform home;
	public Animal parentFemale;
	public MakeChildAbility parent;
	public float childsBirthTime;
	public float starveTime = 60;
	public float feedDistance = 1;
	public float growScale = 2;

	public override void AbilityStart()
	{
		base.AbilityStart();

		childsBirthTime = Time.time;
	}

	public override void Act()
	{
		base.Act();

		if (parent == null) return;

		if (home != null)
			GetAbility<PathFindAbility>().target = home;

		//еда, принесённая к детёнышу, кормит всех
		foreach (Food food in FindObjectsOfType<Food>())
		{
			if (food.CompareTag("food") && Vector3.Distance(food.transform.position, animal.transform.position) < feedDistance)
			{
				//еда уничтожится в конце кадра: другой детёныш её уже не найдёт
				food.tag = "Untagged";
				Destroy(food.gameObject);
				parent.Fed();
				return;
			}
		}

		float left = 1 - (Time.time - childsBirthTime) / starveTime;
		if (parent.playerAbility)
			parent.childsTimerBar.FillAmount = left;

		if (left <= 0)
			parent.AllDie();
	}

	//вырос: больше не детёныш
	public void GrowUp()
	{
		if (!active) return;
		AddDeactivator(this);

		animal.transform.localScale *= growScale;
		if (GamePrefabs.Instance.childGrowUpParticles != null)
			Instantiate(GamePrefabs.Instance.childGrowUpParticles, animal.transform.position, Quaternion.identity);
	}

	//вырос или погиб: детёныш больше не мешает рожать
	protected override void OnDeactivate()
	{
		base.OnDeactivate();
		if (parent != null) parent.RemoveDeactivator(this);
	}
}
