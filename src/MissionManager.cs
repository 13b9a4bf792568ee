/*
 * Runs the current mission and the UI stacked over it. Init preloads one prefab per MissionName
 * member in the background. OpenMission closes the previous mission and instantiates the prefab,
 * loading it synchronously if preloading has not finished; it then lets MissionManagerEx
 * initialize the panels, pops and operations gathered for the mission, and opens it. Full-screen
 * panels sit on a stack closed in reverse order, while pops sit in an ordered list whose last
 * entry is topmost, and every change recomputes the foreground layer. Closing a mission destroys
 * it and its pops, so reopening it builds a fresh instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using AssetBundles;
using System.Linq;

public class MissionManager : MonoBehaviour
{
	private static MissionManager m_Instance;

	public static MissionManager Instance
	{
		get
		{
			if (m_Instance == null)
			{
				// Added to GameManager's object on first access, so GameManager.Instance must
				// already exist.
				m_Instance = GameManager.Instance.gameObject.AddComponent<MissionManager>();
			}
			return m_Instance;
		}
	}

	public RectTransform m_MissionPanel { get; private set; }
	public RectTransform m_PopPanel { get; private set; }
	public MissionBase m_MissionNow { get; private set; }


	Dictionary<string, BagPopBase> m_BagPopDic = new Dictionary<string, BagPopBase>();
	Dictionary<string, PopBase> m_PopDic = new Dictionary<string, PopBase>();
	Dictionary<MissionName, MissionBase> m_MissionDic = new Dictionary<MissionName, MissionBase>();
	Dictionary<string, GameObject> m_MissionPrefabDic = new Dictionary<string, GameObject>();

	//面板打开关闭的栈
	Stack<PanelBase> m_PanelCloseStacks = new Stack<PanelBase>();
	//弹窗栈
	List<PopBase> m_OpenedPops = new List<PopBase>();


	public void Init()
	{
		m_MissionPanel = UIRoot.Instance.m_MissionPanel;
		m_PopPanel = UIRoot.Instance.m_PopPanel;
		LoadFinishCallBack addPrefab = (UnityEngine.Object asset) => //加到m_MissionPrefabDic，调用Instantiate加载
		{
			// The prefab map is shared with OpenMission, which also locks on it; a name already
			// present is kept.
			lock (m_MissionPrefabDic)
			{
				if (m_MissionPrefabDic.ContainsKey(asset.name)) { return; }
				m_MissionPrefabDic.Add(asset.name, asset as GameObject);
			}
		};
		// Prefab asset names must match the MissionName member names.
		var names = System.Enum.GetNames(typeof(MissionName));
		for (int i = 0; i < names.Length; i++)
		{
			StartCoroutine(AssetBundleManager.Instance.LoadAssetAsync<GameObject>(AssetBundleNames.prefabs, names[i], addPrefab));
		}
	}

	public void ClearAll()
	{
		foreach (var item in m_BagPopDic)
		{
			Destroy(item.Value.gameObject);
		}
		foreach (var item in m_MissionDic)
		{
			Destroy(item.Value.gameObject);
		}
		foreach (var item in m_PopDic)
		{
			Destroy(item.Value.gameObject);
		}
		m_BagPopDic.Clear();
		m_MissionDic.Clear();
		m_PopDic.Clear();
	}

	public void OpenMission(MissionName Name)
	{
		Debug.Log("OpenMission:" + Name);
		if (m_MissionNow != null)
		{
			CloseMissionNow();
		}
		// Saved operation flags are wiped each time a mission opens, so GetOpreationData reads
		// false for every key at the start.
		GameDataManager.ClearMissionDatas();
		MissionBase mission;
		if (!m_MissionDic.TryGetValue(Name, out mission))
		{
			GameObject go;
			lock (m_MissionPrefabDic)
			{
				// Falls back to a blocking load when the async preload has not yet delivered this
				// prefab.
				if (!m_MissionPrefabDic.TryGetValue(Name.ToString(), out go))
                {
                    go = AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.prefabs, Name.ToString());
                    m_MissionPrefabDic.Add(Name.ToString(), go);
				}
			}
			// The Ex lists are emptied before instantiation and initialized after it. Only entries
			// collected for this mission get Init, and they get it before mission.Init.
			MissionManagerEx.Instance.ClearAll();
			mission = Instantiate(go).GetComponent<MissionBase>();
			mission.transform.SetParent(m_MissionPanel, false);
			MissionManagerEx.Instance.OpenMission();
			mission.Init(Name);
			m_MissionDic.Add(Name, mission);
		}
		m_MissionNow = mission;
		mission.Open();
        // 開新關卡多讀取，就會顯示廣告
        adCount++;
        AdManager.Instance.ShowInterstitialAd_WaitTime(false);
	}

    int adCount;

	public void CloseMissionNow()
	{
		Debug.Log("CloseMissionNow");
		// Needs an open mission; a null m_MissionNow throws here.
		m_MissionNow.Close();
		// Removing the entry means the next OpenMission of this name instantiates a new copy.
		m_MissionDic.Remove(m_MissionNow.m_MissionName);//移除对应的mission
		Destroy(m_MissionNow.gameObject);

		foreach (var item in m_BagPopDic)
		{
			Destroy(item.Value.gameObject);
		}
		foreach (var item in m_PopDic)
		{
			Destroy(item.Value.gameObject);
		}
		m_BagPopDic.Clear();
		m_PopDic.Clear();
		m_MissionNow = null;
	}

	/// <summary>
	/// 打开全屏的面板（会挡住一切UI）
	/// </summary>
	public void OpenPanel(PanelBase PanelBase)
	{
		// Pushed before opening, so ClosePanel closes panels last-in, first-out.
		m_PanelCloseStacks.Push(PanelBase);
		// When the first flag is set, the panel opens behind a fade to black.
		if (PanelBase.m_IsDrakOpenClose[0])
		{
			UIRoot.Instance.ShowBlack(false, () =>
			{
				PanelBase.Open();
				UIRoot.Instance.HideBlack(false, null);
			});
		}
		else
		{
			PanelBase.Open();
		}
	}

	/// <summary>
	/// 关闭全屏的面板
	/// </summary>
	public void ClosePanel()
	{
		// Pop throws InvalidOperationException when no panel is open.
		var panel = m_PanelCloseStacks.Pop();
		if (panel.m_IsDrakOpenClose[0])
		{
			UIRoot.Instance.ShowBlack(false, () =>
			{
				panel.Close();
				UIRoot.Instance.HideBlack(false, null);
			});
		}
		else
		{
			panel.Close();
		}
	}

	/// <summary>
	/// 关闭所有的Panel
	/// </summary>
	public void CloseAllPanel()
	{
		while (m_PanelCloseStacks.Count > 0)
			m_PanelCloseStacks.Pop().Close();
	}

	/// <summary>
	/// 打开Pop
	/// </summary>
	/// <param name="PopBase"></param>
	public void OpenPop(PopBase PopBase)
	{
		// Pops are registered by GameObject name, so two pops with the same name share one entry.
		if (!m_PopDic.ContainsKey(PopBase.name))
		{
			m_PopDic.Add(PopBase.name, PopBase);
			PopBase.transform.SetParent(m_PopPanel, false);
		}
		// Remove then Add moves an already open pop to the end, making it topmost without a
		// duplicate.
		m_OpenedPops.Remove(PopBase);
		m_OpenedPops.Add(PopBase);
		//判断是否要开启全屏（可以扫过UI的屏幕）
		bool IsFg = false;
		// The foreground shows if any open pop wants it, not just the new one. With A (m_ShowFg
		// false) and B (true) open, opening A again still shows it.
		for (int i = 0; i < m_OpenedPops.Count; i++)
		{
			IsFg |= m_OpenedPops[i].m_ShowFg;
		}
		UIRoot.Instance.ShowPops(IsFg, PopBase.GetComponent<RectTransform>().sizeDelta);
		PopBase.Open();
	}

	/// <summary>
	/// 打开BagPop
	/// </summary>
	/// <param name="BagPopName"></param>
	public void OpenBagPop(string BagPopName)
	{
		BagPopBase bagPop;
		if (!m_BagPopDic.TryGetValue(BagPopName, out bagPop))
		{
			var go = AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.prefabs, BagPopName);
			bagPop = Instantiate(go).GetComponent<BagPopBase>();
			m_BagPopDic.Add(BagPopName, bagPop);
			bagPop.Init(BagPopName);
			bagPop.transform.SetParent(m_PopPanel, false);
		}
		m_OpenedPops.Remove(bagPop);
		m_OpenedPops.Add(bagPop);
		// Assigned on every open so that a cached bag pop points at the current mission.
		bagPop.missionBase = m_MissionNow;
		//判断是否要开启全屏（可以扫过UI的屏幕）
		bool IsFg = false;
		for (int i = 0; i < m_OpenedPops.Count; i++)
		{
			IsFg |= m_OpenedPops[i].m_ShowFg;
		}
		UIRoot.Instance.ShowPops(IsFg, bagPop.GetComponent<RectTransform>().sizeDelta);
		bagPop.Open();
	}

	/// <summary>
	/// 关闭寄存于栈的Pop
	/// </summary>
	public void ClosePop()
	{
		Debug.Log("m_OpenedPops.Count" + m_OpenedPops.Count);
		if (m_OpenedPops.Count > 0)
		{
			// Closes the most recently opened pop; on an empty list the method only hides the pop
			// layer.
			m_OpenedPops[m_OpenedPops.Count - 1].Close();
			m_OpenedPops.RemoveAt(m_OpenedPops.Count - 1);
		}
		Debug.Log("===m_OpenedPops.Count" + m_OpenedPops.Count);

		if (m_OpenedPops.Count <= 0)
		{
			UIRoot.Instance.HidePops();
		}
		else
		{
			bool IsOpenFg = false;
			for (int i = 0; i < m_OpenedPops.Count; i++)
			{
				IsOpenFg |= m_OpenedPops[i].m_ShowFg;
			}
			UIRoot.Instance.ShowPops(IsOpenFg, m_OpenedPops[m_OpenedPops.Count - 1].GetComponent<RectTransform>().sizeDelta);
		}
	}

	/// <summary>
	/// 关闭所有的Pop
	/// </summary>
	public void CloseAllPop()
	{
		for (int i = 0; i < m_OpenedPops.Count; i++)
		{
			m_OpenedPops[i].Close();
		}
		m_OpenedPops.Clear();
		UIRoot.Instance.HidePops();
	}

	/// <summary>
	/// 销毁背包窗口 （仅仅销毁背包窗口为了重新刷页面）
	/// </summary>
	/// <param name="Name"></param>
	public void DestroyBagPop(string Name)
	{
		if (m_BagPopDic.ContainsKey(Name))
		{
			// The next OpenBagPop with this name reloads the prefab and calls Init again.
			Destroy(m_BagPopDic[Name].gameObject);
			m_BagPopDic.Remove(Name);
		}
	}
}

/// <summary>
/// Plain singleton holding the panels, pops and operations of the mission being opened.
/// MissionManager empties it before instantiating a mission and calls its OpenMission afterwards.
/// </summary>
public class MissionManagerEx
{
	private static MissionManagerEx m_Instance;

	public static MissionManagerEx Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = new MissionManagerEx();
			}
			return m_Instance;
		}
	}

	public void ClearAll()
	{
		m_Panels.Clear();
		m_Pops.Clear();
		m_Operations.Clear();
		m_PanelDic.Clear();
        m_OperationsNew.Clear();
	}

	public List<PanelBase> m_Panels = new List<PanelBase>();
	public List<PopBase> m_Pops = new List<PopBase>();
	public List<OperationBase> m_Operations = new List<OperationBase>();
    public List<OperationBaseNew> m_OperationsNew = new List<OperationBaseNew>();
    public Dictionary<string, PanelBase> m_PanelDic = new Dictionary<string, PanelBase>();

	public void OpenMission()
	{
		for (int i = 0; i < m_Panels.Count; i++)
		{
			m_Panels[i].Init();
			// Panels are also indexed by GameObject name; a repeated name makes Add throw.
			m_PanelDic.Add(m_Panels[i].name, m_Panels[i]);
		}
		for (int i = 0; i < m_Pops.Count; i++)
		{
			m_Pops[i].Init();
		}
		for (int i = 0; i < m_Operations.Count; i++)
		{
			m_Operations[i].Init();
		}
        for (int i = 0; i < m_OperationsNew.Count; i++)
        {
            m_OperationsNew[i].Init();
        }

	}

}
