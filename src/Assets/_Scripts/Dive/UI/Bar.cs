/*
 * Shows fillValue out of maxValue on an image, and setting either one redraws it: Fill 3 with
 * MaxValue 4 fills 0.75.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bar : MonoBehaviour
{
    public Image fill;

    int fillValue;
    public int Fill
    {
        set
        {
            fillValue = value;
            UpdateFill();
        }
    }

    int maxValue = 1;
    public int MaxValue
    {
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

    void UpdateFill()
    {
        // The float cast keeps the fraction, since integer division would give 0.
        fill.fillAmount = (float)fillValue / maxValue;
    }
}
