// The windows around a level, played on Mission1 through the host surface: the level banner, the in-level bar,
// settings, the result screen, the hint pager (TipConfig rows 1_1 "M1_GetRemote", 1_2 "GetUpUseGetUpM1Remote"),
// pause and the rating prompt.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WindowTests : SceneTest
{
	static T Win<T>(WindowName name) where T : WindowBase => WindowManager.Instance.GetWindow<T>(name);
	static string L(string id) => LanguageManager.Instance.GetText(id);
	/// <summary>
	/// FindActive gives null for hidden or missing objects, so TextOf and SpriteOf throw when the
	/// path is not shown.
	/// </summary>
	static string TextOf(string path) => EngineHost.FindActive(path).GetComponent<Text>().text;
	static string SpriteOf(string path) => EngineHost.FindActive(path).GetComponent<Image>().sprite.name;
	static MissionBase Level => MissionManager.Instance.m_MissionNow;
	/// <summary>
	/// Since(mark) keeps only the output written after an earlier length, so a check sees what one
	/// tap produced.
	/// </summary>
	string Since(int mark) => Output.ToString().Substring(mark);

	// TipManager outlives EngineHost.Reset and keeps its unlocks when the save file is missing: start each run
	// from a saved empty list, as a fresh program would.
	const string NoTips = "{\"target\":[]}";
	/// <summary>
	/// This runs after the base constructor's Reset, so the empty list is in the new data folder
	/// before StartGame loads tips.
	/// </summary>
	public WindowTests() => FileManager.WriteFile("GameTips", NoTips);

	/// <summary>
	/// Opens Mission1 through StartGame and OpenLevel, waiting out the banner, and returns the live
	/// level.
	/// </summary>
	Mission1 Play()
	{
		StartGame();
		return OpenLevel<Mission1>(MissionName.Mission1);
	}

	static void TakeRemote()
	{
		// The wait after the tap lets the remote reach the bag before TurnOnAir taps its slot.
		Tap("Mission1/Panels/Remote");
		Wait(1);
	}

	static void TurnOnAir()
	{
		// The bag's first slot holds the remote just taken; using it on the AC is the step of the
		// second hint, 1_2.
		TakeRemote();
		Tap("Window_Bag/Scroll/Viewport/Items/BagItem/Trigger");
		Tap("Mission1/Panels/AC");
	}

	/// <summary>
	/// Hints are reached only through the in-level menu; the settings window is gone once the hint
	/// window opens.
	/// </summary>
	static void OpenHints()
	{
		Tap("Window_Common/TopBar/BtnMenu");
		Tap("Window_Setting/Panel/Horizontal/BtnHint");
	}

	static void RestartFromMenu()
	{
		Tap("Window_Common/TopBar/BtnMenu");
		Tap("Window_Setting/Panel/Horizontal/BtnRestart");
		// Four seconds lets the restarted level's banner pass, as in OpenLevel.
		Wait(4);
	}

	[Fact]
	public void Hint_BannerShowsTheLevelNumberSlidesInAndOutAndHoldsTheLevel()
	{
		StartGame();
		// Start opens level 1: the banner shows one digit, and the bag's touch blocker stays on
		// while it runs.
		Tap("Window_Start/BtnStart");
		var bg = EngineHost.FindActive("Window_Hint/NecktieBg").transform;
		var tie = bg.Find("Necktie");
		var touch = Win<Window_Bag>(WindowName.Window_Bag).m_touchImage;
		Assert.Equal("number_1", SpriteOf("NecktieBg/Necktie/Number0"));
		Assert.False(Shows("NecktieBg/Necktie/Number1"));
		Assert.True(touch.raycastTarget);
		// At 1.3 s the banner and necktie have slid in to x 244 and -128; by 3.3 s the banner is
		// hidden, the blocker lets input through, and both are back at 430 and 222.
		Wait(1.3f);
		Assert.Equal(244f, bg.localPosition.x);
		Assert.Equal(-128f, tie.localPosition.x);
		Assert.True(touch.raycastTarget);
		Wait(2f);
		Assert.False(Shows("Window_Hint/NecktieBg"));
		Assert.False(touch.raycastTarget);
		Assert.Equal(430f, bg.localPosition.x);
		Assert.Equal(222f, tie.localPosition.x);

		// Called directly for level 14, the banner shows the two digits 1 and 4; the necktie
		// sprite is necktie_1 and the bomb sprite carries the level number.
		Win<Window_Hint>(WindowName.Window_Hint).runTextAnimation(MissionName.Mission14);
		Assert.Equal("number_1", SpriteOf("NecktieBg/Necktie/Number0"));
		Assert.Equal("number_4", SpriteOf("NecktieBg/Necktie/Number1"));
		Assert.Equal("necktie_1", SpriteOf("NecktieBg/Necktie"));
		Assert.Equal("bomb_14", SpriteOf("NecktieBg/Bomb"));
	}

	[Fact]
	public void Common_ClickEffectSoundMenuHomeRestartRemoveAdAndCloses()
	{
		StartGame();
		Tap("Window_Start/BtnSetting");
		Tap("Window_Setting/Panel/BtnClose");
		var level = OpenLevel<Mission1>(MissionName.Mission1);
		var effect = Win<Window_Common>(WindowName.Window_Common).m_ClickEffectTrans;
		var fx = effect.GetComponent<Image>();
		// A tap on a scene object moves the click effect there and shows it; one second later it
		// has faded to alpha 0, and the radio tap does not bring it back.
		Tap("BedObject/PlayerObject");
		Assert.Equal(EngineHost.FindActive("BedObject/PlayerObject").transform.position, effect.position);
		Assert.True(fx.color.a > 0.5f);
		Wait(1);
		Assert.Equal(0f, fx.color.a);
		Tap("Mission1/Panels/Radio");
		Assert.Equal(0f, fx.color.a);

		// The top bar's sound button flips the stored flag, the sprite and the music together, and
		// a second tap restores all three.
		Tap("Window_Common/TopBar/BtnSound");
		Assert.Equal("sound_off", SpriteOf("Window_Common/TopBar/BtnSound"));
		Assert.False(GameDataManager.IsOpenSound);
		Assert.Contains("sound: pause bgm", Output.ToString());
		Tap("Window_Common/TopBar/BtnSound");
		Assert.Equal("sound_on", SpriteOf("Window_Common/TopBar/BtnSound"));
		Assert.True(SoundManager.Instance.m_ASBGM.isPlaying);

		Tap("Window_Common/TopBar/BtnMenu");
		Assert.True(Shows("Window_Setting/Panel/Horizontal/BtnRestart"));
		Tap("Window_Setting/Panel/BtnClose");

		// Empty PopBase and PanelBase objects are opened through MissionManager, so the top bar's
		// close buttons can be checked on whatever is open.
		var pop = new GameObject("TestPop").AddComponent<PopBase>();
		MissionManager.Instance.OpenPop(pop);
		Assert.True(Shows("UIRoot/PopScale/PopPanel/TestPop"));
		Tap("Window_Common/TopBar/BtnPopClose");
		Assert.False(pop.gameObject.activeSelf);
		var panel = new GameObject("TestPanel").AddComponent<PanelBase>();
		MissionManager.Instance.OpenPanel(panel);
		Tap("Window_Common/TopBar/BtnPanelClose");
		Assert.False(panel.gameObject.activeSelf);

		Tap("Window_Common/SettingView/BtnRemoveAd");
		Assert.True(Shows("Window_AdRemove"));
		Tap("Window_AdRemove/Tip/BtnClose");

		// restart and home also open the settings first (OnSettingButtonClick), as the code does
		Tap("Window_Common/SettingView/BtnRestart");
		// Restart builds a new level object for the same mission.
		Assert.NotSame(level, Level);
		Assert.Equal(MissionName.Mission1, Level.m_MissionName);
		Tap("Window_Setting/Panel/BtnClose");

		Tap("Window_Common/SettingView/BtnHome");
		// Home ends the level: no current mission, and the start screen is back.
		Assert.Null(Level);
		Assert.True(Shows("Window_Start/BtnStart"));
	}

	[Fact]
	public void Setting_StopsTimeCyclesLanguageTogglesSoundRestartsGoesHomeAndOpensHints()
	{
		var level = Play();
		Tap("Window_Common/TopBar/BtnMenu");
		// The menu holds time at 0 while open.
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(2, GameDataManager.Language);
		// Language starts at 2 here; five taps cycle through every language back to 2, and each
		// label is checked against LanguageManager, so the window relabels itself on every tap.
		string[] titles = { "Настройки", "設定", "설정", "设置", "Settings" };
		foreach (var title in titles)
		{
			Tap("Window_Setting/Panel/BtnLanguage");
			Assert.Equal(title, TextOf("Window_Setting/Panel/Title"));
			Assert.Equal(L("100"), TextOf("Window_Setting/Panel/BtnLanguage/Text"));
			Assert.Equal(L("211"), TextOf("Window_Setting/Panel/Horizontal/BtnHome/Text"));
			Assert.Equal(L("123"), TextOf("Window_Setting/Panel/Horizontal/BtnHint/Text"));
		}
		Assert.Equal(2, GameDataManager.Language);

		var knob = Win<Window_Setting>(WindowName.Window_Setting).m_SoundBtnTrans;
		// the knob's tween is scaled: it waits while the window holds time at 0, and so does the button
		Tap("Window_Setting/Panel/BtnSound");
		Assert.False(GameDataManager.IsOpenSound);
		Assert.Contains("sound: pause bgm", Output.ToString());
		Wait(1);
		// Sound was on, so the knob is still at its -23 end a second later and a second tap is
		// refused; once the window closes and time runs, it reaches 23.
		Assert.Equal(-23f, knob.anchoredPosition.x);
		Assert.False(EngineHost.Tap("Window_Setting/Panel/BtnSound"));
		Tap("Window_Setting/Panel/BtnClose");
		Assert.Equal(1f, Time.timeScale);
		Wait(1);
		Assert.Equal(23f, knob.anchoredPosition.x);
		Tap("Window_Common/TopBar/BtnMenu");
		Tap("Window_Setting/Panel/BtnSound");
		Assert.True(GameDataManager.IsOpenSound);
		Assert.True(SoundManager.Instance.m_ASBGM.isPlaying);

		// Restart closes the window, restores time 1 and builds a new Mission1; the knob tween
		// left pending by the last tap then finishes back at -23.
		Tap("Window_Setting/Panel/Horizontal/BtnRestart");
		Assert.False(Shows("Window_Setting"));
		Assert.Equal(1f, Time.timeScale);
		Assert.NotSame(level, Level);
		Assert.Equal(MissionName.Mission1, Level.m_MissionName);
		Wait(1);
		Assert.Equal(-23f, knob.anchoredPosition.x);

		OpenHints();
		Assert.False(Shows("Window_Setting"));
		// With no hint unlocked, the hint window opens on the first-buy offer.
		Assert.True(Shows("Window_AlreadyBuyTip/FirstBuyPanel"));
		Tap("Window_AlreadyBuyTip/FirstBuyPanel/BtnClose");

		Tap("Window_Common/TopBar/BtnMenu");
		Tap("Window_Setting/Panel/Horizontal/BtnHome");
		Assert.Null(Level);
		Assert.False(Shows("Window_Setting"));
		Assert.False(Shows("Window_Common"));
		Assert.True(Shows("Window_Start/BtnStart"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void BackUI_FailureSuccessRestartHomeLinksAndHint()
	{
		Play();
		// Tapping the quilt before anything else fails the level; two seconds later the failure
		// panel is up and the failure sound has played.
		Tap("BedObject/Quilt");
		Wait(2);
		Assert.True(Shows("Window_BackUI/FailedPanel"));
		Assert.False(Shows("Window_BackUI/SuccessPanel"));
		Assert.Contains("sound: one shot failure", Output.ToString());
		Tap("Window_BackUI/BtnLike");
		// Share opened from the result screen is moved down to y -390.
		Assert.Equal(new Vector2(0, -390), Win<Window_Share>(WindowName.Window_Share).m_BgImage.rectTransform.anchoredPosition);
		Tap("Window_Share/Bg/BtnClose");
		// Each link button only prints its OpenURL line, checked against AppConst.
		Tap("Window_BackUI/BtnTaptap");
		Assert.Contains("OpenURL: " + AppConst.TaptapUrl, Output.ToString());
		Tap("Window_BackUI/BtnWeibo");
		Assert.Contains("OpenURL: " + AppConst.weiboUrl, Output.ToString());
		Tap("Window_BackUI/FailedPanel/BtnHint");
		Assert.True(Shows("Window_AlreadyBuyTip/FirstBuyPanel"));
		int mark = Output.ToString().Length;
		Tap("Window_AlreadyBuyTip/FirstBuyPanel/BtnClose");
		// Closing the offer from the result screen shows the rect banner again and leaves time at
		// 1.
		Assert.Contains("Banner.Show rectBanner", Since(mark));
		Assert.Equal(1f, Time.timeScale);

		var failed = Level;
		Tap("Window_BackUI/BtnRestart");
		Wait(4);
		// Restart from the result screen gives a new level and closes the result window; the next
		// failure is used to check Home.
		Assert.NotSame(failed, Level);
		Assert.False(Shows("Window_BackUI"));
		Tap("BedObject/Quilt");
		Wait(2);
		Tap("Window_BackUI/BtnHome");
		Assert.Null(Level);
		Assert.False(Shows("Window_BackUI"));
		Assert.True(Shows("Window_Start/BtnStart"));

		Tap("Window_Start/BtnStart");
		Wait(4);
		// AC on, six seconds, then the quilt: this order wins, shows the Next sprite and saves
		// progress 1.
		TurnOnAir();
		Wait(6);
		Tap("BedObject/Quilt");
		Wait(2);
		Assert.True(Shows("Window_BackUI/SuccessPanel"));
		Assert.Equal("btn_next", SpriteOf("Window_BackUI/SuccessPanel/BtnNext"));
		Assert.Equal(1, GameDataManager.LastMission);
	}

	[Fact]
	public void Hints_VideoUnlocksOrTheAdIsNotReadyPagerPagesAndUnlocksAreKept()
	{
		Play();
		OpenHints();
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(L("106"), TextOf("FirstBuyPanel/Text"));
		// With IsShowAd false the offer reports text 108 and stays open; with it true the rewarded
		// ad plays and the first page, hint 1_1, opens with a video mark on Next.
		GameDataManager.IsShowAd = false;
		Tap("Window_AlreadyBuyTip/FirstBuyPanel/BtnYes");
		Assert.Equal(L("108"), UIRoot.Instance.m_TopText.text);
		Assert.True(Shows("Window_AlreadyBuyTip/FirstBuyPanel"));
		GameDataManager.IsShowAd = true;
		int mark = Output.ToString().Length;
		Tap("Window_AlreadyBuyTip/FirstBuyPanel/BtnYes");
		Assert.Contains("[Advertisement] Show " + AppConst.UnityRewardPlaceId, Since(mark));
		Assert.False(Shows("Window_AlreadyBuyTip/FirstBuyPanel"));
		Assert.Equal(L("3011"), TextOf("TipsPanel/Title"));
		Assert.Equal("Tip_1_1", SpriteOf("TipsPanel/Scroll/Content/TipImage"));
		Assert.True(Shows("TipsPanel/BtnNext/Video"));

		// past the last page with no ad ready: reported, nothing unlocked; Next again with the ad ready unlocks
		GameDataManager.IsShowAd = false;
		UIRoot.Instance.m_TopText.text = "";
		Tap("Window_AlreadyBuyTip/TipsPanel/BtnNext");
		Assert.Equal(L("108"), UIRoot.Instance.m_TopText.text);
		Assert.False(TipManager.Instance.IsUnLock("1_2"));
		GameDataManager.IsShowAd = true;
		mark = Output.ToString().Length;
		Tap("Window_AlreadyBuyTip/TipsPanel/BtnNext");
		Assert.Contains("[Advertisement] Show " + AppConst.UnityRewardPlaceId, Since(mark));
		Assert.True(TipManager.Instance.IsUnLock("1_2"));
		Assert.Equal(L("3012"), TextOf("TipsPanel/Title"));
		// Mission1 has two hints, so once 1_2 is unlocked Next hides.
		Assert.False(Shows("TipsPanel/BtnNext"));
		Tap("Window_AlreadyBuyTip/TipsPanel/BtnClose");
		Assert.Equal(1f, Time.timeScale);

		OpenHints();
		Assert.Equal(L("3011"), TextOf("TipsPanel/Title"));
		Tap("Window_AlreadyBuyTip/TipsPanel/BtnNext");
		Assert.Equal(L("3012"), TextOf("TipsPanel/Title"));
		// Paging back to the first page hides Pre, and paging forward again needs no ad.
		Tap("Window_AlreadyBuyTip/TipsPanel/BtnPre");
		Assert.Equal(L("3011"), TextOf("TipsPanel/Title"));
		Assert.False(Shows("TipsPanel/BtnPre"));
		Tap("Window_AlreadyBuyTip/TipsPanel/BtnNext");
		Assert.Equal(L("3012"), TextOf("TipsPanel/Title"));

		// The store button closes the hint window and restores time.
		Tap("Window_AlreadyBuyTip/TipsPanel/BtnStore");
		Assert.True(Shows("Window_Store"));
		Assert.False(Shows("Window_AlreadyBuyTip"));
		Assert.Equal(1f, Time.timeScale);

		// After Reset on the same data folder both hints still open without an ad.
		EngineHost.Reset(DataPath);
		Play();
		OpenHints();
		Assert.Equal(L("3011"), TextOf("TipsPanel/Title"));
		Tap("Window_AlreadyBuyTip/TipsPanel/BtnNext");
		Assert.Equal(L("3012"), TextOf("TipsPanel/Title"));
		Tap("Window_AlreadyBuyTip/TipsPanel/BtnClose");
		Assert.False(Shows("Window_AlreadyBuyTip"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void Hints_FreeWithNoAdAndForARatingFromTheFourthLevelOnUntilRated()
	{
		var level = Play();
		// IsNoAd makes the offer free: the first hint opens with no ad shown.
		UIRoot.Instance.IsNoAd = true;
		int mark = Output.ToString().Length;
		OpenHints();
		Tap("Window_AlreadyBuyTip/FirstBuyPanel/BtnYes");
		Assert.DoesNotContain("[Advertisement] Show", Since(mark));
		Assert.Equal(L("3011"), TextOf("TipsPanel/Title"));
		Tap("Window_AlreadyBuyTip/TipsPanel/BtnClose");
		UIRoot.Instance.IsNoAd = false;

		level.Init(MissionName.Mission4); // the same room, counted as the fourth level: TipConfig rows 4_k
		OpenHints();
		// From the fourth level on, before rating, the offer reads 136; Yes opens the rating link
		// and sets IsApprise, and 4_1 unlocks only about a second later.
		Assert.Equal(L("136"), TextOf("FirstBuyPanel/Text"));
		Tap("Window_AlreadyBuyTip/FirstBuyPanel/BtnYes");
		Assert.Contains("OpenURL: " + AppConst.LikeUrl, Output.ToString());
		Assert.True(GameDataManager.IsApprise);
		Assert.False(TipManager.Instance.IsUnLock("4_1"));
		Wait(1.1f);
		Assert.True(TipManager.Instance.IsUnLock("4_1"));
		Assert.Equal(L("3041"), TextOf("TipsPanel/Title"));
		Tap("Window_AlreadyBuyTip/TipsPanel/BtnClose");

		// Once rated, the fifth level is back to the video offer text 106.
		level.Init(MissionName.Mission5);
		OpenHints();
		Assert.Equal(L("106"), TextOf("FirstBuyPanel/Text"));
	}

	[Fact]
	public void Hints_NextHintFollowsTheStepsDoneNoneLeftAndAlreadyUnlocked()
	{
		Play();
		UIRoot.Instance.IsNoAd = true;
		// the remote taken: the next hint is the AC's
		TakeRemote();
		OpenHints();
		Tap("Window_AlreadyBuyTip/FirstBuyPanel/BtnYes");
		// The remote step is done, so 1_1 is passed over and 1_2 unlocks; Next is hidden because
		// the one locked hint's step is already done.
		Assert.False(TipManager.Instance.IsUnLock("1_1"));
		Assert.Equal(L("3012"), TextOf("TipsPanel/Title"));
		Assert.False(Shows("TipsPanel/BtnNext"));
		Tap("Window_AlreadyBuyTip/TipsPanel/BtnClose");

		// restarted, the remote is back: its hint comes next after the one already unlocked
		RestartFromMenu();
		OpenHints();
		Assert.Equal(L("3012"), TextOf("TipsPanel/Title"));
		Tap("Window_AlreadyBuyTip/TipsPanel/BtnNext");
		Assert.True(TipManager.Instance.IsUnLock("1_1"));
		Assert.Equal(L("3011"), TextOf("TipsPanel/Title"));
		Assert.False(Shows("TipsPanel/BtnNext"));
		Tap("Window_AlreadyBuyTip/TipsPanel/BtnClose");

		// both unlocked, both steps done: nothing more to unlock
		RestartFromMenu();
		TurnOnAir();
		OpenHints();
		Assert.False(Shows("TipsPanel/BtnNext"));
		Tap("Window_AlreadyBuyTip/TipsPanel/BtnClose");

		// none unlocked, both steps done: no hint left
		FileManager.WriteFile("GameTips", NoTips);
		EngineHost.Reset(DataPath);
		Play();
		TurnOnAir();
		OpenHints();
		// With no hint unlocked and every step done, the NoBuy panel takes the offer's place.
		Assert.True(Shows("Window_AlreadyBuyTip/NoBuyPanel"));
		Assert.False(Shows("Window_AlreadyBuyTip/FirstBuyPanel"));
		Tap("Window_AlreadyBuyTip/NoBuyPanel/BtnClose");
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void Pause_OpensOnlyInAPlainLevelStopsTimeAndHidesTheBannerUntilResumed()
	{
		StartGame();
		EngineHost.PauseApp();
		// Pausing the app on the start screen opens no pause window.
		Assert.False(Shows("Window_Pause"));
		// the level's opening interstitial pauses the application while it plays
		OpenLevel<Mission1>(MissionName.Mission1);
		Assert.Contains("[Advertisement] Show video", Output.ToString());
		Assert.False(Shows("Window_Pause"));

		int mark = Output.ToString().Length;
		// In a plain level an app pause opens the pause window, stops time and hides the banner;
		// resuming the app leaves it up until Resume is tapped, which restores time and shows the
		// banner.
		EngineHost.PauseApp();
		Assert.True(Shows("Window_Pause/BtnResume"));
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("Banner.Hide", Since(mark));
		EngineHost.ResumeApp();
		Wait(1);
		Assert.True(Shows("Window_Pause"));
		mark = Output.ToString().Length;
		Tap("Window_Pause/BtnResume");
		Assert.False(Shows("Window_Pause"));
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("Banner.Show banner", Since(mark));

		Tap("Window_Common/TopBar/BtnMenu");
		// While settings, hints or the result panel are up, an app pause opens no pause window.
		EngineHost.PauseApp();
		Assert.False(Shows("Window_Pause"));
		Tap("Window_Setting/Panel/Horizontal/BtnHint");
		EngineHost.PauseApp();
		Assert.False(Shows("Window_Pause"));
		Tap("Window_AlreadyBuyTip/FirstBuyPanel/BtnClose");
		Tap("BedObject/Quilt");
		Wait(2);
		EngineHost.PauseApp();
		Assert.False(Shows("Window_Pause"));
	}

	[Fact]
	public void Aprise_OpenedByACallerShowsItsTextsRatesAndGoesBackToStart()
	{
		Play();
		WindowManager.Instance.OpenWindow<Window_Aprise>(WindowName.Window_Aprise);
		Assert.Equal(L("2049"), TextOf("Window_Aprise/Panel/Content"));
		Assert.Equal(L("209"), TextOf("Window_Aprise/Panel/BtnAprise/Text"));
		Assert.Equal(L("203"), TextOf("Window_Aprise/Panel/BtnCancel/Text"));
		// Rating opens the like link, closes the window and leaves the level for the start screen.
		Tap("Window_Aprise/Panel/BtnAprise");
		Assert.Contains("OpenURL: " + AppConst.LikeUrl, Output.ToString());
		Assert.False(Shows("Window_Aprise"));
		Assert.Null(Level);
		Assert.True(Shows("Window_Start/BtnStart"));

		OpenLevel<Mission1>(MissionName.Mission1);
		WindowManager.Instance.OpenWindow<Window_Aprise>(WindowName.Window_Aprise);
		// Cancel also ends the level and returns to the start screen.
		Tap("Window_Aprise/Panel/BtnCancel");
		Assert.Null(Level);
		Assert.True(Shows("Window_Start/BtnStart"));
	}
}
