/// <summary>
/// 属性类型
/// </summary>
public enum PropsType
{
    Props,//道具
    Material,//材料
    Whole//整体
}

/// <summary>
/// Same members in the same order as Norvario.SDK.NotificationName, so the two convert by integer
/// value.
/// </summary>
public enum NotificationName
{
    RefreshGlod,
    RefreshLanguage
}

/// <summary>
/// Explicit values keep each id fixed if members move: the 100s hold titles and messages, the 200s
/// button labels, and the 400s tips.
/// </summary>
public enum TextID
{
    Language = 100,
    SettingTitle=101,
    PurchaseSuccess=102,
    PurchaseFailed=103,
    TrapedTitle=104,
    UseGoldContent=105,
    AdRewardGold=106,
    AdEnough=107,
    AdNotReady=108,
    SkipContent=109,
    RewardGold=110,
    GoldNotEnough=111,
    ConnectionFailedTitle=112,
    ConnectionFailedContent=113,
    CongratulationTitle=114,
    CongratulationContent=115,
    RestoreSuccess=116,
    RestoreFailed=117,
    ApriseContent=118,
    LanguageTitle=119,
    SoundTitle=120,
    StoreTitle=121,
    DeleteSaveContent=122,
    TipTitle=123,
    Build=124,
    TipText=125,
    /// <summary>
    /// Jumps from 125 to 136, so no member has the ids 126 through 135.
    /// </summary>
    AppraiseTitle=136,

    BtnRestorePurchase=200,
    BtnRemoveAd=201,
    BtnYes=202,
    BtnCancel=203,
    BtnBuyGold=204,
    BtnFreeGold=205,
    BtnGetGold=206,
    BtnWatchAd=207,
    BtnSkip=208,
    BtnAppraise=209,
    BtnRestry=210,
    BtnBackToStart=211,
    BtnMoreGame=212,
    BtnTip=213,

    TipsParade=400,
    TipsWhiteLivesMatter=401,
    TipsSzechuanSauce=402,
    TipsOccupyWallStreet=403,
}


public enum SoundName
{
    /// <summary>
    /// nullbgm is zero, the default of an unset field; later members count up by position, so
    /// inserting one renumbers everything after it.
    /// </summary>
    nullbgm=0,
    //背景音
    bgm,
    //点击按钮
    button,

    //协同作战
    pickup,
    scream,

    shoot,
    bomb,

    //求竖大拇指
    moo,
    succeed,
    failure,
    policeArrest,
    throwingThings,

    scissorMove,
    hammer,
    kissShake,
    bathing,
    childCry,
    blowing,
    fight,
    
}

public enum CursorDirection
{
    Down,
    Up,
    Left,
    Right
}

/// <summary>
/// Ordered bottom to top, so Down is zero and Top is two.
/// </summary>
public enum Depth
{
    Down,
    Mid,
    Top
}
