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
        if (fill == null)
        {
            fill = GetComponentInChildren<Image>(true);
        }
        UpdateFill();
    }

    void UpdateFill()
    {
        if (fill != null)
        {
            fill.fillAmount = (float)fillValue / maxValue;
        }
    }
}
