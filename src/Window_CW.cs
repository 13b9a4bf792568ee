/*
 * Shows a modal confirmation dialog and pauses gameplay while it is up. Each Show method fills the
 * title and body, then picks either the single OK button or the Yes/Cancel pair, and then stores
 * the callbacks. The button-row helpers wipe both callbacks, so callbacks must be assigned after
 * calling them. Open replays a prebuilt slide-in tween and sets game time scale to 0, and Close
 * sets it back to 1.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 二次元Window
/// </summary>
public class Window_CW : WindowBase
{
    #region Inspector参数
    ///// <summary>
    ///// 确认框标题
    ///// </summary>
    public Text m_CWTitleText;
    ///// <summary>
    ///// 弹窗内容
    ///// </summary>
    public Text m_CWContent;
    ///// <summary>
    ///// ok按钮下的文字
    ///// </summary>
    public Text m_CWOKText;
    ///// <summary>
    ///// yes按钮下的Text
    ///// </summary>
    public Text m_CWYesText;
    ///// <summary>
    ///// 取消按钮下Text
    ///// </summary>
    public Text m_CWNoText;
    ///// <summary>
    ///// Yes/No 
    ///// </summary>
    public GameObject m_CWYNGo;
    ///// <summary>
    ///// 确认按钮
    ///// </summary>
    public GameObject m_CWOkGo;
    ///// <summary>
    ///// 遮罩RT
    ///// </summary>
    public RectTransform m_MaskTrans;
    /// <summary>
    /// 弹窗位移RT
    /// </summary>
    public RectTransform m_TweenTrans;
    #endregion

    #region 私有变量
    /// <summary>
    /// 确认回调
    /// </summary>
    private Action m_YesCallback;
    /// <summary>
    /// 取消回调
    /// </summary>
    private Action m_CancelCallback;
    #endregion

    #region 初始化方法 Init
    public override void Init(WindowName Name)
    {
        base.Init(Name);
        // The mask is stretched to the full screen size so that taps outside the dialog are
        // blocked.
        m_MaskTrans.sizeDelta = UIRoot.Instance.m_FullScreenSize;
        // The tween is built once, paused and kept alive with SetAutoKill(false). Each Open can
        // then replay the same 0.25 second slide to y = 0 with DORestart instead of creating a new
        // tween.
        m_TweenTrans.DOAnchorPosY(0f, 0.25f, false).SetAutoKill(false).Pause();
    }
    #endregion

    public override void Open()
    {
        base.Open();
        m_TweenTrans.DORestart();
        GameManager.Instance.GameTimeScale(0f);
    }

    public override void Close()
    {
        base.Close();
        GameManager.Instance.GameTimeScale(1f);
    }

    public void Btn_CWYes()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        // Closing before the callback runs means the callback sees time scale 1. It can also
        // reopen this dialog without the Close undoing that.
        Close();
        if (m_YesCallback != null)
        {
            m_YesCallback();
        }
    }

    public void Btn_CWCancel()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        Close();
        if (m_CancelCallback != null)
        {
            m_CancelCallback();
        }
    }

    #region 弹窗
    private void OpenCWOk()
    {
        m_CWOKText.SetText(TextID.BtnYes);
        m_CWOkGo.SetActive(true);
        m_CWYNGo.SetActive(false);
        // Clearing both callbacks stops a handler left over from an earlier dialog from firing on
        // this one.
        m_YesCallback = m_CancelCallback = null;
    }

    private void OpenCWYesNo()
    {
        m_CWYesText.SetText(TextID.BtnYes);
        m_CWNoText.SetText(TextID.BtnCancel);
        m_CWOkGo.SetActive(false);
        m_CWYNGo.SetActive(true);
        m_YesCallback = m_CancelCallback = null;
    }

    /// <summary>
    /// 连接失败弹窗
    /// </summary>
    public void ShowConnectionFailed()
    {
        m_CWTitleText.SetText(TextID.ConnectionFailedTitle);
        m_CWContent.SetText(TextID.ConnectionFailedContent);
        UIRoot.Instance.CloseLoading(false);
        // No callback is set afterwards, so OK only closes the dialog.
        OpenCWOk();
    }

    public void ShowNotConnection(Action yesCallBack)
    {
        m_CWTitleText.SetText(TextID.ConnectionFailedTitle);
        m_CWContent.SetText(TextID.ConnectionFailedContent);
        UIRoot.Instance.CloseLoading(false);
        OpenCWOk();
        this.m_YesCallback = yesCallBack;
    }
    /// <summary>
    /// 寻物完成弹窗
    /// </summary>
    public void ShowCongratulation(Action selectFinishCallBack)
    {
        this.m_CWTitleText.SetText(TextID.CongratulationTitle);
        this.m_CWContent.SetText(TextID.CongratulationContent);
        OpenCWYesNo();
        // Overrides the Yes label that OpenCWYesNo has just set.
        m_CWYesText.SetText(TextID.BtnTip);
        m_YesCallback =  () => {
            Application.OpenURL(AppConst.LikeUrl);
         };
        m_CancelCallback =  () => {
          GameManager.Instance.BackToStart();
        };
        m_CancelCallback += selectFinishCallBack;
        // Delegates combine by value, so Yes runs opening LikeUrl, then BackToStart, then
        // selectFinishCallBack, in that order. Cancel runs only the last two.
        this.m_YesCallback += this.m_CancelCallback;
    }

    /// <summary>
    /// 看广告确认窗口
    /// </summary>
    public void ShowADConfirm(Action CancelCallBack = null)
    {

    }

    /// <summary>
    /// 评价确认窗口
    /// </summary>
    public void ShowAppraiseConfirm(Action CancelFinishCallBack = null)
    {

    }

    /// <summary>
    /// 广告未获取窗口
    /// </summary>
    public void ShowAdNotReady(Action YesCallBack)
    {
        // This message has no title, so the title text is emptied rather than localised.
        m_CWTitleText.text = string.Empty;
        m_CWContent.SetText(TextID.AdNotReady);
        OpenCWOk();
        m_YesCallback = YesCallBack;
    }
    #endregion
}
