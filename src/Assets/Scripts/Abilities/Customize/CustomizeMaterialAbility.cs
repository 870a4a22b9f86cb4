/*
 * Skins an animal: SetCustom also puts the chosen material on every listed renderer. The player's
 * animal starts with the skin saved as selectedSkin, which SkinsShop writes.
 */
using UnityEngine;

//скин: материал модели
public class CustomizeMaterialAbility : CustomizeAbillity
{
	public Material[] materials;
	public Renderer[] renderers;
	public GameObject[] additionals;

	public override void AbilityStart()
	{
		base.AbilityStart();

		if (playerAbility)
			SetCustom(PlayerPrefs.GetInt("selectedSkin"));
	}

	public override void SetCustom(int index)
	{
		base.SetCustom(index);
		foreach (Renderer r in renderers)
		{
			r.material = materials[index];
		}
	}

	public void ClearAdiitionals()
	{
		foreach (GameObject additional in additionals)
		{
			additional.SetActive(false);
		}
	}
}
