using UnityEngine;
using UnityEngine.UI;

//элемент выбора скина
public class SkinShopItem : ShopItem
{
    //поля для картинки, цены, имени скина
    public Text priceText;
    
    public Text stateText;
    
    public Text skinName;
    
    public Text descriptionText;

    public int price;
    //индекс скина в списке скинов
    public int index;

    public SkinsShop.Skin skin;
    
    //есть ли скин в инвентаре
    public bool Bought { 
        set { 
            priceText.gameObject.SetActive(!value);
            stateText.gameObject.SetActive(value);         
        }
    }

    void Start()
    {
        Initialize();
    }

    public override void Initialize()
    {
        if (!initialized)
        {
            base.Initialize();

            priceText.text = skin.price.ToString();
            Bought = index == 0 || skin.bought;
            skinName.text = skin.name;
            descriptionText.text = skin.description;
        }
    }

    //выбор скина
    public void Select()
    {
        shop.SelectSkin(index);
    }

    public SkinsShop shop;
}
