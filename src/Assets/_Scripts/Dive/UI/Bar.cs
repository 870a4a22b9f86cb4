using UnityEngine;
using UnityEngine.UI;

public class Bar : MonoBehaviour
{
    public Image fill;

    int fillValue;
    public int Fill
    {
        get
        {
            return fillValue;
        }
        set
        {
            fillValue = value;
            UpdateFill();
        }
    }

    int maxValue = 1;
    public int MaxValue
    {
        get
        {
            return maxValue;
        }
        set
        {
            maxValue = value;
            UpdateFill();
        }
    }

    public void Initialize()
    {
        UpdateFill();
    }

    void FindFill()
    {
        foreach (Image image in GetComponentsInChildren<Image>(true))
        {
            if (image.gameObject != gameObject)
            {
                fill = image;
                return;
            }
        }
        fill = GetComponent<Image>();
    }

    void UpdateFill()
    {
        if (fill == null)
        {
            FindFill();
            if (fill == null)
            {
                return;
            }
        }
        fill.fillAmount = maxValue > 0 ? Mathf.Clamp01((float)fillValue / maxValue) : 0;
    }
}
