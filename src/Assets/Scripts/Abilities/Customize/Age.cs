using UnityEngine;

//возраст (ассет, общий для AgesShop и AgeAbility)
public class Age : ScriptableObject
{
	public float scale = 1;
}
