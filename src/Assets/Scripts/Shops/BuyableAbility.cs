/*
 * Shop entry for an ability bought once, linked to the player's ability through its full type
 * name.
 */
using UnityEngine;
using UnityEngine.UI;

//покупаемая абилка
public class BuyableAbility : MonoBehaviour
{
    public string abilityTypeName;

    public Ability ability;

    //кнопка покупки
    public GameObject buyButton;

    //лейбл с ценой
    public Text priceText;

    //Цена
    public int price;

    public bool bought;

    void OnValidate()
    {
        if (ability != null)
        {
            // In the editor, records the assigned ability's type name for Awake to match at
            // runtime.
            abilityTypeName = ability.GetType().FullName;
        }
    }

    public void Awake()
    {
        // Takes the first of the player's abilities whose full type name matches exactly; if none
        // matches, the assigned reference stays.
        foreach (Ability ability in Player.Instance.abilities)
        {
            string customName = ability.GetType().FullName;
            if (string.Equals(customName , abilityTypeName))
            {
                this.ability = ability;
                break;
            }
        }
    }
}
