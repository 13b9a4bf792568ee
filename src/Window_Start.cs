/*
 * The start screen. Init plays the background music, picks a title sprite by language, unlocks
 * level cells up to the saved progress, and animates the doorplate down before showing the player
 * image; OpenDoor reverses that animation. Progress lives in GameDataManager.LastMission, and
 * updateLock copies it into m_SelectIndex whenever the screen opens or the level panel changes. So
 * m_SelectIndex is both the highest unlocked level and the level that Btn_Start launches. Other
 * buttons open the share, store, settings and ad-removal windows, toggle sound, or wipe saved
 * data.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Window_Start : WindowBase
{

    public GameObject m_MissionSelectPanel;//选关总对象
    /// <summary>
    /// The highest unlocked level index, refreshed from LastMission by updateLock; it is 0 when
    /// there is no progress.
    /// </summary>
    private int m_SelectIndex;//选关索引
    private int m_NowLanguage;//标记当前的语言
    [Header("选关UI")]
    public GameObject[] m_cellObject;//锁定信物外层对象
    public Image[] m_lockImage;//锁定图片阵列

    //暂时测试用开关
    public Button[] m_bombButton;

    //选关信物图
    public Image m_showImage;

    public Image m_soundImage;
    public Sprite[] m_soundSprite;
    public Sprite[] m_titleSprite;
    public Image m_titleImage;

    /// <summary>
    /// 门牌
    /// </summary>
    public GameObject m_doorplateObject;

    public Image[] m_doorImage;

    public Image m_playerImage;

    #region 初始化方法 Init
    public override void Init(WindowName Name)
    {
        base.Init(Name);

        //BGM
        SoundManager.Instance.PlayBGM(SoundName.bgm);
        //初始化上一次的进度
        if (GameDataManager.LastMission != -1)
        {
            m_SelectIndex = GameDataManager.LastMission;
        }
        //初始化章节锁
        updateLock();

        //初始化剩余广告
        //根据进度，初识化剩余广告
        updateAdState();

        m_NowLanguage = GameDataManager.Language;
        Debug.Log("m_NowLanguage =" + m_NowLanguage);
        // Language 1 keeps the sprite already on the image; language 4 uses the first title
        // sprite, and every other language uses the second.
        if (m_NowLanguage == 1)
        {
        }
        else if (m_NowLanguage == 4)
        {
            m_titleImage.sprite = m_titleSprite[0];
        }
        else
        {
            m_titleImage.sprite = m_titleSprite[1];
        }
        m_titleImage.SetNativeSize();
        DoorplateSpringback();
    }
    #endregion

   private void DoorplateSpringback()
    {              
        var seq = DOTween.Sequence();
        // The doorplate settles at local y = 0 over one second. Only then is the player image
        // shown and made clickable.
        seq.Append(m_doorplateObject.transform.DOLocalMoveY(0,1f));
        seq.AppendCallback(() =>
        {
            m_playerImage.Show();
            m_playerImage.raycastTarget = true;
        });
    }

    /// <summary>
    /// 根据进度，初识化剩余广告
    /// </summary>
    public void updateAdState()
    {
    }


    public override void Open()
    {
        base.Open();
        // Stops any sound effect still playing when the screen reappears.
        SoundManager.Instance.StopEffect();
        //判断进度
        updateLock();
    }

    /// <summary>
    /// 刷新语言
    /// </summary>
    public void RefreshLanguage()
    {
    }

    /// <summary>
    /// 删除进度 测试用
    /// </summary>
    public void DeleteSave()
    {
        MissionManager.Instance.ClearAll();
        GameDataManager.LastMission = -1;
        // With LastMission back at -1, updateLock unlocks only level 0.
        updateLock();
    }

    /// <summary>
    /// 刷新关卡
    /// </summary>
    /// <param name="index"></param>
    public void RefreshMission(int index)
    {

    }

    public void OpenDoor()
    {
        // Both door halves shrink to zero width over one second while keeping a height of 726, and
        // the doorplate rises to y = 700; this is the reverse of DoorplateSpringback.
        m_doorImage[0].rectTransform.DOSizeDelta(new Vector2(0,726), 1f);
        m_doorImage[1].rectTransform.DOSizeDelta(new Vector2(0,726), 1f);
        m_doorplateObject.transform.DOLocalMoveY(700,1f);
        NorvarioSDK.Instance.StartNetWorkCheck = true;
        m_playerImage.Hide();
        m_playerImage.raycastTarget = false;
    }


    public void Btn_Like()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        // SetCenter, with its default of true, shows the share panel centred.
        WindowManager.Instance.OpenWindow<Window_Share>(WindowName.Window_Share).SetCenter();
    }

    public void Btn_MoreGame()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);

        Application.OpenURL(AppConst.MoreGameUrl);
    }

    public void Btn_Store()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        WindowManager.Instance.OpenWindow<Window_Store>(WindowName.Window_Store);
    }

    public void Btn_SettingClick()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        // From the start screen, the horizontal mode toggle in settings is hidden.
        WindowManager.Instance.OpenWindow<Window_Setting>(WindowName.Window_Setting).m_HorizontalGo.SetActive(false);
    }

    /// <summary>
    /// 恢复购买
    /// </summary>
    public void Btn_Restore()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
    }

    /// <summary>
    /// 钥匙加法
    /// </summary>
    public void Btn_MissionNext(int value)
    {
    }

    /// <summary>
    /// 进入剧情
    /// </summary>
    public void Btn_MissionClick()
    {
    }

    /// <summary>
    /// 删除关卡信息
    /// </summary>
    public void Btn_DeleteMissionInfo()
    {
    }

    /// <summary>
    /// 打开关卡选择
    /// </summary>
    public void Btn_OpenMissionPanel()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        m_MissionSelectPanel.SetActive(true);
    }


    #region 选关界面的点击事件

    /// <summary>
    /// 关闭关卡界面
    /// </summary>
    public void Btn_CloseMissionPanel()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        m_MissionSelectPanel.SetActive(false);
    }
    #endregion


    /// <summary>
    /// 清理信息
    /// </summary>
    public void Btn_DeleteInfos()
    {
        PlayerPrefs.DeleteAll();
        FileManager.DeleteFile("GameTips");
    }

    /// <summary>
    /// 开起控制台
    /// </summary>
    public void Btn_OpenConsolo()
    {
        GameObject debugObject = GameObject.Find("Debug");
        if (debugObject != null)
        {
            LogToScreen logToScreen = debugObject.GetComponent<LogToScreen>();
            if (logToScreen != null)
            {
                logToScreen.m_DrawWindow = true;
            }
        }
    }

    public void Btn_Start()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        // Launches the level in m_SelectIndex, which updateLock keeps equal to the saved progress.
        GameManager.Instance.StartMission((MissionName)m_SelectIndex);
    }

    public void Btn_OpenSelect()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        m_MissionSelectPanel.SetActive(true);
        updateLock();
    }

    /// <summary>
    /// 返回按钮事件
    /// </summary>
    public void BackButton(int index)
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        // updateLock runs again so the cells match the stored progress.
        m_MissionSelectPanel.SetActive(false);
        updateLock();
    }

    /// <summary>
    /// 选关按钮事件
    /// </summary>
    public void OnClickSelectButton(int index)
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        setMissionIndex(index);
    }

    //g根据关卡进度，初识化按钮锁日
    private void updateLock()
    {
        if (GameDataManager.LastMission != -1)
        {
            m_SelectIndex = GameDataManager.LastMission;
        }
        else
        {
            m_SelectIndex = 0;
        }

        // A cell is locked when its index is above the progress. With LastMission 3, cells 0 to 3
        // are open and cells 4 upward stay locked.
        for (int i = 0; i < m_lockImage.Length; i++)
        {
            if (i > m_SelectIndex)
            {
                m_lockImage[i].gameObject.SetActive(true);
            }
            else
            {
                m_lockImage[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 全      部解锁
    /// </summary>
    public void OpenAllMission()
    {
        // Sets progress to 16 and saves it, so cells 0 to 16 unlock.
        m_SelectIndex = 16;
        GameDataManager.LastMission = m_SelectIndex;
        updateLock();
    }

    private void setMissionIndex(int index)
    {
        //初识化按钮缩放
        if (currIndex != -1)
        {
            // Returns the previously highlighted bomb button to normal scale.
            m_bombButton[currIndex].transform.localScale = new Vector3(1, 1, 1);
        }
        // Only an unlocked level at or below the progress starts; picking a locked one clears the
        // highlight index.
        if (index <= m_SelectIndex)
        {
            if (!m_lockImage[index].gameObject.activeSelf)
            {
                GameManager.Instance.StartMission((MissionName)index);
            }
        }
        else
        {
            if (currIndex != -1)
            {
                m_bombButton[currIndex].transform.localScale = new Vector3(1, 1, 1);
            }
            currIndex = -1;
        }

    }

    /// <summary>
    /// 解除广告UI
    /// </summary>
    public void Btn_RemoveAd()
    {
        WindowManager.Instance.OpenWindow<WindowBase>(WindowName.Window_AdRemove);
        SoundManager.Instance.PlayEffect(SoundName.button);
    }

    /// <summary>
    /// 是否隐藏按钮
    /// </summary>
    public void HideRemoveAd()
    {
    }

    public void Btn_SoundClick()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);

        // The flag is stored first, so SetSound and later screens read the new value.
        GameDataManager.IsOpenSound = !GameDataManager.IsOpenSound;
        SetSound(GameDataManager.IsOpenSound);

    }

    public void SetSound(bool isPlay)
    {
        if (isPlay)
        {
            // Sprite 0 is the sound-on icon and sprite 1 is the sound-off icon.
            m_soundImage.sprite = m_soundSprite[0];
            SoundManager.Instance.PlayBGM();
        }
        else
        {
            m_soundImage.sprite = m_soundSprite[1];
            SoundManager.Instance.PauseBGM();
        }
    }

    //点击提示
   public int currIndex = -1;//当前被点击的索引
   public void OnClickShowImage()
    {
        if(currIndex != -1)
        {
            GameManager.Instance.StartMission((MissionName)currIndex);
        }
     }


    public void OnClicknoAd()
    {
        UIRoot.Instance.IsNoAd = true;
    }
}
