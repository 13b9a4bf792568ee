/*
 * Shows the current level's hints as a pager of images, and unlocks the next hint through a
 * rewarded video, an app rating, or at once when UIRoot.Instance.IsNoAd is set. Open stores the
 * level id, pauses game time and calls ShowTyep, which shows one of three panels: the hint pager,
 * a first-unlock panel or a no-hint panel. The pager works over nowMisAreadyBuyTipIDs, the level's
 * unlocked hint ids, with nowIndex as the page on screen. CheckBuy finds the next hint still to
 * unlock, and each unlock is saved through TipManager and inserted at nowIndex. Close resets the
 * pager and restores time scale.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
public class Window_AlreadyBuyTip : WindowBase
{
    /// <summary>
    /// Unlocked hint ids for m_MissionId. EnterTip replaces and sorts this list, and every page
    /// index refers to a position in it.
    /// </summary>
    private List<string> nowMisAreadyBuyTipIDs = new List<string>();
    public Image m_TipImage;
    public RectTransform m_TipImageConent;
    public Image m_BtnPreImage;
    public Image m_BtnNextImage;
    public Image m_MaskImage;
    public Text m_titleText;
    /// <summary>
    /// These three panels are found by child name in Awake, and ShowTyep keeps at most one of them
    /// active.
    /// </summary>
    GameObject tipPanel;
    GameObject firstBuyPanel;
    public Text m_firstBuyText;
    GameObject noTipPanel;
    public Image m_videoImage;
    /// <summary>
    /// Taken in Awake from m_TipImage's object; ShowImage sets its ratio for each sprite.
    /// </summary>
    AspectRatioFitter m_AspectRatioFitter;
    /// <summary>
    /// Page shown in the pager. OnBtnNextTouch can move it one past the end, which is the signal to
    /// unlock a new hint.
    /// </summary>
    private int nowIndex;
    private int infoCount;
    Vector2 initPos;
    /// <summary>
    /// Set by Open to the current MissionName value plus one, so enum value 0 gives id 1. Every
    /// TipManager lookup here uses it.
    /// </summary>
    int m_MissionId;

    private void Awake()
    {
        RectTransform rect = (RectTransform)transform;
        this.initPos = rect.anchoredPosition;
        this.initPos.y += 50;

        // Each Find must succeed, or reading .gameObject throws. All panels start hidden so that
        // only ShowTyep decides which one appears.
        tipPanel = this.transform.Find("TipsPanel").gameObject;
        firstBuyPanel = this.transform.Find("FirstBuyPanel").gameObject;
        noTipPanel = this.transform.Find("NoBuyPanel").gameObject;
        tipPanel.SetActive(false);
        firstBuyPanel.SetActive(false);
        noTipPanel.SetActive(false);
        m_AspectRatioFitter = m_TipImage.gameObject.GetComponent<AspectRatioFitter>();
    }

    public override void Init(WindowName Name)
    {
        base.Init(Name);
    }

    /// <summary>
    /// Clears the pager state so the next Open rebuilds it from TipManager, and sets time scale
    /// back to 1 to undo the pause from Open.
    /// </summary>
    public override void Close()
    {
        base.Close();
        this.nowIndex = 0;
        this.infoCount = 0;
        this.nowMisAreadyBuyTipIDs.Clear();

        GameManager.Instance.GameTimeScale(1, false);

        // The clue ad comes back only while the result window is active; its Btn_GetHint hides the
        // ad before opening this window.
        Window_BackUI window_backUI = WindowManager.Instance.GetWindow<Window_BackUI>(WindowName.Window_BackUI);
        if (window_backUI != null && window_backUI.gameObject.activeSelf)
            AdManager.Instance.ShowClueAd(false);
    }

    bool IsNowMissionAreadyBuyTip()
    {
        // True when TipManager holds at least one unlocked hint for this level.
        List<string> list = TipManager.Instance.GetMissionAreadyBuyTips(m_MissionId);
        return list.Count > 0;
    }

    private void ShowTyep()
    {
        // Three outcomes. If unlocked hints exist, the pager is shown. If none are unlocked but
        // EnterFisrtTip finds a hint whose step is not finished, the first-unlock panel is shown.
        // Otherwise the no-hint panel is shown.
        if (IsNowMissionAreadyBuyTip())
        {
            tipPanel.SetActive(true);
            firstBuyPanel.SetActive(false);
            noTipPanel.SetActive(false);
            EnterTip();
        }
        else
        {
            TipsInfo tipsInfo = EnterFisrtTip();
            if (tipsInfo == null)
            {
                tipPanel.SetActive(false);
                firstBuyPanel.SetActive(false);
                noTipPanel.SetActive(true);
            }
            else
            {
                noTipPanel.SetActive(false);
                tipPanel.SetActive(false);
                firstBuyPanel.SetActive(true);

                // The rating text is used only when the player has not rated yet and the level's
                // enum value is 3 or more. OnClickYesButton tests the same condition, so the text
                // matches what the Yes button does.
                if (!GameDataManager.IsApprise && (int)MissionManager.Instance.m_MissionNow.m_MissionName >= 3)
                {
                    m_firstBuyText.SetText(TextID.AppraiseTitle);

                }
                else
                {
                    m_firstBuyText.SetText(TextID.AdRewardGold);
                }
            }
        }
    }

    private void EnterTip()
    {
        m_videoImage.SetActive(false);
        this.infoCount = 0;
        this.nowMisAreadyBuyTipIDs.Clear();
        // The field now refers to the list returned by TipManager, and the sort below reorders
        // that list in place.
        this.nowMisAreadyBuyTipIDs = TipManager.Instance.GetMissionAreadyBuyTips(m_MissionId);

        // Exchange sort: for each i it swaps with every earlier j that compares greater, which
        // leaves the list ascending by string.Compare. Example [b, c, a]: at i=1 there is no swap;
        // at i=2, j=0 swaps to give [a, c, b], then j=1 swaps to give [a, b, c].
        for (int i = 1; i < this.nowMisAreadyBuyTipIDs.Count; i++)
        {
            for (int j = 0; j < i; j++)
            {
                if (string.Compare(this.nowMisAreadyBuyTipIDs[i], this.nowMisAreadyBuyTipIDs[j]) < 0)
                {
                    string temp = this.nowMisAreadyBuyTipIDs[j];
                    this.nowMisAreadyBuyTipIDs[j] = this.nowMisAreadyBuyTipIDs[i];
                    this.nowMisAreadyBuyTipIDs[i] = temp;
                }
            }
        }


        if (this.nowMisAreadyBuyTipIDs.Count > 0)
        {
            // A single unlocked hint: both arrows are hidden and that hint is shown. The buttons
            // are then set by whether its step is done and whether CheckBuy finds a further hint.
            if (this.nowMisAreadyBuyTipIDs.Count == 1)
            {

                this.m_BtnPreImage.gameObject.SetActive(false);
                this.m_BtnNextImage.gameObject.SetActive(false);
                this.m_videoImage.SetActive(false);
                ShowLastImage();


                // IsCheckOk is true only when every condition of this hint is recorded as done in
                // GameDataManager.
                if (IsCheckOk(this.nowMisAreadyBuyTipIDs[0]))
                {

                    TipsInfo tipsInfo = this.CheckBuy();
                    if (tipsInfo != null)
                    {
                        // Next and the video icon appear only when a further hint can be unlocked;
                        // pressing Next past the last page starts that unlock.
                        this.m_BtnNextImage.gameObject.SetActive(true);
                        m_videoImage.SetActive(true);
                    }
                    else
                    {
                        this.m_BtnPreImage.gameObject.SetActive(true);
                        this.m_BtnNextImage.gameObject.SetActive(false);
                        firstBuyPanel.SetActive(false);
                    }
                }
                else
                {

                    TipsInfo tipsInfo = this.CheckBuy();
                    if (tipsInfo != null)
                    {
                        this.m_BtnNextImage.gameObject.SetActive(true);
                        m_videoImage.SetActive(true);
                    }
                }
            }
            else
            {
                // Several hints: the first hint whose step is not finished is shown, so the player
                // lands on the step they are on now.
                m_BtnPreImage.gameObject.SetActive(false);
                m_videoImage.SetActive(false);
                int checkIndex = -1;

                for (int i = 0; i < nowMisAreadyBuyTipIDs.Count; i++)
                {
                    string tipId = nowMisAreadyBuyTipIDs[i];
                    if (!IsCheckOk(tipId))
                    {
                        ShowImageById(tipId);
                        checkIndex = i;
                        break;
                    }
                }
                if (checkIndex > -1)
                {
                    // The first unfinished hint is the last one, so the last page is shown. Pre is
                    // offered, and Next with the video icon appears when another hint can be
                    // unlocked.
                    if (checkIndex + 1 == nowMisAreadyBuyTipIDs.Count)
                    {
                        m_videoImage.SetActive(false);
                        TipsInfo tipsInfo = this.CheckBuy();
                        if (tipsInfo != null)
                        {

                            m_videoImage.SetActive(true);
                            m_BtnNextImage.gameObject.SetActive(true);

                        }
                        if (nowMisAreadyBuyTipIDs.Count == 1)
                        {
                            m_BtnPreImage.gameObject.SetActive(false);
                        }
                        else
                        {
                            m_BtnPreImage.gameObject.SetActive(true);
                        }


                        ShowLastImage();
                    }
                    else
                    {
                        // The first unfinished hint has later pages after it, so Next is always
                        // shown below. Pre is hidden only when that hint is the first page.
                        if (checkIndex == 0)
                        {
                            m_BtnPreImage.gameObject.SetActive(false);
                            if (checkIndex + 1 == nowMisAreadyBuyTipIDs.Count)
                            {
                                TipsInfo tipsInfo = this.CheckBuy();
                                if (tipsInfo != null)
                                {
                                    m_videoImage.SetActive(true);
                                    this.m_BtnNextImage.gameObject.SetActive(true);
                                }
                                else
                                {
                                    this.m_BtnNextImage.gameObject.SetActive(false);
                                    firstBuyPanel.SetActive(false);
                                }
                            }
                        }
                        else
                        {
                            m_BtnPreImage.gameObject.SetActive(true);
                        }
                        this.m_BtnNextImage.gameObject.SetActive(true);
                    }
                }
                else
                {
                    // Every unlocked hint's step is done. The pager opens on the last page, and
                    // Next stays only if CheckBuy finds a hint to unlock.
                    ShowLastImage();
                    m_BtnPreImage.gameObject.SetActive(true);
                    TipsInfo tipsInfo = this.CheckBuy();
                    this.m_BtnNextImage.gameObject.SetActive(true);

                    if (tipsInfo != null)
                    {
                        m_videoImage.SetActive(true);
                        this.m_BtnNextImage.gameObject.SetActive(true);
                    }
                    else
                    {
                        this.m_BtnNextImage.gameObject.SetActive(false);
                        firstBuyPanel.SetActive(false);
                    }

                }
            }

            RefreshToalGold();

        }
        else
        {
            // An empty list leaves nothing to page through, so the window closes.
            Close();
        }
    }



    private bool isShowLast(int index)
    {
        // True when index is the last position in nowMisAreadyBuyTipIDs.
        if (index + 1 == nowMisAreadyBuyTipIDs.Count)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public override void Open()
    {
        base.Open();
        // m_MissionId must be set before ShowTyep, because every TipManager lookup it triggers
        // reads this id.
        m_MissionId = (int)MissionManager.Instance.m_MissionNow.m_MissionName + 1;
        ShowTyep();
        // Time scale 0 pauses the game while hints are on screen; Close sets it back to 1.
        GameManager.Instance.GameTimeScale(0, false);

    }

    public void ShowLastImage()
    {
        // On an empty list this gives -1, and ShowImage's bounds check then draws nothing. The
        // mask keeps its RGB and only its alpha is set.
        this.nowIndex = this.nowMisAreadyBuyTipIDs.Count - 1;
        this.ShowImage(this.nowIndex);
        m_MaskImage.color = new Color(m_MaskImage.color.r, m_MaskImage.color.g, m_MaskImage.color.b, 0.39215686274509803921568627450980f);
    }

    public void NowUnlockImage(string ID)
    {

        // Inserts at nowIndex. In OnBtnNextTouch the index is already one past the end, so the id
        // is appended: [a, b] with nowIndex 2 becomes [a, b, c], and c is shown.
        nowMisAreadyBuyTipIDs.Insert(this.nowIndex, ID);
        this.ShowImage(this.nowIndex);

        if (nowMisAreadyBuyTipIDs.Count > 0)
        {
            m_BtnPreImage.gameObject.SetActive(true);
        }
    }

    private void ShowImage(int index)
    {
        // Out-of-range indexes do nothing, so callers may pass -1 or the list count.
        if (this.nowMisAreadyBuyTipIDs.Count > 0 && index > -1 && index < this.nowMisAreadyBuyTipIDs.Count)
        {
            TipsInfo tipsInfo = TipManager.Instance.GetTipInfoByID(this.nowMisAreadyBuyTipIDs[index]);

            // The hint's UseGold value, turned to a string, is used as the language key for the
            // title.
            m_titleText.text = LanguageManager.Instance.GetText(tipsInfo.UseGold.ToString());
            Sprite sprite = AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.textures, tipsInfo.PicName);
            m_TipImage.sprite = sprite;

            // The fitter gets the sprite's width-to-height ratio so the image keeps its
            // proportions, and the scroll content is moved back to its origin for each new page.
            m_AspectRatioFitter.aspectRatio = sprite.textureRect.width / sprite.textureRect.height;
            m_TipImageConent.anchoredPosition = Vector2.zero;
        }
    }

    private void ShowImageById(string id)
    {
        // Shows the first matching id and moves nowIndex to it; when there is no match, the page
        // and index stay as they were.
        for (int i = 0; i < nowMisAreadyBuyTipIDs.Count; i++)
        {
            if (nowMisAreadyBuyTipIDs[i].Equals(id.ToString()))
            {
                ShowImage(i);
                nowIndex = i;
                break;
            }
        }
    }

    public void OnBtnPreTouch()
    {

        // The index is decremented before the check. Landing on page 0 hides Pre, and the video
        // icon is hidden because it belongs only to a page that offers an unlock.
        this.nowIndex--;
        if (this.nowIndex >= 0)
        {
            this.m_BtnNextImage.gameObject.SetActive(true);
            this.ShowImage(this.nowIndex);
            if (this.nowIndex == 0)
            {
                this.m_BtnPreImage.gameObject.SetActive(false);
            }
            m_videoImage.SetActive(false);
        }
    }

    public void OnBtnNextTouch()
    {
        // After the increment there are three cases: a real page is shown; or the index has passed
        // the end and the next hint is unlocked; or, when nothing can be unlocked or the unlock does
        // not happen (no ad ready, a failed video), the index steps back.
        this.nowIndex++;
        if (nowMisAreadyBuyTipIDs.Count > 1)
        {
            this.m_BtnPreImage.gameObject.SetActive(true);
        }

        bool showImage = false;
        if (this.nowIndex < this.nowMisAreadyBuyTipIDs.Count)
        {
            this.ShowImage(this.nowIndex);
            showImage = true;
        }

        if (showImage)
        {
            // On the last real page, Next stays only while another hint can be unlocked.
            if (this.nowIndex + 1 >= this.nowMisAreadyBuyTipIDs.Count)
            {
                TipsInfo tipsInfo = this.CheckBuy();
                if (tipsInfo != null)
                {
                    m_videoImage.SetActive(true);
                    this.m_BtnNextImage.gameObject.SetActive(true);
                }
                else
                {
                    this.m_BtnNextImage.gameObject.SetActive(false);
                }
            }
            else
            {
                Debug.Log("===========OnBtnNextTouch===========1");
            }
        }
        else
        {
            TipsInfo canBuy = this.CheckBuy();
            if (canBuy != null)
            {
                Debug.Log("next     " + UIRoot.Instance.IsNoAd);
                // With IsNoAd set, the unlock happens at once with no video.
                if (UIRoot.Instance.IsNoAd)
                {
                    SaveTipData(canBuy.ID);
                    NowUnlockImage(canBuy.ID);
                    RefreshToalGold();
                    TipsInfo currentCanBuy = CheckBuy();
                    if (currentCanBuy != null)
                    {
                        m_BtnNextImage.gameObject.SetActive(true);
                    }
                    else
                    {
                        m_BtnNextImage.gameObject.SetActive(false);
                    }

                }
                else
                {
                    // The video is shown only when AdManager reports a rewarded ad ready;
                    // otherwise UIRoot shows a top message.
                    if (AdManager.Instance.IsRewardAdOk())
                    {
                        AdManager.Instance.ShowRewardAd((isSucceed) =>
                        {
                            Debug.Log("isSucceed " + isSucceed);
                            // The hint is unlocked only when the video reports success. canBuy was
                            // taken before the video started, so the same hint is unlocked.
                            if (isSucceed)
                            {
                                SaveTipData(canBuy.ID);
                                NowUnlockImage(canBuy.ID);
                                RefreshToalGold();
                                TipsInfo currentCanBuy = CheckBuy();
                                if (currentCanBuy != null)
                                {
                                    m_BtnNextImage.gameObject.SetActive(true);
                                }
                                else
                                {
                                    m_BtnNextImage.gameObject.SetActive(false);
                                }
                            }
                            else
                            {
                                // Nothing unlocked: back on the last real page.
                                this.nowIndex--;
                            }

                        }, false);
                    }
                    else
                    {
                        this.nowIndex--;
                        UIRoot.Instance.ShowTop("108");
                    }

                }
            }
            else
            {
                // Steps back so nowIndex stays on the last real page, then hides Next because
                // nothing remains to unlock.
                this.nowIndex--;
                this.m_BtnNextImage.gameObject.SetActive(false);
                firstBuyPanel.SetActive(false);
                this.m_BtnPreImage.gameObject.SetActive(true);
            }
        }
    }

    private TipsInfo CheckBuy()
    {
        TipsInfo result = null;
        // Returns the first hint, in TipManager's order for this level, whose step is not finished
        // and that is not yet unlocked. Returns null when there is none or the list is null.
        List<TipsInfo> missionTipsInfos = TipManager.Instance.GetNowMissionAllTipsInfo(m_MissionId);
        if (missionTipsInfos != null)
        {
            for (int i = 0; i < missionTipsInfos.Count; i++)
            {
                if (IsCanBuy(missionTipsInfos[i].ID))
                {
                    if (!TipManager.Instance.IsUnLock(missionTipsInfos[i].ID))
                    {
                        result = missionTipsInfos[i];
                        break;
                    }
                }
            }
        }
        return result;
    }

    /// <summary>
    /// 判断是否完成步骤
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    private bool IsCheckOk(string id)
    {
        // Condition holds comma-separated operation keys. The result is true only if
        // GetOpreationData is true for every key: "a,b" with only a done gives false.
        TipsInfo tipsInfo = TipManager.Instance.GetTipInfoByID(id);
        string condition = tipsInfo.Condition;
        string[] conditionArry = condition.Split(',');
        bool allDone = true;
        for (int i = 0; i < conditionArry.Length; i++)
        {
            if (!GameDataManager.GetOpreationData(conditionArry[i]))//按钮是否点
            {
                allDone = false;
            }
        }
        return allDone;
    }

    /// <summary>
    /// 是不是可以解锁了
    /// </summary>
    /// <param name="ID"></param>
    /// <returns></returns>
    private bool IsCanBuy(string ID)
    {
        // The exact negation of IsCheckOk: true as soon as one condition key is not yet done, so a
        // hint can be unlocked only while its step is unfinished.
        bool result = true;
        TipsInfo tipsInfo = TipManager.Instance.GetTipInfoByID(ID);
        string condition = tipsInfo.Condition;
        string[] conditionArry = condition.Split(',');
        bool isFind = false;
        for (int i = 0; i < conditionArry.Length; i++)
        {
            if (!GameDataManager.GetOpreationData(conditionArry[i]))
            {
                isFind = true;
                break;
            }
        }
        if (!isFind)
        {
            result = false;
        }
        return result;
    }

    private void SaveTipData(string ID)
    {
        // Once the id is stored through TipManager, CheckBuy skips it and GetMissionAreadyBuyTips
        // includes it.
        TipManager.AddUnLockTip(ID);
    }



    private void RefreshToalGold()
    {
    }



    //Btn GoStore
    public void Btn_GoStore()
    {
        // Opens the store window before this one closes, so Close's time-scale reset runs after
        // the store is open.
        WindowManager.Instance.OpenWindow<Window_Store>(WindowName.Window_Store);
        Close();
    }

    //Btn 关闭
    public void Btn_FirstPanelClose()
    {
        Close();
    }

    public void Btn_FirstPanelBuyTip()
    {
    }

    private TipsInfo EnterFisrtTip()
    {
        TipsInfo result = null;
        // Like CheckBuy, but it ignores the unlocked state. It returns the first hint whose step
        // is unfinished, and ShowTyep uses it to decide whether the first-unlock panel can be
        // offered.
        List<TipsInfo> missionTipsInfos = TipManager.Instance.GetNowMissionAllTipsInfo(m_MissionId);
        if (missionTipsInfos != null)
        {
            for (int i = 0; i < missionTipsInfos.Count; i++)
            {
                if (IsCanBuy(missionTipsInfos[i].ID))
                {
                    result = missionTipsInfos[i];
                    break;
                }
            }
        }
        return result;

    }

    //btn解锁拼图
    public void OnBtnBuyPuzzles()
    {

        TipsInfo tipsInfo = EnterFisrtTip();
        if (tipsInfo != null)
        {
        }
    }


    public static Window_AlreadyBuyTip OpenWindow()
    {
        // OpenWindow opens the window through WindowManager, and GetWindow only fetches the
        // existing instance.
        return WindowManager.Instance.OpenWindow<Window_AlreadyBuyTip>(WindowName.Window_AlreadyBuyTip);
    }

    public static Window_AlreadyBuyTip GetWindow()
    {
        return WindowManager.Instance.GetWindow<Window_AlreadyBuyTip>(WindowName.Window_AlreadyBuyTip);
    }

    public void OnClickYesButton()
    {
        // Three reward paths: IsNoAd rewards at once; the rating path opens LikeUrl and rewards
        // after a DelayStart of 1; otherwise a rewarded video must play first.
        if (UIRoot.Instance.IsNoAd)
        {
            ShowReward();
        }
        else
        {
            if (!GameDataManager.IsApprise && (int)MissionManager.Instance.m_MissionNow.m_MissionName >= 3)
            {
                Application.OpenURL(AppConst.LikeUrl);
                // IsApprise is set so the rating path and the rating text are not offered again.
                GameDataManager.IsApprise = true;
                CoroutineManager.Instance.DelayStart(1, () =>
                {
                    ShowReward();
                });
            }
            else
            {
                AdManager.Instance.ShowRewardAd((isSucceed) =>
                {
                    // IsRewardAdOk is checked inside the callback, after the video. A reward is
                    // given only if that check passes and isSucceed is true; otherwise a top
                    // message is shown.
                    if (AdManager.Instance.IsRewardAdOk())
                    {
                        if (isSucceed)
                        {
                            ShowReward();
                        }
                    }
                    else
                    {
                        UIRoot.Instance.ShowTop("108");
                    }

                }, false);
            }
        }
    }

    private void ShowReward()
    {

        // Unlocks the next hint, then ShowTyep rebuilds the panels from TipManager, so the
        // first-unlock panel gives way to the pager.
        TipsInfo tipsInfo = this.CheckBuy();
        if (tipsInfo != null)
        {

            this.SaveTipData(tipsInfo.ID);
            this.NowUnlockImage(tipsInfo.ID);
            this.ShowTyep();
        }
    }


    public void OnClickNoButton()
    {
        // Closes through WindowBase's Btn_CloseWindow.
        Btn_CloseWindow();

    }
}
