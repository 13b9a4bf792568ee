/*
 * Rating prompt. Init fills the localised texts, stretches the mask to UIRoot's full-screen size
 * and calls HideBlack. The rate button opens AppConst.LikeUrl, and any close also closes
 * Window_Chat and calls GameManager.BackToStart.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;

public class Window_Aprise : WindowBase
{
    #region
    public Text m_ContentText;
    public Text m_ApriseText;
    public Text m_CancelText;
    public RectTransform m_MaskTrans;
    #endregion

    #region Override
    public override void Init(WindowName Name)
    {
        base.Init(Name);
        m_MaskTrans.sizeDelta = UIRoot.Instance.m_FullScreenSize;
        m_ApriseText.SetText(TextID.BtnAppraise);
        m_CancelText.SetText(TextID.BtnCancel);
        m_ContentText.text = LanguageManager.Instance.GetText("2049");

        UIRoot.Instance.HideBlack(true);
    }

    public override void Close()
    {
        // Btn_Aprise also closes through here, so rating the game also ends in BackToStart.
        base.Close();

        WindowManager.Instance.CloseWindow(WindowName.Window_Chat);
        GameManager.Instance.BackToStart();
    }



    #endregion

    #region Public

    public void Btn_Aprise()
    {
        Application.OpenURL(AppConst.LikeUrl);

        Close();
    }

    #endregion
}
