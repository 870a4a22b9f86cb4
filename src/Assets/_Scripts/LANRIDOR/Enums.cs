/*
 * Declares the app build variants and the Languages list, with the first member of each pinned to
 * 0.
 */
using LANRIDOR;

public enum AppType
{
    GooglePlay_iOsFree = 0,
    Amazon_iOsFull,
}

public enum Languages
{
    EN = 0,
    RU,
    AL,
    AR,
    CN,
    DE,
    DK,
    ES,
    FL,
    FR,
    ID,
    IL,
    IN,
    IT,
    JP,
    KR,
    MY,
    NL,
    PH,
    PL,
    PT,
    RO,
    SE,
    TH,
    TR,
    UA,
    VN,
}
