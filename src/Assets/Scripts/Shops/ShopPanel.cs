using UnityEngine;

//базовая панель магазина
public class ShopPanel : MonoBehaviour
{
    //флаг: была ли панель проинициализирована
    protected bool initialized;

    void OnEnable()
    {
        Initialize();
        OnOpen();
    }

    void OnDisable()
    {
        OnClose();
    }

    public virtual void Initialize()
    {
        
    }

    //вызывается при открытии в первый раз и в последующие
    public virtual void OnOpen()
    {

    }

    public virtual void OnClose()
    {

    }
}
