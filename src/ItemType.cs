/*
 * Item kinds, deciding what clicking an item in the bag starts.
 */
using UnityEngine;

/// <summary>
/// 物品类型
/// </summary>
public enum ItemType
{
    Normal, //普通类型 
    BagPop, //查看类型 默认点击道具后 道具从背包中拖出来查看
    Tip, //提示类型 默认点击道具后弹出说明书
    Combi,//合成类型 默认点击道具后 开始拼图操作或穿戴操作
    Split,//分解类型 默认点击道具后 开始分解操作
}
