using UnityEngine;
using UnityEngine.UI;

public class ShopItem : MonoBehaviour
{
    //картинка
    public RawImage skinImage;

    //камера, которая прикреплена к скину (камера должна быть перед скином)
    public Camera camera;

    //точка, которую будут показывать камеры
    public Transform mannequinTarget;

    public bool setAnimationBool;
    public string animationBoolToSet;
    public bool setAnimationTrigger;
    public string animationTriggerToSet;

    [ColorBackground(ColorBackground.ColorType.DebugOnly)]
    public Mannequin mannequin;

    protected bool initialized;

    public virtual void Initialize()
    {
        if (!initialized)
        {
            initialized = true;

            //если манекен не заполнен, то заполняем его
            if (mannequin == null)
            {
                Mannequin.CreateMannequin(this);
            }

            skinImage.texture = mannequin.texture;
        }
    }

    public void Start()
    {
        Initialize();
                
        if(setAnimationBool)
        {
            mannequin.animator.SetBool(animationBoolToSet, true);
        }

        if(setAnimationTrigger)
        {
            mannequin.animator.SetTrigger(animationTriggerToSet);
        }
    }
}
