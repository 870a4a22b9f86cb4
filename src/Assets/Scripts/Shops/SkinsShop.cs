/*
 * Sells and selects player skins, keeping them in PlayerPrefs. Awake loads the selected index and
 * which skins are bought, and the first skin is always owned. Initialize runs once: it binds each
 * child SkinShopItem to the skin at the same index and dresses the item's mannequin in it.
 * SelectSkin charges through GameManager.Buy only for an unbought skin. It then saves the choice,
 * refreshes the abilities shop and reskins the player.
 */
using System;
using LANRIDOR;
using UnityEngine;

//магазин скинов
public class SkinsShop : ShopPanel
{
    private static SkinsShop instance;
    public static SkinsShop Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<SkinsShop>();
            }
            return instance;
        }
    }

    public Skin[] skins;

    //выбранный скин
    public int selectedSkin;

    SkinShopItem[] items;

    void Awake()
    {
        selectedSkin = PlayerPrefs.GetInt("selectedSkin");
        for (int i = 0; i < skins.Length; i++)
        {
            // Skin 0 is free; every other skin reads its own key, so skins[2] reads
            // "Skin_2_bought".
            skins[i].bought = i == 0 || PlayerPrefs.GetInt("Skin_" + i + "_bought") != 0;
        }
    }

    public override void Initialize()
    {
        if (!initialized)
        {
            initialized = true;

            items = GetComponentsInChildren<SkinShopItem>(true);
            // Items and skins pair by position, so there must be at least as many skins as items.
            for (int i = 0; i < items.Length; i++)
            {
                items[i].shop = this;
                items[i].index = i;
                items[i].skin = skins[i];
                items[i].Initialize();
                items[i].mannequin.GetAbility<CustomizeMaterialAbility>().SetCustom(i);
            }
        }
    }

    //выбор скина: покупаем, если ещё не куплен
    public void SelectSkin(int index)
    {
        Skin skin = skins[index];

        if (!skin.bought)
        {
            if (!GameManager.Instance.Buy(skin.price))
                return;

            skin.bought = true;
            items[index].Bought = true;
            PlayerPrefs.SetInt("Skin_" + index + "_bought", 1);
        }

        selectedSkin = index;
        PlayerPrefs.SetInt("selectedSkin", index);
        AbilitiesShop.Instance.OnOpen();
        Player.Instance.GetAbility<CustomizeMaterialAbility>().SetCustom(index);
    }

    [Serializable]
    public class Skin
    {
        public string name;
        public string description;
        public int price;
        public bool bought;

        //уровни абилок, с которых начинается и до которых улучшается скин
        public int minValue;
        public int maxValue;
    }
}
