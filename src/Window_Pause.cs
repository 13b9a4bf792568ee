/*
 * A pause window that hides the banner ad, shows the clue ad and stops game time while open;
 * closing it reverses all three.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Window_Pause : WindowBase
{
    /// <summary>
    /// 背景RT
    /// </summary>
    public RectTransform m_BgTrans;
    private bool m_PreShowBanner;
    
    #region 初始化方法

    public override void Init(WindowName Name)
    {
        base.Init(Name);
    }

    #endregion

    public override void Open()
    {
        base.Open();
        AdManager.Instance.HideBannerAd();
        AdManager.Instance.ShowClueAd(false);
        GameManager.Instance.GameTimeScale(0f, true);
    }

    public override void Close()
    {
        base.Close();
        AdManager.Instance.HideClueAd();
        // The banner returns only when a mission has begun; otherwise it stays hidden.
        if (UIRoot.Instance.isMissionBegin)
        {
            AdManager.Instance.ShowBannerAd(false);
        }
        m_PreShowBanner = false;
        GameManager.Instance.GameTimeScale(1f, true);
    }

}
