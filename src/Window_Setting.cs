/*
 * The in-game settings window: opening it refreshes localised texts and stops game time, and
 * closing it restores time. The language button cycles the stored language and pushes the new
 * texts to this window, the start window and, when present, the common window. The sound button
 * flips the stored sound flag, slides its toggle with one reusable tween, and pauses or resumes
 * music. The restart, home and hint buttons leave through the game manager or another window and
 * close this one.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Window_Setting : WindowBase
{
    #region Inspector参数
    /// <summary>
    /// 音乐按钮Image
    /// </summary>
    public Image m_SoundTrigger;
    /// <summary>
    /// 本地化文本控制
    /// </summary>
    public TextForLanguage[] m_text;
    /// <summary>
    /// 遮罩RT
    /// </summary>
    public RectTransform m_MaskTrans;
    /// <summary>
    /// 语言开关按钮RT
    /// </summary>
    public RectTransform m_LanguageBgTrans;
    /// <summary>
    /// 声音开关按钮RT
    /// </summary>
    public RectTransform m_SoundBtnTrans;
    /// <summary>
    /// 横屏模式开关GO
    /// </summary>
    public GameObject m_HorizontalGo;
    #endregion


    #region 私有变量
    /// <summary>
    /// 标记当前语言
    /// </summary>
    private int m_NowLanguage;
    /// <summary>
    /// 声音按钮Dotween
    /// </summary>
    private Tweener m_SoundTweener;
    #endregion

    #region 初始化方法 Init方法
    public override void Init(WindowName Name)
    {
        base.Init(Name);
        m_MaskTrans.sizeDelta = UIRoot.Instance.m_FullScreenSize;
        // One tween serves both directions: PlayForward slides the toggle to x = 23 for off, and
        // PlayBackwards returns it for on. Input is re-enabled when either end is reached.
        m_SoundTweener = m_SoundBtnTrans.DOAnchorPosX(23f, 0.25f, false).OnRewind(() =>
        {
            m_SoundTrigger.raycastTarget = true;
            
        }).OnComplete(() =>
        {
            m_SoundTrigger.raycastTarget = true;

        }).SetAutoKill(false).Pause();
        
    }
    #endregion

    public override void Open()
    {
        base.Open();
        // The toggle starts at the end for the stored flag (the start and common windows switch it
        // too), so a tap always plays it away from that end.
        if (GameDataManager.IsOpenSound)
            m_SoundTweener.Rewind();
        else
            m_SoundTweener.Complete();
        RefreshLanguage();
        GameManager.Instance.GameTimeScale(0);
    }

    public override void Close()
    {
        base.Close();
        GameManager.Instance.GameTimeScale(1);
    }

    /// <summary>
    /// 刷新语言
    /// </summary>
    public void RefreshLanguage()
    {
        // Skips the work when the language has not changed since the last refresh. m_NowLanguage
        // starts at 0, so the first call refreshes for any nonzero language.
        if (m_NowLanguage == GameDataManager.Language)
        {
            return;
        }
        //设置文本
        for (int i = 0; i < m_text.Length; i++)
        {

            m_text[i].UpdateText();
        }
        //标记
        m_NowLanguage = GameDataManager.Language;
        //刷新商店的文本
        WindowManager.Instance.GetWindow<Window_Start>(WindowName.Window_Start).RefreshLanguage();
        Window_Common windowCommon = WindowManager.Instance.GetWindow<Window_Common>(WindowName.Window_Common);
        if (windowCommon != null)
        {
            windowCommon.RefreshLanguageText();
        }
   
    }

    public void Btn_LanguageClick()
    {

        SoundManager.Instance.PlayEffect(SoundName.button);

        // Cycles through 1 to 5: 3 becomes 4, and 5 becomes 5 % 5 + 1 = 1.
        GameDataManager.Language = GameDataManager.Language % 5 + 1;

        LanguageManager.Instance.RefreshTexts();
        RefreshLanguage();
    }

    public void Btn_SoundClick()
    {
        // Blocks taps until the tween finishes, so a second tap cannot reverse it midway.
        m_SoundTrigger.raycastTarget = false;
        if (GameDataManager.IsOpenSound)
        {
            GameDataManager.IsOpenSound = false;
            m_SoundTweener.PlayForward();
            SoundManager.Instance.PauseBGM();
        }
        else
        {
            GameDataManager.IsOpenSound = true;
            m_SoundTweener.PlayBackwards();
            SoundManager.Instance.PlayBGM();
        }
        SoundManager.Instance.PlayEffect(SoundName.button);

    }
    /// <summary>
    /// 再试一次
    /// </summary>
    public void Btn_Restart()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        // Reloads the mission that is currently playing; Close then sets time scale back to 1.
        GameManager.Instance.GoTo(MissionManager.Instance.m_MissionNow.m_MissionName);
        Close();
    }

    /// <summary>
    /// 回到首页
    /// </summary>
    public void Btn_Home()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        GameManager.Instance.BackToStart();
        Close();
    }

    /// <summary>
    /// 获取提示action
    /// </summary>
    public void Btn_GetHint()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        AdManager.Instance.HideClueAd();
        Close();
        WindowManager.Instance.OpenWindow<Window_AlreadyBuyTip>(WindowName.Window_AlreadyBuyTip);
    }
}
