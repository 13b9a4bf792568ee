/*
 * Loads the asset bundles named by AssetBundleNames from Application.streamingAssetsPath and hands
 * out their assets. Bundles load asynchronously; IsLoadAseetBundle stays true while any load is
 * under way. LoadAsset is synchronous; LoadAssetAsync is a coroutine for the caller to start, which
 * waits for the bundle and passes the asset to the callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AssetBundleManager
{
	private static AssetBundleManager m_Instance;

	/// <summary>
	/// Created on first use as a plain object, not a component, so both dictionaries last for the
	/// whole run unless Init clears them.
	/// </summary>
	public static AssetBundleManager Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = new AssetBundleManager();
			}
			return m_Instance;
		}
	}

	// 已加载的资源包
	Dictionary<AssetBundleNames, AssetBundle> m_BundleDic = new Dictionary<AssetBundleNames, AssetBundle>();
	// 加载中的资源包
	Dictionary<AssetBundleNames, AssetBundleCreateRequest> m_RequestDic = new Dictionary<AssetBundleNames, AssetBundleCreateRequest>();

	/// <summary>
	/// 是否有资源包正在加载
	/// </summary>
	public bool IsLoadAseetBundle
	{
		get
		{
			// Finished requests are moved first, so this turns false as soon as every pending
			// request reports isDone, even if nothing else has polled.
			UpdateRequests();
			return m_RequestDic.Count > 0;
		}
	}

	public void Init()
	{
		// Only the records are dropped, so the next request for any bundle name starts a new load.
		m_BundleDic.Clear();
		m_RequestDic.Clear();
	}

	static string GetBundlePath(AssetBundleNames bundleName)
	{
		// The enum name is the file name; for example, AssetBundleNames.textures gives
		// streamingAssetsPath + "/textures".
		return Application.streamingAssetsPath + "/" + bundleName;
	}

	/// <summary>
	/// 异步加载资源包
	/// </summary>
	public void LoadAssetBundleAsync(AssetBundleNames bundleName)
	{
		// A bundle that is loaded, pending, or has failed (kept as null) is not requested again.
		if (m_BundleDic.ContainsKey(bundleName) || m_RequestDic.ContainsKey(bundleName))
		{
			return;
		}
		m_RequestDic.Add(bundleName, AssetBundle.LoadFromFileAsync(GetBundlePath(bundleName)));
		UpdateRequests();
	}

	// 把加载完成的请求移入已加载列表
	void UpdateRequests()
	{
		if (m_RequestDic.Count == 0)
		{
			return;
		}
		// Keys are collected first because a Dictionary cannot be changed while it is being
		// enumerated.
		List<AssetBundleNames> finished = new List<AssetBundleNames>();
		foreach (var item in m_RequestDic)
		{
			if (item.Value.isDone)
			{
				finished.Add(item.Key);
			}
		}
		for (int i = 0; i < finished.Count; i++)
		{
			// The result has to be read before Remove drops the request.
			AssetBundle bundle = m_RequestDic[finished[i]].assetBundle;
			m_RequestDic.Remove(finished[i]);
			if (bundle == null)
			{
				Debug.LogError("资源包加载失败：" + finished[i]);
			}
			// 失败的资源包也记下（为null），不再重复加载
			m_BundleDic[finished[i]] = bundle;
		}
	}

	bool IsLoading(AssetBundleNames bundleName)
	{
		UpdateRequests();
		return m_RequestDic.ContainsKey(bundleName);
	}

	AssetBundle GetAssetBundle(AssetBundleNames bundleName)
	{
		UpdateRequests();
		AssetBundle bundle;
		if (m_BundleDic.TryGetValue(bundleName, out bundle))
		{
			return bundle;
		}
		// Returns null rather than waiting, so LoadAsset called during an async load gets nothing;
		// LoadAssetAsync waits for IsLoading to turn false before it gets here.
		if (m_RequestDic.ContainsKey(bundleName))
		{
			Debug.LogError("资源包尚未加载完成：" + bundleName);
			return null;
		}
		// 未请求过的资源包同步加载
		bundle = AssetBundle.LoadFromFile(GetBundlePath(bundleName));
		if (bundle == null)
		{
			Debug.LogError("资源包加载失败：" + bundleName);
		}
		// Add cannot clash, because the name was in neither dictionary, and a null entry stops
		// later retries.
		m_BundleDic.Add(bundleName, bundle);
		return bundle;
	}

	/// <summary>
	/// 同步加载资源
	/// </summary>
	public T LoadAsset<T>(AssetBundleNames bundleName, string assetName) where T : Object
	{
		AssetBundle bundle = GetAssetBundle(bundleName);
		if (bundle == null)
		{
			return null;
		}
		T asset = bundle.LoadAsset<T>(assetName);
		if (asset == null)
		{
			Debug.LogError("资源不存在：" + bundleName + "/" + assetName);
		}
		return asset;
	}

	/// <summary>
	/// 异步加载资源（协程），加载完成后回调
	/// </summary>
	public IEnumerator LoadAssetAsync<T>(AssetBundleNames bundleName, string assetName, LoadFinishCallBack callBack) where T : Object
	{
		// This polls once a frame; for a bundle that was never requested, the loop ends at once
		// and GetAssetBundle loads it synchronously.
		while (IsLoading(bundleName))
		{
			yield return null;
		}
		AssetBundle bundle = GetAssetBundle(bundleName);
		if (bundle == null)
		{
			// When the bundle or the asset is missing, the coroutine ends without ever calling the
			// callback.
			yield break;
		}
		AssetBundleRequest request = bundle.LoadAssetAsync<T>(assetName);
		while (!request.isDone)
		{
			yield return null;
		}
		if (request.asset == null)
		{
			Debug.LogWarning("资源不存在：" + bundleName + "/" + assetName);
			yield break;
		}
		if (callBack != null)
		{
			callBack(request.asset);
		}
	}
}
