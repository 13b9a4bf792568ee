/*
 * Root of the UI and static access point, set in Init, for the shared overlays. These are a
 * loading cover with a spinning sign, a black fade screen, a floating message that rises and
 * fades, a top banner that times out, and a pop-up mask with a scale-in animation. Init fits the
 * canvas scaler to the device aspect and builds every tween paused or completed, so later calls
 * only restart, pause or reverse them. It then initializes the SDK, tip data and crash reporting.
 * The loading cover and black screen share m_LoadingBg, so each call resets its color and input
 * blocking. The page arrows follow the current mission's panel index.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIRoot : MonoBehaviour
{
    public static UIRoot Instance { get; private set; }
    public Canvas m_Canvas { get; private set; }
    public Image m_LoadingBg;
    public Image m_LoadingSign;
    public Image m_FloatingBg;
    public Image m_TopMaskBg;
    public Text m_FloatingText;
    public Text m_TopText;
    public RectTransform m_MissionPanel;
    public RectTransform[] m_WindowPanels;
    public GraphicRaycaster m_GraphicRaycast;
    public GameObject m_PanelNextGo;
    public GameObject m_PanelPreGo;


    public Image m_PopCloseMask;
    public Image m_PopFg;
    public RectTransform m_PopPanel;
    public RectTransform m_PopScaleTrans;

    public bool isCloseTouchPop = true;
    private RectTransform m_PopFgTrans;
    private RectMask2D m_PopCutOutMask;

    private RectTransform m_FloatingTrans;
    private Tweener m_LoadingSignTweener;
    private Tweener m_CloseLoadingTweener;
    private Tweener m_CloseBlackTweener;
    private Tweener m_PopScaleTweener;
    private Sequence m_FloatingTweener;

    /// <summary>
    /// 屏幕进行20%缩放之后的Scale
    /// </summary>
    internal Vector3 m_FullScreenScale;

    /// <summary>
    /// 屏幕进行20%缩放之后的适配大小
    /// </summary>
    internal Vector2 m_FullScreenSize;

    public bool IsNoAd = false;
    public bool isMissionBegin = false;
    public bool m_is16Or9 = false;

    public void Init()
    {
        Instance = this;
        m_Canvas = GetComponent<Canvas>();
        m_FloatingTrans = m_FloatingBg.rectTransform;

        m_PopFgTrans = m_PopFg.rectTransform;
        m_PopCutOutMask = m_PopPanel.GetComponent<RectMask2D>();

        var scaler = GetComponent<CanvasScaler>();
        // Width-to-height ratios of the design resolution and of the device.
        float maxScreen = scaler.referenceResolution.x / scaler.referenceResolution.y;
        float deviceScreen = (float)Screen.width / Screen.height;
        Debug.Log("Screen.width"+Screen.width+ "Screen.height"+Screen.height);
        // Set when the screen is taller than about 16:9. For example, 1080x2340 gives 2340/1080 ≈
        // 2.17, which is above 1.778.
        if ((float)Screen.height / Screen.width > 1.778)
        {
            m_is16Or9 = true;
        }

        // A device narrower than the design aspect matches width and keeps the reference size.
        // Otherwise height is matched and a widening factor is computed. For example, 1536x2048
        // reaching the else branch gives 2.4 / 1.803 ≈ 1.331, so the full-screen size is about
        // 852x1512.
        if (maxScreen > deviceScreen)
        {
            scaler.matchWidthOrHeight = 0;
            m_FullScreenScale = Vector3.one;
            m_FullScreenSize = scaler.referenceResolution;
        }
        else
        {
            scaler.matchWidthOrHeight = 1;
            float wScale = Screen.width / 640f;
            float hScale = Screen.height / 1136f;
            float finalScale = wScale / hScale;
            m_FullScreenScale = new Vector3(finalScale, finalScale, 1);
            m_FullScreenSize = new Vector2(640f * finalScale, 1136f * finalScale);
        }

        // The sign's play and pause callbacks show and hide it, so the Restart and Pause calls in
        // the loading methods also toggle its visibility. Autokill is off so the tween can be
        // reused.
        m_LoadingSignTweener = m_LoadingSign.rectTransform.DORotate(new Vector3(0f, 0f, -360f), 2f, RotateMode.FastBeyond360)
            .OnPlay(() =>
            {
                m_LoadingSign.enabled = true;
            })
            .OnPause(() =>
            {
                m_LoadingSign.enabled = false;
            })
            .SetEase(Ease.Linear).SetAutoKill(false).Pause();

        // Moves the message up 200 while its background and text fade to transparent over 3
        // seconds; it is kept paused for ShowFloatingText to restart.
        m_FloatingTweener = DOTween.Sequence().Append(m_FloatingTrans.DOLocalMoveY(200f, 3f)).Insert(0f, m_FloatingBg.DOFade(0f, 3f)).Insert(0f, m_FloatingText.DOFade(0f, 3f)).SetAutoKill(false).Pause();

        m_CloseLoadingTweener = m_LoadingBg.DOFade(0f, 2f);
        m_CloseLoadingTweener.SetAutoKill(false);
        m_CloseLoadingTweener.Pause();

        // Completing it at once leaves this tween at its transparent end. ShowBlack fades the
        // screen to black by playing it backwards, and HideBlack fades it out by playing it
        // forward.
        m_CloseBlackTweener = m_LoadingBg.DOFade(0f, 0.5f);
        m_CloseBlackTweener.SetAutoKill(false);
        m_CloseBlackTweener.Complete();
        m_LoadingBg.enabled = true;
        m_PopScaleTweener = m_PopScaleTrans.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack).SetAutoKill(false).Pause();

        RectTransform popMaskTrans = m_PopCloseMask.rectTransform;
        Vector2 size = m_FullScreenSize;
        // The loading cover and pop mask take the adapted full-screen size computed above so they
        // span the whole screen.
        m_LoadingBg.rectTransform.sizeDelta = size;
        popMaskTrans.sizeDelta = size;

        NorvarioSDK.Instance.Init(m_Canvas, IAPTYPE.AiBei, true);
        TextAsset textAsset = AssetBundleManager.Instance.LoadAsset<TextAsset>(AssetBundleNames.gamedatas, "TipConfig");
        TipManager.Instance.Init(textAsset);


        BuglyAgent.ConfigDebugMode(false);
        BuglyAgent.InitWithAppId("YOUR_BUGLY_APP_ID");
        BuglyAgent.EnableExceptionHandler();


    }

    public void ShowFloatingText(TextID textId, bool restart = true)
    {
        m_FloatingText.SetText(textId);
        // The background is the text's preferred size plus 50 on each axis.
        m_FloatingTrans.sizeDelta = new Vector2(m_FloatingText.preferredWidth + 50f, m_FloatingText.preferredHeight + 50f);
        if (restart)
        {
            // With restart false, only the text and size change and any running animation is left
            // as it is.
            m_FloatingTweener.Restart(true, -1f);
        }
    }
    public void ShowFloatingText(string text, bool restart = true)
    {
        m_FloatingText.text = text;
        m_FloatingTrans.sizeDelta = new Vector2(m_FloatingText.preferredWidth + 50f, m_FloatingText.preferredHeight + 50f);
        if (restart)
        {
            m_FloatingTweener.Restart(true, -1f);
        }
    }

    public void ShowTop(string ID)
    {
        m_TopText.text = LanguageManager.Instance.GetText(ID);
        m_TopMaskBg.enabled = m_TopText.enabled = true;
        // Both the banner and its text are hidden 3 seconds later by DelayHideText.
        CoroutineManager.Instance.AddCoroutine("FloatingText", DelayHideText());
    }

    private IEnumerator DelayHideText()
    {
        yield return new WaitForSeconds(3f);
        m_TopText.enabled = m_TopMaskBg.enabled = false;
    }

    public void ShowTransLoading()
    {
        // A translucent cover at alpha 0.4 that still blocks input underneath.
        m_LoadingBg.color = new Color(0, 0, 0, 0.4f);
        m_LoadingBg.raycastTarget = true;
        m_LoadingSignTweener.Restart(true, -1f);
    }
    public void ShowLoading(bool ShowLoadIcon = true)
    {
        m_LoadingBg.color = Color.black;
        m_LoadingBg.raycastTarget = true;
        if (ShowLoadIcon)
            m_LoadingSignTweener.Restart(true, -1f);
    }
    public void CloseLoading(bool Fade = false)
    {
        m_LoadingSignTweener.Pause();
        // Input passes through immediately, even while the optional fade is still running.
        m_LoadingBg.raycastTarget = false;
        if (Fade)
        {
            m_CloseLoadingTweener.Restart(true, -1f);
        }
        else
        {
            m_LoadingBg.color = Color.clear;
        }
    }
    public void ShowBlack(bool RightNow, TweenCallback FinishCallBack = null)
    {
        m_LoadingBg.color = Color.clear;
        // Finishing any running loading fade first keeps it from overwriting the colors set below.
        m_CloseLoadingTweener.Complete();
        m_LoadingBg.raycastTarget = true;
        if (RightNow)
        {
            m_LoadingBg.color = Color.black;
            if (FinishCallBack != null)
            {
                FinishCallBack();
            }
        }
        else
        {
            // The callback runs when the backward play reaches the tween's opaque start.
            m_CloseBlackTweener.OnRewind(FinishCallBack);
            m_CloseBlackTweener.PlayBackwards();
        }
    }
    public void HideBlack(bool RightNow, TweenCallback FinishCallBack = null)
    {
        m_CloseLoadingTweener.Complete();
        m_LoadingBg.raycastTarget = false;
        if (RightNow)
        {
            m_LoadingBg.color = Color.clear;
            if (FinishCallBack != null)
            {
                FinishCallBack();
            }
        }
        else
        {
            // The callback runs once the forward fade reaches transparent.
            m_CloseBlackTweener.OnComplete(FinishCallBack);
            m_CloseBlackTweener.PlayForward();
        }
    }

    public void ShowPops(bool MaskEnable, Vector2 Size)
    {
        // The scale-in plays only when no pop was showing, so repeated calls while a pop is open
        // do not restart it.
        if (!m_PopCloseMask.enabled)
        {
            m_PopScaleTweener.Restart(true, -1f);
        }
        m_PopCloseMask.enabled = true;
        m_PopFg.enabled = m_PopCutOutMask.enabled = MaskEnable;
        if (MaskEnable)
        {
            // The frame is the content size plus a fixed margin of 95 by 99.
            m_PopFgTrans.sizeDelta = Size + new Vector2(95f, 99f);
        }
    }

    public void HidePops()
    {
        m_PopCloseMask.enabled = false;
        // Rewinding resets the pop to its pre-animation scale, ready for the next ShowPops.
        m_PopScaleTweener.Rewind();
    }

    public void Btn_ClosePop()
    {
        // When isCloseTouchPop is false, taps on the mask are ignored.
        if (isCloseTouchPop)
        {
            SoundManager.Instance.PlayEffect(SoundName.button);
            MissionManager.Instance.ClosePop();
        }
    }

    public void Btn_ScroolPage(int index)
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        MissionManager.Instance.m_MissionNow.ScroolPanel(index);
        // Re-evaluates the arrows after scrolling so they match the new panel index.
        RefreshPanelBtns();
    }

    public void RefreshPanelBtns()
    {
        // The next arrow shows while the index is below the last panel, and the previous arrow
        // while it is above 0. For example, with 3 panels at index 2, only the previous arrow
        // shows.
        if (MissionManager.Instance.m_MissionNow.m_PanelIndex < MissionManager.Instance.m_MissionNow.m_PanelNums - 1)
        {
            m_PanelNextGo.SetActive(true);
        }
        else
        {
            m_PanelNextGo.SetActive(false);
        }
        if (MissionManager.Instance.m_MissionNow.m_PanelIndex > 0)
        {
            m_PanelPreGo.SetActive(true);
        }
        else
        {
            m_PanelPreGo.SetActive(false);
        }
    }

    public void HidePanelBtns()
    {
        m_PanelNextGo.SetActive(false);
        m_PanelPreGo.SetActive(false);
    }
}
