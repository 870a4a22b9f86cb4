/// <summary>
/// Text style sizes that TStyle entries and TextStyle components pick.
/// </summary>
public enum TextStyleType
{
    Header,
    Normal,
    Small
}
