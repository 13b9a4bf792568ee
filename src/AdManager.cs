/*
 * Ads through Unity Ads: the bottom banner, the clue ad (a second, rectangle banner shown on the
 * pause, result and hint screens), an interstitial at most once every AppConst.NormalAdCd seconds,
 * and the rewarded video. No ad is shown while ads are bought off (GameDataManager.IsBuyAd) or
 * switched off (GameDataManager.IsShowAd). The bool "force" arguments let a call pass over the
 * IsShowAd switch and the interstitial wait; every caller passes false.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour
{
	private static AdManager m_Instance;

	public static AdManager Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = GameManager.Instance.gameObject.AddComponent<AdManager>();
			}
			return m_Instance;
		}
	}

	private const string BannerPlaceId = "banner";
	private const string ClueBannerPlaceId = "rectBanner";
	private const string InterstitialPlaceId = "video";

	private AdConfigData m_AdConfig = new AdConfigData();
	private bool m_IsBannerShow;
	private bool m_IsClueShow;
	// 全屏广告播放中
	private bool m_IsFullScreenAdShow;
	private float m_LastInterstitialTime;
	private bool m_IsInterstitialShown;

	void Awake()
	{
		Advertisement.Initialize(m_AdConfig.UnityAdId_Android, AppConst.AdTestMode);
	}

	bool CanShowAd(bool force)
	{
		if (GameDataManager.IsBuyAd)
		{
			return false;
		}
		return force || GameDataManager.IsShowAd;
	}

	/// <summary>
	/// 全屏广告播放时不弹暂停窗口
	/// </summary>
	public bool CanShowPause()
	{
		return !m_IsFullScreenAdShow;
	}

	public void ShowBannerAd(bool force)
	{
		if (!CanShowAd(force))
		{
			return;
		}
		Advertisement.Banner.Show(BannerPlaceId);
		m_IsBannerShow = true;
	}

	public void HideBannerAd()
	{
		if (!m_IsBannerShow)
		{
			return;
		}
		Advertisement.Banner.Hide();
		m_IsBannerShow = false;
	}

	public void ShowClueAd(bool force)
	{
		if (!CanShowAd(force))
		{
			return;
		}
		Advertisement.Banner.Show(ClueBannerPlaceId);
		m_IsClueShow = true;
	}

	public void HideClueAd()
	{
		if (!m_IsClueShow)
		{
			return;
		}
		Advertisement.Banner.Hide();
		m_IsClueShow = false;
	}

	/// <summary>
	/// 插屏广告，两次之间至少间隔AppConst.NormalAdCd秒
	/// </summary>
	public void ShowInterstitialAd_WaitTime(bool force)
	{
		if (!CanShowAd(force))
		{
			return;
		}
		if (!force && m_IsInterstitialShown && Time.realtimeSinceStartup - m_LastInterstitialTime < AppConst.NormalAdCd)
		{
			return;
		}
		if (!Advertisement.IsReady(InterstitialPlaceId))
		{
			return;
		}
		m_IsInterstitialShown = true;
		m_LastInterstitialTime = Time.realtimeSinceStartup;
		ShowFullScreenAd(InterstitialPlaceId, null);
	}

	public bool IsRewardAdOk()
	{
		return CanShowAd(false) && Advertisement.IsReady(AppConst.UnityRewardPlaceId);
	}

	/// <summary>
	/// 激励视频，看完回调true
	/// </summary>
	public void ShowRewardAd(Action<bool> callBack, bool force)
	{
		if (!CanShowAd(force) || !Advertisement.IsReady(AppConst.UnityRewardPlaceId))
		{
			if (callBack != null)
			{
				callBack(false);
			}
			return;
		}
		ShowFullScreenAd(AppConst.UnityRewardPlaceId, callBack);
	}

	void ShowFullScreenAd(string placementId, Action<bool> callBack)
	{
		m_IsFullScreenAdShow = true;
		ShowOptions options = new ShowOptions();
		options.resultCallback = (result) =>
		{
			m_IsFullScreenAdShow = false;
			if (callBack != null)
			{
				callBack(result == ShowResult.Finished);
			}
		};
		Advertisement.Show(placementId, options);
	}
}
