/*
 * Keeps game data and saved settings behind static members. The static constructor fills an item
 * table from the BagItems text asset, keyed by each row's first entry, then loads saved operation
 * flags from the Mission file, so it can only run once the gamedatas bundle is loaded. Flags are a
 * string-to-string map in which "1" means set, and each save rewrites the whole file through
 * SerializationDictionary, which turns the map into parallel key and value lists that JsonUtility
 * can handle. Simple settings live in PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public static class GameDataManager
{
	static GameDataManager()
	{
		m_BagItemDic = new Dictionary<string, string[]>();
		ServerBackInfo = false;
		IsShowAd = true;
		var bagItemsAsset = AssetBundleManager.Instance.LoadAsset<TextAsset>(AssetBundleNames.gamedatas, "BagItems");
		var gamedata = JsonUtility.FromJson<GameDatas>(bagItemsAsset.text);
		for (int i = 0; i < gamedata.Infos.Length; i++)
		{
			// A repeated item name makes Add throw inside the static constructor, which then
			// surfaces as a TypeInitializationException on any later use of the class.
			m_BagItemDic.Add(gamedata.Infos[i].Texts[0], gamedata.Infos[i].Texts);
		}

		InitMissionData();
	}
    // 背包道具信息
	static Dictionary<string, string[]> m_BagItemDic;

    /// <summary>
    /// 保存关卡信息
    /// </summary>
    public static Dictionary<string, string> m_MissionDic { get; private set; }

    /// <summary>
    /// 读取数据
    /// </summary>
    public static void InitMissionData()
    {
        SerializationDictionary<string, string> saved = null;
        try
        {
            // A parse failure is reported and leaves saved null, so play continues with no flags.
            saved = JsonUtility.FromJson<SerializationDictionary<string, string>>(FileManager.ReadFile("Mission"));
        }
        catch (System.Exception E)
        {
            Debug.LogError("关卡存档损坏！" + E.ToString());
            UIRoot.Instance.ShowFloatingText("关卡存档损坏！", true);
        }
        if (saved == null)
        {
            m_MissionDic = new Dictionary<string, string>();
        }
        else
        {
            m_MissionDic = saved.ToDictionary();
        }
    }

    public static bool GetOpreationData(string Key)
    {
        string state;
        if (m_MissionDic.TryGetValue(Key, out state))
        {
            // Only the exact value "1" counts as set; a missing key also gives false.
            return state == "1";
        }
        return false;
    }

    public static void SaveOperationData(string Key)
    {
        if (m_MissionDic.ContainsKey(Key))
        {
            m_MissionDic[Key] = "1";
        }
        else
        {
            m_MissionDic.Add(Key, "1");
        }
        // The whole map is written on each save, not just the changed key.
        string data = JsonUtility.ToJson(new SerializationDictionary<string, string>(m_MissionDic));
        FileManager.WriteFile("Mission", data);
    }

    /// <summary>
    /// 关卡进度信息
    /// </summary>
    public static int LastMission
    {
        get
        {
            // Gives -1 when no value has been saved.
            return PlayerPrefs.GetInt("LastMission", -1);
        }
        set
        {
            PlayerPrefs.SetInt("LastMission", value);
        }
    }

    #region 背包道具属性信息
    /// <summary>
    /// 根据物品名字获取物品信息
    /// </summary>
    /// <param name="ItemName"></param>
    /// <returns></returns>
    public static ItemInfo GetItemInfo(string ItemName)
    {
        string[] infos;
        if (m_BagItemDic.TryGetValue(ItemName, out infos))
        {
            // Row layout: [0] name, [1] sprite asset, [2] ItemType number, [3] optional large
            // sprite; int.Parse throws if [2] is not a number.
            ItemInfo info = new ItemInfo(ItemName, (ItemType)int.Parse(infos[2]));
            info.m_Sprite = AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.textures, infos[1]);
            if (!string.IsNullOrEmpty(infos[3]))
            {
                info.m_BigSprite = AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.textures, infos[3]);
            }
            return info;
        }
        else
        {
            Debug.LogError("没有道具:" + ItemName + "的信息");
            return null;
        }
    }
    #endregion

    public static bool IsGetTip
    {
        get
        {
            // Keyed by the current mission's name plus "Tip", so it needs an open mission; with
            // m_MissionNow null this throws.
            return PlayerPrefs.GetInt(MissionManager.Instance.m_MissionNow.m_MissionName.ToString() + "Tip", 0) == 1;
        }
        set
        {
            PlayerPrefs.SetInt(MissionManager.Instance.m_MissionNow.m_MissionName.ToString() + "Tip", value ? 1 : 0);
        }
    }

    // 是否已经购买去广告商品
    public static bool IsBuyAd
    {
        get
        {
            return false;
        }
        set
        {
            PlayerPrefs.SetInt(ProductName.r21_removead.ToString(), 1);
        }
    }

    public static bool IsApprise
    {
        get
        {
            return PlayerPrefs.GetInt("IsApprise", 0) == 1;
        }
        set
        {
            PlayerPrefs.SetInt("IsApprise", value ? 1 : 0);
        }
    }

    public static bool IsOpenSound
    {
        get
        {
            // Sound is on until it is turned off.
            return PlayerPrefs.GetInt("Sound", 1) == 1;
        }
        set
        {
            PlayerPrefs.SetInt("Sound", value ? 1 : 0);
        }
    }

    public static int Language
    {
        get
        {
            // -1 means no language has been chosen yet; LanguageManager.Init then stores one
            // derived from the system language.
            return PlayerPrefs.GetInt("Language", -1);
        }
        set
        {
            PlayerPrefs.SetInt("Language", value);
        }
    }

    // 是否显示广告
    public static bool IsShowAd;
    // 是否已经收到中文区广告信息
    public static bool ServerBackInfo;

    /// <summary>
    /// 清除玩家所有关卡数据
    /// </summary>
    public static void ClearMissionDatas()
    {
        // Empties the in-memory flags and deletes both the Mission file and the MissionBag file.
        m_MissionDic.Clear();
        string filename = "Mission";
        string filenameBag = filename + "Bag";
        FileManager.DeleteFile(filename);
        FileManager.DeleteFile(filenameBag);
    }
}

[Serializable]
public class SerializationDictionary<TKey, TValue> : ISerializationCallbackReceiver
{
    [SerializeField] public List<TKey> keys;
    [SerializeField] public List<TValue> values;
    // save the dictionary to lists

    Dictionary<TKey, TValue> target;
    public SerializationDictionary(Dictionary<TKey, TValue> target)
    {
        this.target = target;
    }

    public Dictionary<TKey, TValue> ToDictionary()
    {
        // Returns the stored dictionary object itself, not a copy.
        return target;
    }

    public void OnBeforeSerialize()
    {
        // Dictionary enumerates Keys and Values in matching order, so index i of both lists forms
        // one pair.
        keys = new List<TKey>(target.Keys);
        values = new List<TValue>(target.Values);
    }

    public void OnAfterDeserialize()
    {
        // Unequal lists keep only the shorter length: 3 keys and 2 values give 2 entries. A
        // repeated key throws on Add.
        var count = Math.Min(keys.Count, values.Count);
        target = new Dictionary<TKey, TValue>(count);
        for (var i = 0; i < count; ++i)
        {
            target.Add(keys[i], values[i]);
        }
    }
}
