/*
 * A share panel whose buttons play the click sound and open external links; its background can sit
 * centred or lowered.
 */
using UnityEngine;
using UnityEngine.UI;

public class Window_Share : WindowBase
{
    public Image m_BgImage;

    /// <summary>
    /// Centred puts the background at the origin; otherwise it sits 390 units lower.
    /// </summary>
    public void SetCenter(bool isCenter = true)
    {
        if (isCenter)
        {
            m_BgImage.rectTransform.anchoredPosition = new Vector2(0f, 0);
        }
        else
        {
            m_BgImage.rectTransform.anchoredPosition = new Vector2(0f, -390f);
        }
    }

    public void Btn_Taptap()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        Application.OpenURL(AppConst.TaptapUrl);
    }
    public void Btn_Weibo()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        Application.OpenURL(AppConst.weiboUrl);
    }
    public void Btn_Comment()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        Application.OpenURL(AppConst.LikeUrl);
    }
}
