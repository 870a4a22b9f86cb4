using System;
using LANRIDOR;
using UnityEngine;

//магазин возрастов
public class AgesShop : ShopPanel
{
    private static AgesShop instance;
    public static AgesShop Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<AgesShop>();
            }
            return instance;
        }
    }

    [HideInInspector]
    public string customizeName;

    //абилка, вложенная в возрастать
    public AgeAbility ageAbility;

    //массив из горизонтально позиционированных ageShopItem
    public AgesShopItem[] ageShopItems;

    //массив из возрастов, вложенных в абилку
    public AgeItem[] ageItems;

    //выбранный возраст
    [HideInInspector]
    public int selectedAge;

    void OnValidate()
    { 
        if (ageAbility != null)
        {
            customizeName = ageAbility.GetType().FullName;
        }
    }

    public override void Initialize()
    {
        if (!initialized)
        {
            FindCustomize();

            //загружаем настройки пользователя
            LoadPlayerPrefs();

            for (int i = 0; i < ageShopItems.Length; i++)
            {
                ageShopItems[i].shop = this;
                Mannequin.CreateMannequin(ageShopItems[i]);
                CustomizeAbillity[] cust = ageShopItems[i].GetComponentsInChildren<CustomizeAbillity>(true);
                foreach (CustomizeAbillity c in cust)
                {
                    if (c.GetType().ToString().Equals(customizeName))
                    {
                        ageShopItems[i].mannequin.mainCustomize = c;
                        c.SetCustom(0);
                    }
                }
            }
            
            //применяем выбор игрока
            ageAbility.SetCustom(selectedAge);
            initialized = true;
        }
    }

    //апгрейд возраста
    public void UpgradeAge()
    {
        int nextAge = selectedAge;

        // переходим на первый элемент если вышли за массив, иначе переходим вперёд в массиве
        if (nextAge >= ageItems.Length - 1)
            nextAge = -1;
        nextAge++;

        //если возраст куплен, то переводим курсор на него
        if (ageItems[nextAge].bought)
        {
            selectedAge = nextAge;
            ageAbility.SetCustom(nextAge);
        }
        else
        {
            if (BuyCustom(nextAge))
            {
                ageItems[nextAge].bought = true;
                ageAbility.Grow();
                selectedAge = nextAge;
            }
        }
        SavePlayerPrefs();
        OnOpen();
    }

    public virtual bool BuyCustom(int index)
    {
        AgeItem ageItem = ageItems[index];

        if(!ageItem.bought)
        {
            if (GameManager.Instance.Buy(ageItem.price))
            {
                ageItem.bought = true;
                return true;
            }
        }
        return false; 
    }

    public override void OnOpen()
    {
        base.OnOpen();

        //применяем кастомизации из ageItems к ageShopItems
        for (int i = 0; i < ageShopItems.Length; i++)
        {
            int customInded = selectedAge + i;

            if (customInded >= ageItems.Length)
                customInded -= ageItems.Length;
            
                ageShopItems[i].SetAge(ageItems[customInded]);
        }
    }

    //сохраняем имя абилки, выбранный возраст и купленные возрасты в типы PlayerPrefs
    void SavePlayerPrefs()
    {
        PlayerPrefs.SetInt("Customizable_" + ageAbility.GetType() + "_selected", selectedAge);

        for (int i = 1; i < ageItems.Length; i++)
        {
            PlayerPrefs.SetInt("Customizable_" + ageAbility.GetType() + "_" + i + "_bought", ageItems[i].bought == false ? 0 : 1);
        }
    }

    //загружаем имя абилки, выбранный возраст и купленные возрасты из типов PlayerPrefs
    void LoadPlayerPrefs()
    {
        selectedAge = ageAbility.selected = PlayerPrefs.GetInt("Customizable_" + ageAbility.GetType() + "_selected");
        ageItems[0].bought = true;
        for (int i = 1; i < ageItems.Length; i++)
        {
            ageItems[i].bought = PlayerPrefs.GetInt("Customizable_" + ageAbility.GetType() + "_" + i + "_bought") != 0;
        }
    }

    //ищем абилку по имени
    void FindCustomize()
    {
        foreach (Ability ability in Player.Instance.abilities)
        {
            string customName = ability.GetType().FullName;
            if (string.Equals(customName , customizeName))
            {
                ageAbility = ability as AgeAbility;
                break;
            }
        }
    }

    //класс для хранения информации о кастомизации
    [Serializable]
    public class AgeItem
    {
        //стадия
        public Age age;

        //рыночная цена
        public int price;

        //куплено ли
        public bool bought;

        public string description;
    }
}
