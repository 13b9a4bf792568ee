/*
 * Shared base for missions. Unity's Start puts the mission into the timed state, and Update runs a
 * small state machine every frame. In the timed state, updateTime fires about once per second
 * unless the pause flag m_isDemolishBomb is set; the success and failure states open the result
 * window once and then fall back to the normal state. Open and Close bring the mission on and off
 * screen with its bag, common and hint windows, while OpenSucceed and OpenFailure end it, stop the
 * clock and record progress. InitBed and InitVerticalBed create the bed object on demand.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class MissionBase : MonoBehaviour
{
    public bool m_CloseDestroy;
    public BedObject m_bedPlayerObject;        // 床上用品

    private int m_ChapterIndex;
    public RectTransform m_PanelsTrans;            // 所有Panel的父物体

    public int m_PanelNums;                     // 游戏内滑动界面个数

    // 关卡名称
    public MissionName m_MissionName
    {
        get;private set;
    }

    public Window_Common m_Common
    {
        get;
        private set;
    }
    public Window_Hint m_Hint
    {
        get;
        private set;
    }

    public int m_PanelIndex
    {
        get;
        private set;
    }
    public Window_Bag m_bag;            // 背包

    /// <summary>
    /// When true, runingTime skips its ticks. It is set by the result methods and by setTouchLose.
    /// </summary>
    private bool m_isDemolishBomb = false;

    //游戏循环状态

    public enum GameState
    {
        GameNomal = 0x0A,    // 正常

        GameBomb = 0x01, 	// 引爆

        GameFailure = 0x02,    // 失败

        GameSucceed = 0x03,    // 成功

        GameRemoveBomb = 0x04, // 解除炸弹

        GameGame = 0x05 ,   // 游戏状态，计时

        GameMotion = 0x06, // 进入游戏的动画

        Mission5SportsmanShooting = 0x64,  //  射箭
        Mission5RefereeShooting = 0x65,    //  射箭

        Mission5SportsmanRunning = 0x66,   // 跑步
    }

    /// <summary>
    /// Its default value 0 matches no member, so the switch in setStateUpdate does nothing until
    /// Start sets GameGame.
    /// </summary>
    public GameState gameState;

    public float currentTime;   //游戏当前时间
    public float behindTime;   //游戏之前时间

    public virtual void Init(MissionName Name)
    {
        SoundManager.Instance.StopEffect();
        Debug.Log("InitInitInitInit");
        m_MissionName = Name;
        UIRoot.Instance.HidePanelBtns();
    }

    /// <summary>
    /// Creates the bed only when none is assigned, so the quilt type is applied only on that first
    /// creation, and a later call with another type changes nothing. SetParent with false keeps the
    /// prefab's local layout under the panels root. The back-reference lets the bed call into this
    /// mission.
    /// </summary>
    public void InitBed(BedObject.QuiltType type = BedObject.QuiltType.QuiltTypeNormal)
    {
        if (m_bedPlayerObject == null)
        {
            GameObject bedObject = AssetBundleManager.Instance.LoadAsset<GameObject>( AssetBundleNames.prefabs, "BedObject");
            m_bedPlayerObject = Instantiate(bedObject).GetComponent<BedObject>();
            m_bedPlayerObject.m_missionBase = this;
            m_bedPlayerObject.transform.SetParent(m_PanelsTrans, false);
            m_bedPlayerObject.transform.localScale = new Vector3(1f, 1f, 1f);

            m_bedPlayerObject.SetQuiltType(type);
        }
    }

    /// <summary>
    /// Same on-demand creation with the vertical bed prefab; the quilt type is left as the prefab
    /// sets it.
    /// </summary>
    public void InitVerticalBed()
    {
        if (m_bedPlayerObject == null)
        {
            GameObject bedObject= AssetBundleManager.Instance.LoadAsset<GameObject>( AssetBundleNames.prefabs, "VerticalBedObject");
            m_bedPlayerObject = Instantiate(bedObject).GetComponent<BedObject>();
            m_bedPlayerObject.m_missionBase = this;
            m_bedPlayerObject.transform.SetParent(m_PanelsTrans, false);
            m_bedPlayerObject.transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }

    public bool isEnabled = true;     // 是否允许操作 false 不允许操作
    public float m_animationTime = 0.5f; // 关卡内动画时间

    void Start()
    {
        missionStart();
    }

    // 关卡状态逻辑
    void Update()
    {
        setStateUpdate();
    }

    public void setStateUpdate()
    {
        switch (gameState)
        {
            // The result cases run once: they switch back to GameNomal and set the pause flag,
            // which also ends the timed case.
            case GameState.GameSucceed:     // 关卡成功
                OpenSucceed();
                gameState = GameState.GameNomal;
                m_isDemolishBomb = true;
                break;
            case GameState.GameFailure:    // 游戏失败
                OpenFailure();
                gameState = GameState.GameNomal;
                m_isDemolishBomb = true;
                break;
            case GameState.GameGame:       //游戏开始，开始计时
                runingTime();
                break;
        }
    }
    public void missionStart()      //游戏开始的时候状态
    {
        // Calls updateTime at once. Because behindTime starts at 0, the first Update also ticks if
        // Time.time is already 1 s or more: a Start at 5.3 s gives ticks at 5.3 s and then on the
        // first frame at or after 6.3 s.
        gameState = GameState.GameGame;
        updateTime();
    }
    public void runingTime()      //游戏计时
    {
        if (!m_isDemolishBomb)
        {
            currentTime = Time.time;
            // Ticks on the first frame at least 1 s after the last tick and restarts from that
            // frame's time, so small overshoots add up and the rate can fall slightly under one
            // per second.
            if (currentTime - behindTime >= 1.0f)
            {
                behindTime = currentTime;
                updateTime();
            }
        }
    }

    public virtual void OnClickQuilt()
    {

    }

    public virtual void updateTime()
    {
        //子类可以重写这个方法，这个方法的作用是每秒计时器时间的走动的时候，可以执行UI界面的时间显示改动。
    }

    public virtual void timeOver()
    {
        //子类可以重写这个方法，这个方法的作用是游戏计时时间到时执行的操作。

    }

    public virtual void InitOperation()
    {

    }

    int countdownTime = 180;//倒数计时，180秒

    public virtual void Open()
    {
        transform.SetAsLastSibling();
        gameObject.SetActive(true);
        // The bag window returned here is kept in m_bag, which Close later clears, so Close
        // expects Open to have run.
        m_bag = WindowManager.Instance.OpenWindow<Window_Bag>(WindowName.Window_Bag);

        m_bag.setTouchSwitch(false);
        WindowManager.Instance.OpenWindow<Window_Common>(WindowName.Window_Common).RefreshName(this);
        WindowManager.Instance.OpenWindow<Window_Hint>(WindowName.Window_Hint).runTextAnimation(m_MissionName);
        UIRoot.Instance.isMissionBegin = true;
        UIRoot.Instance.CloseLoading(true);
    }

    public virtual void Close()
    {
        gameObject.SetActive(false);

        // 关闭所有板
        MissionManager.Instance.CloseAllPanel();
        // 关闭所有窗口
        MissionManager.Instance.CloseAllPop();
        // 清空背包
        m_bag.Clear();
        // 隐藏banner广告
        AdManager.Instance.HideBannerAd();
        UIRoot.Instance.isMissionBegin = false;
    }

    /// <summary>
    /// 关闭当前界面
    /// </summary>
    public void Btn_ClosePanel()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        MissionManager.Instance.ClosePanel();
    }


    /// <summary>
    /// 前往下一个关卡
    /// </summary>
    public void Btn_GoToMission(int Missionindex)
    {
    }

    public void ScroolPanel(int index)
    {
        Debug.Log("ScroolPanel" + index);
        // index is a step, not an absolute panel. From panel 0, ScroolPanel(1) moves to panel 1
        // and slides the panels root to x = -640 over 0.5 s, so each panel is 640 units wide.
        m_PanelIndex = m_PanelIndex + index;
        m_PanelsTrans.DOAnchorPosX(m_PanelIndex * -640, 0.5f);
    }

    public void OpenWakeWindow(bool wakeUp = false, bool success = false, float time = 1.0f)
    {

    }

    /// <summary>
    /// 关卡失败
    /// </summary>
    public void OpenFailure()
    {
        Debug.Log("base OpenFailure");
        // Pausing the clock first stops further updateTime ticks while the result window is shown.
        setDemolishBomb(true);
        WindowManager.Instance.OpenWindow<Window_BackUI>(WindowName.Window_BackUI).Open(false,false);
    }

    /// <summary>
    /// 关卡成功
    /// </summary>
    public void OpenSucceed()
    {
        setDemolishBomb(true);
        Debug.Log("base OpenSucceed");
        MissionManager.Instance.CloseAllPop();
        // Unlocks the next mission only by raising LastMission. With index 3 and LastMission 3 it
        // becomes 4; it is never lowered, and an index at or past Mission16 does not raise it.
        int index = (int)m_MissionName;
        if (GameDataManager.LastMission < (index + 1) && index < (int)MissionName.Mission16)
        {
            GameDataManager.LastMission = (index + 1);
        }

        // The second argument is true only for Mission16.
        WindowManager.Instance.OpenWindow<Window_BackUI>(WindowName.Window_BackUI).Open(true, m_MissionName== MissionName.Mission16);
    }

    public void OpenFailure(float delayTime)
    {
        // Delays the parameterless result method by delayTime seconds through Unity's Invoke with
        // the method name.
        Invoke("OpenFailure", delayTime);
    }

    public void OpenSucceed(float delayTime)
    {
        Invoke("OpenSucceed", delayTime);
    }

    public virtual void BombDismantle()
    {
        Debug.Log("BombDismantle");
        // 拆除炸弹
    }

    public virtual void SoilBombExplode()
    {
        Debug.Log("SoilBombExplode");
        // 土壤炸弹成功炸火
    }

    /// <summary>
    /// 物品 道具拾取 按下
    /// </summary>
    /// <param name="itemBase"></param>
    public virtual void itemPickDown(ItemPickUpBase itemBase)
    {
        Debug.Log("itemPickDown");
    }

    public virtual void itemPickMove(ItemPickUpBase itemBase)
    {
    }

    public virtual void OnPointerDown()
    {
        print("OnPointerDown");
    }

    public virtual void OnPointerUp()
    {
        print("OnPointerUp");
    }


    public virtual void MoveDirection(MoveDirectionButton moveButton)
    {
        Debug.Log("MoveDirection");
    }

    public void setDemolishBomb(bool isBomb)
    {
        m_isDemolishBomb = isBomb;
    }

    /// <summary>
    /// 点击背包，物品，无法点击游戏界面
    /// </summary>
    /// <param name="isPauseBomb">Is pause bomb.</param>
    /// <param name="isClose">If set to <c>true</c> is close.</param>
    public void setTouchLose(bool isPauseBomb = true, bool isClose = true)
    {
        // One flag drives both the bag's touch switch and the clock pause: the default true pauses
        // ticking and false resumes it. isClose also closes the top pop.
        if (WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag))
        {
            WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag).setTouchSwitch(isPauseBomb);
        }
        if (isClose)
        {
            MissionManager.Instance.ClosePop();
        }
        m_isDemolishBomb = isPauseBomb;
    }

    public virtual void FightBeginAnimation() { }

    public virtual void FightEndAnimation() { }
}

[System.Serializable]
public class ChapterLocks
{
    public ChapterLock[] m_Locks;
}

[System.Serializable]
public class ChapterLock
{
    public Image m_Trigger;
    public bool m_RayCast;
    /// <summary>
    /// The default is white with zero alpha, so the trigger is invisible yet can still catch
    /// pointer input when m_RayCast is true.
    /// </summary>
    public Color m_Color = new Color(1f, 1f, 1f, 0f);
    public void Init()
    {
        m_Trigger.raycastTarget = m_RayCast;
        m_Trigger.color = m_Color;
    }
}
