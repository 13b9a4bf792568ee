/*
 * Enums for purchase kinds, product ids, test ware ids numbered one to five, and which purchase
 * backend is in use.
 */
using UnityEngine;
using Norvario.SDK;
public enum ConsumType
{
    Consum, //消费型 内购
    NonComsum, //非消费型    购买不消费道具
}
/// <summary>
/// 产品枚举
/// </summary>
public enum ProductName
{
    r21_removead,
}

public enum AiBeiIAPTestProdouctID
{
    WARES_ID_1 = 1,
    WARES_ID_2,
    WARES_ID_3,
    WARES_ID_4,
    WARES_ID_5,

}

public enum IAPTYPE
{
    None,
    GoogleAndIos,
    AiBei,
}
