/*
 * Holds one prop record with its crafting data, and it can be copied through IDeepClone.
 */
using System;

[Serializable]
public class Props : IDeepClone<Props> {
    public int id;
    public string name;
    public string icon;
    public int usageCount; // 消耗数量
    public int resultCount;//获得道具的份数
    public int resultId; //合成后的道具id
    public PropsType type;//道具类型
    public ConsumType consumType;//消耗类型

    /// <summary>
    /// Copies all eight fields into a new instance. The strings are shared, which is harmless
    /// because strings are immutable.
    /// </summary>
    public Props Clone() {
        return new Props() {
            id = id,
            name = name,
            icon = icon,
            usageCount = usageCount,
            resultId = resultId,
            resultCount = resultCount,
            type = type,
            consumType = consumType
        };
    }
}
