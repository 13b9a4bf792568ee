/*
 * Creates, caches and looks up UI windows by WindowName. Init starts an async load of one prefab
 * for each enum name. OpenWindow uses a cached prefab, or loads it synchronously if it is not
 * cached yet. It instantiates the window once under the UIRoot panel for its depth and reuses that
 * instance for later opens. CloseWindow and GetWindow act only on windows that are already
 * instantiated.
 */
using System.Collections.Generic;
using UnityEngine;

//窗口管理器
public class WindowManager : MonoBehaviour
{
	private static WindowManager m_Instance;

	private Dictionary<WindowName, WindowBase> m_WindowDic = new Dictionary<WindowName, WindowBase>();
	private Dictionary<string, GameObject> m_WindowPrefabDic = new Dictionary<string, GameObject>();
	public static WindowManager Instance
	{
		get
		{
			if (m_Instance == null)
			{
				Debug.Log("null  WindowManager");
				// If no instance exists, one is added to GameManager's object on first access.
				m_Instance = GameManager.Instance.gameObject.AddComponent<WindowManager>();
				Debug.Log("WindowManager");
			}
			return m_Instance;
		}
	}

	public void Init()
	{
		LoadFinishCallBack onLoadFinishCallBack = delegate (Object asset)
		{
			lock (m_WindowPrefabDic)
			{
				// Names that are already present are skipped, because OpenWindow may have loaded
				// the same prefab synchronously first.
				if (!m_WindowPrefabDic.ContainsKey(asset.name))
				{
					m_WindowPrefabDic.Add(asset.name, asset as GameObject);
				}
			}
		};
		string[] names = System.Enum.GetNames(typeof(WindowName));
		for (int i = 0; i < names.Length; i++)
		{
			StartCoroutine(AssetBundleManager.Instance.LoadAssetAsync<GameObject>(AssetBundleNames.prefabs, names[i], onLoadFinishCallBack));
		}
	}

	public T OpenWindow<T>(WindowName Name) where T : WindowBase
	{
		WindowBase windowBase;
		if (!m_WindowDic.TryGetValue(Name, out windowBase))
		{
			GameObject prefab;
			lock (m_WindowPrefabDic)
			{
				if (!m_WindowPrefabDic.TryGetValue(Name.ToString(), out prefab))
				{
					prefab = AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.prefabs, Name.ToString());
					m_WindowPrefabDic.Add(Name.ToString(), prefab);
				}
			}

			windowBase = Instantiate(prefab).GetComponent<WindowBase>();

			// The window's depth indexes m_WindowPanels to pick the parent. Passing false keeps
			// the prefab's local layout instead of its world position.
			windowBase.transform.SetParent(UIRoot.Instance.m_WindowPanels[(int)windowBase.m_Depth], false);
			m_WindowDic.Add(Name, windowBase);

			windowBase.Init(Name);
		}
		windowBase.Open();
		// The cast throws InvalidCastException if T does not match the stored window's actual
		// type.
		return (T)windowBase;
	}

	public void CloseWindow(WindowName Name)
	{
		WindowBase windowBase;
		if (!m_WindowDic.TryGetValue(Name, out windowBase))
		{
			Debug.LogWarning("不存在可关闭窗口：" + Name);
			return;
		}
		windowBase.Close();
	}

	public T GetWindow<T>(WindowName Name) where T : WindowBase
	{
		WindowBase windowBase;
		if (!m_WindowDic.TryGetValue(Name, out windowBase))
		{
			Debug.LogWarning("不存在已打开窗口：" + Name);
			return null;
		}
		return (T)windowBase;
	}
}
