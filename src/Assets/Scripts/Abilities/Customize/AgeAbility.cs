/*
 * Sets the animal's size by age: SetCustom switches the shown variant and scales the model by the
 * chosen Age, and Grow steps to the next age.
 */
using System.Collections.Generic;
using UnityEngine;

//возраст животного
public class AgeAbility : CustomizeAbillity
{
	public List<Age> ages;

	public override void AbilityStart()
	{
		base.AbilityStart();

		//в игре применяем возраст, выбранный в магазине
		if (playerAbility && !inMenu)
			SetCustom(PlayerPrefs.GetInt("Customizable_" + GetType() + "_selected"));
	}

	public override void SetCustom(int index)
	{
		base.SetCustom(index);
		animal.transform.localScale = Vector3.one * ages[index].scale;
	}

	public void Grow()
	{
		SetCustom(selected + 1);
	}
}
