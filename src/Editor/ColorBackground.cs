/*
 * Attribute data for an inspector field: the constructor sets only type, while materialColor and
 * the space and line sizes can be given as named arguments where the attribute is applied.
 */
using UnityEngine;

public class ColorBackground : PropertyAttribute
{
    public enum ColorType { None, DebugOnly, ModelDependent, GUI, Susla}
    public enum MaterialColor { None, RED, PINK, PURPLE, DEEP_PURPLE, INDIGO, BLUE, LIGHT_BLUE, CYAN, TEAL, GREEN, LIGHT_GREEN, LIME, YELLOW, AMBER, ORANGE, DEEP_ORANGE, BROWN, GREY, BLUE_GREY }

    
    public MaterialColor materialColor;
    public ColorType type;
    public float spaceHeight;
    public float lineHeight;
    public float lineWidth;
    public Color lineColor = Color.red;

    public ColorBackground(ColorType _type)
    {
        type = _type;
    }
}
