/*
 * Shop entry that shows one age on a mannequin. When no AgeAbility is set, it takes the
 * mannequin's main customisation as one. It then selects the given age by its index in that
 * ability's list and shows the age's name.
 */
using UnityEngine;
using UnityEngine.UI;

//элемент выбора возраста
public class AgesShopItem : ShopItem
{
    public Text ageName;

    public Text descriptionText;

    public AgeAbility ageAbility;
    
    public AgesShop shop;

    //устанавливает данные и состояние иконки
    public void SetAge(AgesShop.AgeItem ageItem)
    {
        if (ageAbility == null)
        {
            this.ageAbility = mannequin.mainCustomize as AgeAbility;
        }

        this.ageAbility.SetCustom(this.ageAbility.ages.IndexOf(ageItem.age));
        ageName.text = ageItem.age.name;
    }
}
