/*
 * Holds the tip configuration parsed from JSON and the player's list of bought tip IDs, which is
 * read from and saved to the file "GameTips". Init must run before any query. It parses the
 * config, then loads the saved list, and falls back to an empty list when that data is missing or
 * unreadable. Tip IDs begin with a mission number followed by an underscore. GetMissionId and
 * GetMissionAreadyBuyTips use that prefix to group tips by mission.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TipData
{
	public List<TipsInfo> TipConfig;

	public TipsInfo GetTipInfoByID(string id)
	{
		for (int i = 0; i < TipConfig.Count; i++)
		{
			if (TipConfig[i].ID == id)
			{
				return TipConfig[i];
			}
		}
		return null;
	}

	public void RemoveTipInfoByID(string id)
	{
		for (int i = 0; i < TipConfig.Count; i++)
		{
			if (TipConfig[i].ID == id)
			{
				// Removes only the first matching entry; the break stops the loop right after the
				// list shifts.
				TipConfig.RemoveAt(i);
				break;
			}
		}
	}
}

[Serializable]
public class TipsInfo
{
	public string ID;

	public string PicName;

	public int UseGold;

	public string Condition;

	public string InScene;

	public int GetMissionId()
	{
		// For an ID such as "3_2", parts[0] is "3", which gives 3. A non-numeric prefix leaves
		// missionId at 0.
		string[] parts = ID.Split('_');
		int missionId = 0;
		int.TryParse(parts[0], out missionId);
		return missionId;
	}
}

public class TipManager : MonoBehaviour
{
	private static TipManager m_Instance;

	public TipData m_TipData;

	private List<string> m_GameTips;

	static TipManager()
	{
		// Runs the first time the type is used and creates a persistent GameObject holding the
		// instance. If creation throws a UnityException, only a warning is logged and m_Instance
		// stays null.
		GameObject managerObject = null;
		try
		{
			managerObject = new GameObject("TipManager");
			m_Instance = managerObject.AddComponent<TipManager>();
			UnityEngine.Object.DontDestroyOnLoad(managerObject);
		}
		catch (UnityException)
		{
			Debug.LogWarning("It looks like you have the TipManager on a GameObject in your scene. Please remove the script from your scene.");
		}
	}

	public static TipManager Instance
	{
		get
		{
			if (null == m_Instance)
			{
				Debug.LogWarning(" TipManager is NUll");
			}
			return m_Instance;
		}
	}

	public void Init(TextAsset textAsset)
	{
		TipData tipData = null;
		if (textAsset)
		{
			try
			{
				tipData = JsonUtility.FromJson<TipData>(textAsset.text);
			}
			catch (Exception)
			{
				Debug.LogError("提示配置文件错误!");
				// Returns early on a parse error, so neither m_TipData nor the saved tip list is
				// touched.
				return;
			}
		}
		m_TipData = tipData;
		string json = FileManager.ReadFile("GameTips");
		try
		{
			m_GameTips = JsonUtility.FromJson<Serialization<string>>(json).ToList();
		}
		catch (Exception message)
		{
			Debug.LogWarning(message);
		}
		if (null == m_GameTips)
		{
			m_GameTips = new List<string>();
		}
	}

	public List<TipsInfo> GetAllTipsInfo()
	{
		return m_TipData.TipConfig;
	}

	public List<TipsInfo> GetNowMissionAllTipsInfo(int mission)
	{
		List<TipsInfo> list = new List<TipsInfo>();
		for (int i = 0; i < m_TipData.TipConfig.Count; i++)
		{
			if (m_TipData.TipConfig[i].GetMissionId() == mission)
			{
				list.Add(m_TipData.TipConfig[i]);
			}
		}
		// Returns null rather than an empty list when the mission has no tips, so callers must
		// check for null.
		if (list.Count > 0)
		{
			return list;
		}
		return null;
	}

	public List<string> GetMissionAreadyBuyTips(int mission)
	{
		List<string> list = new List<string>();
		for (int i = 0; i < m_GameTips.Count; i++)
		{
			string tipId = m_GameTips[i];
			string[] parts = tipId.Split('_');
			int missionId = 0;
			int.TryParse(parts[0], out missionId);
			if (missionId == mission)
			{
				list.Add(tipId);
			}
		}
		return list;
	}

	public bool IsUnLock(string ID)
	{
		for (int i = 0; i < m_GameTips.Count; i++)
		{
			if (m_GameTips[i] == ID)
			{
				return true;
			}
		}
		return false;
	}

	private bool AddUnLock(string ID)
	{
		bool found = false;
		for (int i = 0; i < m_GameTips.Count; i++)
		{
			if (m_GameTips[i] == ID)
			{
				Debug.LogError("=====当前提示已经购买过了:" + ID + "======");
				found = true;
				break;
			}
		}
		if (!found)
		{
			m_GameTips.Add(ID);
			string json = JsonUtility.ToJson(new Serialization<string>(m_GameTips));
			FileManager.WriteFile("GameTips", json);
		}
		// Returns true even for an ID that is already present; only a new ID makes the whole list
		// get written back to the file.
		return true;
	}

	public static void AddUnLockTip(string ID)
	{
		Instance.AddUnLock(ID);
	}

	public TipsInfo GetTipInfoByID(string id)
	{
		return m_TipData.GetTipInfoByID(id);
	}
}
