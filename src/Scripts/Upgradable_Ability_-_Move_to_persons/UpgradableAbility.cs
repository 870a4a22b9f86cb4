/*
 * Links a shop entry to one of the player's abilities by type name. The editor records the
 * assigned ability's full type name, and Awake resolves it to the live ability on Player.Instance
 * before initializing the bar.
 */
using UnityEngine;
using UnityEngine.UI;
using ExtensionMethods;

public class UpgradableAbility : MonoBehaviour {

    public string abilityTypeName;
    public Ability ability;
    public GameObject buyButton;
    public int[] levelsPrices;
    public Bar bar;
    public Text priceText;

    [HideInInspector]
    public int index;
    [HideInInspector]
    public AbilitiesShop shop;

    private void OnValidate() {
        if (ability != null)
            abilityTypeName = ability.GetType().FullName;
    }

    public void Awake() {
        foreach (var a in Player.Instance.abilities) {
            if (a == null)
                continue;
            string aString = a.GetType().FullName;
            if (string.Equals(aString, abilityTypeName)) {
                ability = a;
                break;
            }
        }
        bar.Initialize();
    }

    public void Upgrade() {
        // Hands this entry's index to the shop.
        shop.Upgrade(index);
    }
}
