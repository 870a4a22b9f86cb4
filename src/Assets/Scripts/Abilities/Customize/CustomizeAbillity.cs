/*
 * Keeps the chosen variant visible and the others hidden; an index outside customs hides all of
 * them.
 */
using UnityEngine;

//кастомизация: включает выбранный вариант
public class CustomizeAbillity : Ability
{
	public GameObject[] customs;
	public int selected;

	public virtual void SetCustom(int index)
	{
		selected = index;
		for (int i = 0; i < customs.Length; i++)
		{
			customs[i].SetActive(i == index);
		}
	}
}
