/*
 * Boots the game. Awake starts loading every asset bundle listed in AssetBundleNames and polls
 * each frame until loading ends. Init then creates the UI root, initializes the window, mission,
 * sound and language managers, and opens the start window through a logo transition. The class
 * also offers mission navigation to other code, a time scale that carries audio pitch along with
 * it, and a pause window when the app goes to the background.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
	public static GameManager Instance { get; private set; }

	void Awake()
	{
		Instance = this;
		Application.targetFrameRate = 30;
		Application.backgroundLoadingPriority = ThreadPriority.High;
		Application.runInBackground = true;
		AssetBundleManager.Instance.Init();// 初始化
        // Every value of the enum is requested, so adding a member adds a bundle to load.
        var names = (AssetBundleNames[])System.Enum.GetValues(typeof(AssetBundleNames));
        for (int i = 0; i < names.Length; i++)
        {
            AssetBundleManager.Instance.LoadAssetBundleAsync(names[i]);
        }
		StartCoroutine(WaitForLoadAllAssetBundles());// 异步加载
    }

	public void Init()// 读取完后初始化游戏信息
	{
        PlayerPrefs.SetInt(MissionName.Mission1.ToString(), 1);
		// UIRoot must exist before MissionManager.Init, which reads its panels.
		Instantiate(AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.prefabs, "UIRoot")).GetComponent<UIRoot>().Init();
		WindowManager.Instance.Init();
		MissionManager.Instance.Init();
        SoundManager.Instance.Init();
        // This is the first use of GameDataManager in this method. Its static constructor reads
        // the gamedatas bundle and may call UIRoot, so it must follow both the bundle load and the
        // creation of UIRoot.
        LanguageManager.Instance.Init();
        GameDataManager.IsShowAd = true;
        var logoTransition = LogoTransition.OpenLogoTransition();
        logoTransition.IsGoStartWindow = true;
        logoTransition.StartWindow(() =>
        {
            WindowManager.Instance.OpenWindow<Window_Start>(WindowName.Window_Start);
        });
    }
    [System.Serializable]
    public class AdInfo
    {
        // 時間有變時，下載廣告資訊
        public long time;
        // 用來決定是否顯示廣告
        public bool showInters = true;
        // 此值不為空白時，呼叫中國 CHINA ADS 廣告(更多分享)
        public string chinaView = string.Empty;

        // 此值不為空白時，呼叫更多遊戲CHINA ADS 廣告
        public string moregame = string.Empty;
    }

    void ServerBackInfo(AdInfo info)
    {
        GameDataManager.ServerBackInfo = true;
        GameDataManager.IsShowAd = true;
    }

    System.Collections.IEnumerator WaitForLoadAllAssetBundles()
    {
        while (AssetBundleManager.Instance.IsLoadAseetBundle)
        {
            yield return 0;
        }
        Init();
    }

    public void StartMission(MissionName MissionIndex, bool showInter = false)
    {
        WindowManager.Instance.CloseWindow(WindowName.Window_Start);
        MissionManager.Instance.OpenMission(MissionIndex);
    }

    public void GoNext()
    {
        // Enum arithmetic gives the next declared value after the current mission; past the last
        // member the result names no mission.
        MissionName nextMission = MissionManager.Instance.m_MissionNow.m_MissionName + 1;
        MissionManager.Instance.OpenMission(nextMission);
    }

    public void GoTo(MissionName MissionIndex)
    {
        MissionManager.Instance.OpenMission(MissionIndex);
    }

    // 回Start
    public void BackToStart()
    {
        MissionManager.Instance.CloseMissionNow();
		WindowManager.Instance.CloseWindow(WindowName.Window_Bag);
		WindowManager.Instance.CloseWindow(WindowName.Window_Common);
		WindowManager.Instance.OpenWindow<Window_Start>(WindowName.Window_Start);
    }

    #region 游戏倍率
    public void GameTimeScale(float Scale, bool isSound = true)
    {
        // Scaled time also slows Time.deltaTime, so timers built on it, such as the request
        // timeout, stretch too.
        Time.timeScale = Scale;
        if (isSound)
        {
            // Matching the pitch keeps music and effects in step with game speed; passing isSound
            // false leaves audio at its current pitch.
            SoundManager.Instance.m_ASBGM.pitch = SoundManager.Instance.m_ASEffect.pitch = Scale;
        }
    }

    #endregion

    public bool isPause;

	void OnApplicationPause(bool value)
	{
		// True means the app is being paused or sent to the background.
		if (value)
		{
			// If any of these windows is already showing, no pause window is opened.
			var startWindow = WindowManager.Instance.GetWindow<Window_Start>(WindowName.Window_Start);
			if (startWindow != null && startWindow.gameObject.activeInHierarchy)
			{
				return;
			}
			var backWindow = WindowManager.Instance.GetWindow<Window_BackUI>(WindowName.Window_BackUI);
			if (backWindow != null && backWindow.gameObject.activeInHierarchy)
			{
				return;
			}
			var pauseWindow = WindowManager.Instance.GetWindow<Window_Pause>(WindowName.Window_Pause);
			if (pauseWindow != null && pauseWindow.gameObject.activeInHierarchy)
			{
				return;
			}
			var settingWindow = WindowManager.Instance.GetWindow<Window_Setting>(WindowName.Window_Setting);
			if (settingWindow != null && settingWindow.gameObject.activeInHierarchy)
			{
				return;
			}
			var buyTipWindow = WindowManager.Instance.GetWindow<Window_AlreadyBuyTip>(WindowName.Window_AlreadyBuyTip);
			if (buyTipWindow != null && buyTipWindow.gameObject.activeInHierarchy)
			{
				return;
			}
			// AdManager decides whether the pause window may appear.
			if (AdManager.Instance.CanShowPause())
			{
				WindowManager.Instance.OpenWindow<Window_Pause>(WindowName.Window_Pause);
			}
		}
	}
}
