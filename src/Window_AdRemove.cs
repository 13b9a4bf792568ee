/*
 * Sets up the ad-removal prompt. Init fills the localised labels, hides the restore control and
 * sizes the tip panel to fit its info text. Both buttons play the click sound and then close the
 * window.
 */
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Purchasing;
public class Window_AdRemove : WindowBase
{

    public Text m_TipText;
    public Text m_RestoreText;
    public Text m_TipPriceText;
    public Text m_TipInfoText;
    public RectTransform m_TipTrans;
    public GameObject m_RestoreGo;
    public override void Init(WindowName Name)
    {
        base.Init(Name);
        m_TipText.SetText(TextID.BtnTip);
        m_TipInfoText.SetText(TextID.TipText);
        m_RestoreText.SetText(TextID.BtnRestorePurchase);
        RefreshMoney();
        m_RestoreGo.SetActive(false);
        // The height follows the info text's preferred height, so this must run after
        // m_TipInfoText gets its text above; the width is left as it was.
        m_TipTrans.sizeDelta = new UnityEngine.Vector2(m_TipTrans.sizeDelta.x, m_TipInfoText.preferredHeight + 250);


    }
    public void RefreshMoney()
    {

    }
    public void Btn_BuyAd()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);

        Close();
    }

    public void Btn_RestorePurchase()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        Close();
    }
}
