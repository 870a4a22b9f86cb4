/*
 * Gathers allies around the player's animal. On start outside the menu it respawns as many random
 * ally bots as PlayerPrefs saved. After that, each living animal that reaches the trigger collider
 * and is not yet an ally or a child is made to follow. Follow sets the ally's side and path target
 * to this animal and records it. Only CheckItem raises and saves the count, so respawned bots are
 * not counted twice.
 */
using System.Collections.Generic;
using UnityEngine;

//сбор союзников: союзные боты рядом начинают следовать
public class GetAllysAbility : Ability
{
	public PlayerTriggerCollider triggerCollider;

	public List<AllyAbility> allies;
	public int alliesCount;

	public override void AbilityStart()
	{
		base.AbilityStart();

		if (inMenu) return;

		triggerCollider.itemCheckers.Add(this);

		//возвращаем сохранённых союзников
		alliesCount = PlayerPrefs.GetInt("alliesCount");
		for (int i = 0; i < alliesCount; i++)
		{
			GameObject bot = Instantiate(GamePrefabs.Instance.allys.RandomItem(), animal.transform.position.RandomizeXZ(1), Quaternion.identity);
			Follow(bot.GetComponent<Animal>().GetAbility<AllyAbility>());
		}
	}

	//только набранные союзники считаются (детёныши следуют без этого)
	void Follow(AllyAbility ally)
	{
		ally.SetAlly(animal);
		ally.isAlly = true;
		allies.Add(ally);
	}

	public override bool CheckItem(GameObject item)
	{
		Animal a = item.GetComponent<Animal>();
		if (a == null) return false;

		AllyAbility ally = a.GetAbility<AllyAbility>();
		if (ally == null || ally.isAlly || a.GetAbility<ChildAbility>() != null || a.GetAbility<Health>().Value == 0) return false;

		Follow(ally);
		alliesCount++;
		PlayerPrefs.SetInt("alliesCount", alliesCount);
		return true;
	}
}
