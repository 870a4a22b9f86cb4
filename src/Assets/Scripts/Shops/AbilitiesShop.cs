/*
 * Upgrade shop for the player's abilities. It stores each ability's level and bought flag in
 * PlayerPrefs per selected skin. Initialize runs once: it binds the child UpgradableAbility items,
 * collects the BuyableAbility items and loads their state, and OnOpen reloads the skin and that
 * state each time the panel opens. Upgrade charges the next level's price, raises the level and
 * saves, while UpdateScreen redraws bars and prices every frame. With baseUpgrade set, levels run
 * from the skin's minValue to its maxValue, and only the part above minValue is stored.
 */
using LANRIDOR;
using UnityEngine;
using UnityEngine.UI;

//Магазин абилок
public class AbilitiesShop : ShopPanel
{
    private static AbilitiesShop instance;
    /// <summary>
    /// Looked up in the scene on first use; stays null if no shop exists.
    /// </summary>
    public static AbilitiesShop Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<AbilitiesShop>();
            }
            return instance;
        }

    }

    public bool baseUpgrade = false;

    //улучшаемые абилки
    private BuyableAbility[] buyableAbilities;
    private UpgradableAbility[] upgradableAbilities;

    SkinsShop.Skin skin;
    int selectedSkin;

    public override void OnOpen()
    {
        // Before Initialize the arrays are unset, so opening does nothing.
        if (!initialized)
            return;

        //получааем текущий скин
        SkinsShop skinShop = SkinsShop.Instance;
        
        if(skinShop == null){
            Debug.LogError("Магазин скинов не инициализировался!");
        }
        selectedSkin = skinShop.selectedSkin;
        skin = skinShop.skins[selectedSkin];
        
        LoadPlayerPrefs();

        UpdateScreen();
    }

    //инициализация, загрузка префов
    public override void Initialize()
    {
        if (!initialized)
        {
            initialized = true;

            // Inactive children are included. Each item learns its index, which Upgrade uses to
            // find it in this array. Awake is called directly so an item is bound even on an
            // inactive object, which Unity does not wake.
            upgradableAbilities = GetComponentsInChildren<UpgradableAbility>(true);
            for (int i = 0; i < upgradableAbilities.Length; i++)
            {
                upgradableAbilities[i].shop = this;
                upgradableAbilities[i].index = i;
                upgradableAbilities[i].Awake();
            }

            buyableAbilities = GetComponentsInChildren<BuyableAbility>(true);

            //получааем текущий скин
            SkinsShop skinShop = SkinsShop.Instance;

            selectedSkin = skinShop.selectedSkin;
            skin = skinShop.skins[selectedSkin];

            LoadPlayerPrefs();
        }
    }

    private string AbilityName(Ability ability, int skin){
        if(ability == null){
            Debug.LogError("В магазине лишняя абилка!");
        }
        // Keys look like Ability_<type full name>_skin<n>, for example Ability_Health_skin2, and
        // the caller adds a suffix.
        string str = "Ability_" + ability.GetType().FullName + "_skin" + (skin);
        return str;
    }

    //загружает PlayerPrefs
    void LoadPlayerPrefs()
    {
        // Example: with baseUpgrade, minValue 3 and a stored 2 give level 5, and a missing key
        // reads as 0, giving level 3.
        int baseLevels = baseUpgrade ? skin.minValue : 0;

        foreach (UpgradableAbility upgradableAbility in upgradableAbilities)
        {
            if (upgradableAbility.ability == null)
            {
                // Rebinds items whose ability was not found during Initialize.
                upgradableAbility.Awake();
            }
            int levelFromPrefs = PlayerPrefs.GetInt(AbilityName(upgradableAbility.ability, selectedSkin) + "_level");

            //то есть в PlayerPrefs хранится уровень с учётом такого, с которого нужно начинать с текущим скином
            upgradableAbility.ability.level = levelFromPrefs + baseLevels;
            upgradableAbility.ability.UpdateLevel();

            StatAbility statAbility = upgradableAbility.ability as StatAbility;

            if(statAbility != null)
            {
                // Refills the stat to its new maximum after the level change.
                statAbility.UpdateToMaxValue();
            }
        }

        foreach (BuyableAbility buyableAbility in buyableAbilities)
        {
            buyableAbility.bought = PlayerPrefs.GetInt(AbilityName(buyableAbility.ability, selectedSkin) + "_bought") != 0;

            if (!buyableAbility.bought)
            {
                // Unbought abilities are kept off, with the shop as the deactivator key.
                buyableAbility.ability.AddDeactivator(this);
            }
        }
    }

    void SavePlayerPrefs()
    {
        int maxBaseLevel = baseUpgrade ? skin.minValue : 0;

        foreach (UpgradableAbility upgradableAbility in upgradableAbilities)
        {
            // Reverse of the load: level 5 with minValue 3 is stored as 2.
            PlayerPrefs.SetInt(AbilityName(upgradableAbility.ability, selectedSkin) + "_level", upgradableAbility.ability.level - maxBaseLevel);
        }

        foreach (BuyableAbility buyableAbility in buyableAbilities)
        {
            PlayerPrefs.SetInt(AbilityName(buyableAbility.ability, selectedSkin) + "_bought", buyableAbility.bought == false ? 0 : 1);
        }
    }

    //покупка улучшения абилки
    public void Upgrade(int index)
    {
        UpgradableAbility upgradableAbility = upgradableAbilities[index];
        Ability ability = upgradableAbility.ability;

        // The cap is the skin's maxValue in base mode and the price list length otherwise. Prices
        // are indexed by absolute level, so in base mode the list needs maxValue entries.
        if (ability.level < (baseUpgrade ? skin.maxValue : upgradableAbility.levelsPrices.Length))
        {

            //индекс следующего уровня
            int nextLevelIndex = ability.level;

            //отнимаем стоимость улучшения, если смогли, то апгрейдим абилку
            if (GameManager.Instance.Buy(upgradableAbility.levelsPrices[nextLevelIndex]))
            {
                // Shows an interstitial of the upgrade type after a successful purchase.
                GBNHZshow.Instance.Show (LANRIDORAdmobShow.INTERSTITIAL_TYPE.UPGRADE);
                
                ability.level++;
                ability.UpdateLevel();

                StatAbility statAbility = ability as StatAbility;
                if (statAbility != null)
                {
                    statAbility.UpdateToMaxValue();
                }

                if (LANRIDORFlurry.Instance) {
                    // Reports the upgrade with the ability name and new level when that singleton
                    // exists.
                    LANRIDORFlurry.Instance.pSetEventNameKeyVal ("Upgrade", ability.name, ability.level.ToString());
                }
                
                // Saves every item, not just the upgraded one.
                SavePlayerPrefs();
            }

        }
        
        UpdateScreen();
    }

    void Update()
    {
        // Redrawn every frame so buttons and prices follow level changes made elsewhere.
        UpdateScreen();
    }

    //обновление цен при включении окна и при обновлении (уровне игрока)
    void UpdateScreen()
    {
        foreach (UpgradableAbility upgradableAbility in upgradableAbilities)
        {
            Ability ability = upgradableAbility.ability;

            upgradableAbility.bar.Fill = ability.level;

            upgradableAbility.bar.MaxValue = baseUpgrade ? skin.maxValue : upgradableAbility.levelsPrices.Length;

            // At the cap the buy button and price are hidden. Otherwise the shown price is for the
            // next level, the same index Upgrade charges.
            if (ability.level >= (baseUpgrade ? skin.maxValue : upgradableAbility.levelsPrices.Length))
            {
                upgradableAbility.buyButton.SetActive(false);
                upgradableAbility.priceText.gameObject.SetActive(false);
            }
            else
            {
                upgradableAbility.buyButton.SetActive(true);
                upgradableAbility.priceText.gameObject.SetActive(true);
                upgradableAbility.priceText.text = upgradableAbility.levelsPrices[ability.level].ToString();
            }
        }
    }
}
