/*
 * Styles a UI Text from a shared TextStylesBase, both in the editor and at play time. The type
 * enum value is used as an index into the styles array. Font size and color are then set, and
 * Shadow and Outline components are added, updated or removed to match the style. With isTest on,
 * the style is applied again every frame.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class TextStyle : MonoBehaviour
{
    public TextStyleType type;

    public bool isTest;

    Text text;
    Shadow shadow;
    Outline outline;
    TextStylesBase styleBase;
    TStyle style;

    void Awake()
    {
        text = GetComponent<Text>();
        styleBase = FindObjectOfType<TextStylesBase>();
        ApplyParams();
    }

    /// <summary>
    /// With no TextStylesBase in the scene, nothing is changed. The order of the styles array must
    /// match the TextStyleType values, because TStyle.type is not used for the lookup.
    /// </summary>
    void ApplyParams()
    {
        if(styleBase == null)
        {
            return;
        }

        style = styleBase.styles[(int)type];
        text.fontSize = style.textSize;
        text.color = style.textColor;

        shadow = GetComponent<Shadow>();
        if(style.useShadow)
        {
            if (shadow == null)
            {
                shadow = gameObject.AddComponent<Shadow>();
            }
            shadow.effectColor = style.shadowColor;
            shadow.effectDistance = style.shadowOffset;
        }
        else
        {
            if (shadow != null)
            {
                // DestroyImmediate is used because the script also runs in edit mode, where
                // Destroy is not allowed.
                DestroyImmediate(shadow);
            }
        }

        outline = GetComponent<Outline>();
        if (style.useOutline)
        {
            if (outline == null)
            {
                outline = gameObject.AddComponent<Outline>();
            }
            outline.effectColor = style.outlineColor;
            outline.effectDistance = style.outlineOffset;
        }
        else
        {
            if (outline != null)
            {
                DestroyImmediate(outline);
            }
        }
    }

    void Update()
    {
        if(isTest)
        {
            ApplyParams();
        }
    }
}

/// <summary>
/// Serializable so the styles array can be edited in the Inspector; shadow and outline are on by
/// default, with grey colors.
/// </summary>
[System.Serializable]
public class TStyle
{
    public TextStyleType type;

    public Color textColor;

    public int textSize;

    public bool useShadow = true;
    public Color shadowColor = Color.grey;
    public Vector2 shadowOffset;

    public bool useOutline = true;
    public Color outlineColor = Color.grey;
    public Vector2 outlineOffset;
}
