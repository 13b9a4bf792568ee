/*
 * Result window for a finished level. Open(isSuccess, isGameOver) shows at most one of the
 * success, failure or game-over panels and hides the banner ad. Its buttons restart, go home, go
 * to the next level, open social links, share, or open hints. Close hides the success and failure
 * panels and the clue ad.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class Window_BackUI : WindowBase
{
    public GameObject m_SuccessGo;
    public GameObject m_FailedGo;
    public GameObject m_GameOver;

    public Sprite[] m_evaluationSpite;
    public Image m_Btn_Next;

    //Init Window
    public override void Init(WindowName Name)
    {
        base.Init(Name);
    }

    public void Open(bool isSuccess, bool isGameOver = false)
    {
        // With raycastTarget off, the loading background no longer catches clicks over this
        // window.
        UIRoot.Instance.m_LoadingBg.raycastTarget = false;
        if (!isGameOver)
        {
            // The hint window is closed for a normal result and left as it is on game over.
            WindowManager.Instance.CloseWindow(WindowName.Window_AlreadyBuyTip);
        }
        WindowManager.Instance.GetWindow<Window_Common>(WindowName.Window_Common).Btn_OtherClose();
        // All three panels are hidden first, so after Open only the panel chosen below is active.
        m_GameOver.SetActive(false);
        m_FailedGo.SetActive(false);
        m_SuccessGo.SetActive(false);

        if (!isGameOver)
        {
            AdManager.Instance.ShowClueAd(false);
            if (isSuccess)
            {
                if (!m_FailedGo.gameObject.activeSelf)
                {
                    m_SuccessGo.SetActive(true);
                    SoundManager.Instance.PlaySuccess();

                    // On Mission16 the Next button shows the second sprite and Btn_Next opens
                    // LikeUrl instead of loading a level; every other level uses the first sprite.
                    if (MissionManager.Instance.m_MissionNow.m_MissionName == MissionName.Mission16)
                    {
                        m_Btn_Next.sprite = m_evaluationSpite[1];
                    }
                    else
                    {
                        m_Btn_Next.sprite = m_evaluationSpite[0];
                    }
                }
            }
            else
            {
                if (!m_SuccessGo.gameObject.activeSelf)
                {
                    m_FailedGo.SetActive(true);
                    SoundManager.Instance.PlayFailed();
                }
            }
        }
        else
        {
            // On game over, only isSuccess true shows the game-over panel; false shows no panel at
            // all.
            if (isSuccess)
            {
                m_GameOver.SetActive(true);
            }

        }
        AdManager.Instance.HideBannerAd();
    }

    //Close Window
    public override void Close()
    {
        base.Close();
        // The game-over panel is not hidden here; the next Open hides it.
        m_SuccessGo.SetActive(false);
        m_FailedGo.SetActive(false);
        AdManager.Instance.HideClueAd();
    }

    public void Btn_Home()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        GameManager.Instance.BackToStart();
        Close();
    }

    public void Btn_Restart()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        // Restart reloads the current level by calling GoTo with its own MissionName.
        GameManager.Instance.GoTo(MissionManager.Instance.m_MissionNow.m_MissionName);

        Close();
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

    public void Btn_like()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        WindowManager.Instance.OpenWindow<Window_Share>(WindowName.Window_Share).SetCenter(false);
    }

    public void Btn_Next()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        // Matches the sprite chosen in Open: on Mission16 the button opens LikeUrl and the window
        // stays open.
        if (MissionManager.Instance.m_MissionNow.m_MissionName == MissionName.Mission16)
        {
            Application.OpenURL(AppConst.LikeUrl);
            SoundManager.Instance.PlayEffect(SoundName.button);
        }
        else
        {
            Close();
            GameManager.Instance.GoNext();
        }
    }

    public void Btn_GetHint()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        // The clue ad is hidden before hints open. Window_AlreadyBuyTip's Close shows it again
        // while this window is still active, and its Open pauses game time.
        AdManager.Instance.HideClueAd();
        WindowManager.Instance.OpenWindow<Window_AlreadyBuyTip>(WindowName.Window_AlreadyBuyTip);
    }
}
