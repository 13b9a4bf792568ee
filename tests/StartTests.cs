/*
 * Drives the start screen from the logo onward: the hand-off from logo to start window, layout on
 * a 3:4 screen, recovery from a damaged save, and language and sound choices that must outlive an
 * EngineHost.Reset. It also covers the side windows and links, the level panel, the debug buttons
 * and the on-screen console. Persistence tests write through PlayerPrefs or FileManager before
 * StartGame, or reset the host on the same DataPath, so a second StartGame reads what the first
 * run stored. Start and Locks read the start window's fields directly.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests : SceneTest
{
	static Window_Start Start => WindowManager.Instance.GetWindow<Window_Start>(WindowName.Window_Start);
	/// <summary>
	/// One bool per level lock image, in order; true means that level is shown locked.
	/// </summary>
	static bool[] Locks => Start.m_lockImage.Select(l => l.gameObject.activeSelf).ToArray();

	[Fact]
	public void Start_PlaysTheLogoThenShowsTheStartScreenWithSavedProgress()
	{
		// Progress 2 is stored before the GameManager exists, so startup reads it: of the 16
		// locks, levels 0 to 2 are open and 3 to 15 locked.
		PlayerPrefs.SetInt("LastMission", 2);
		// Built by hand, because StartGame would run five seconds and assert the start button, and
		// the logo has to be seen after one second.
		new GameObject("Main Camera").AddComponent<Camera>();
		new GameObject("GameManager").AddComponent<GameManager>();
		EngineHost.Seconds(1);
		Assert.True(Shows("UIRoot/LogoTransition"));
		Assert.False(Shows("Window_Start"));
		EngineHost.Seconds(4);
		Assert.False(Shows("UIRoot/LogoTransition"));
		Assert.Contains("sound: play bgm", Output.ToString());
		// Before any door opens the doorplate sits at y 0; the Door test finds it at 700 once
		// opened.
		Assert.Equal(0f, Start.m_doorplateObject.transform.localPosition.y);
		Assert.Equal("title_en", Start.m_titleImage.sprite.name);
		Assert.Equal(Enumerable.Range(0, 16).Select(i => i > 2).ToArray(), Locks);
	}

	[Fact]
	public void Start_OnAWiderScreenTheFullScreenCoversIt()
	{
		// Set before StartGame so the UI is laid out for the 3:4 screen from the start.
		Screen.width = 768;
		Screen.height = 1024;
		StartGame();
		// matched by height, the canvas is 1136 high and 1136 * 768 / 1024 = 852 wide
		Vector2 size = UIRoot.Instance.m_LoadingBg.rectTransform.sizeDelta;
		Assert.InRange(size.x, 851.9f, 852.1f);
		// Only the width is exact; the height must reach at least the 1136 canvas height, with
		// 1600 as a loose cap.
		Assert.InRange(size.y, 1136f, 1600f);
	}

	[Fact]
	public void Start_DamagedLevelSaveIsReportedAndTheGameGoesOn()
	{
		StartGame();
		var errors = new List<string>();
		// Only Error-level messages are collected, so the damaged save must raise exactly one.
		Application.logMessageReceived += (text, stack, type) => { if (type == LogType.Error) errors.Add(text); };
		// The saved level data is replaced by text that is not JSON, then reloaded directly.
		FileManager.WriteFile("Mission", "not json");
		GameDataManager.InitMissionData();
		Assert.Single(errors);
		// The player gets the floating message, and the operation data starts empty: an unknown
		// key reads false, and a new key can still be saved and read back.
		Assert.Equal("关卡存档损坏！", UIRoot.Instance.m_FloatingText.text);
		Assert.False(GameDataManager.GetOpreationData("anything"));
		GameDataManager.SaveOperationData("M1_GetRemote");
		Assert.True(GameDataManager.GetOpreationData("M1_GetRemote"));
	}

	[Fact]
	public void Start_FirstStartTakesTheSystemLanguageAndKeepsIt()
	{
		// Only the first start takes the system language, stored as 4 for Japanese; the second run
		// on the same data folder keeps 4.
		Application.systemLanguage = SystemLanguage.Japanese;
		StartGame();
		Assert.Equal(4, GameDataManager.Language);
		Assert.Equal("title_jp", Start.m_titleImage.sprite.name);

		EngineHost.Reset(DataPath);
		StartGame();
		Assert.Equal(4, GameDataManager.Language);
	}

	[Fact]
	public void Door_OpensAndWithoutNetworkShowsTheConnectionDialog()
	{
		StartGame();
		// With no network the door tap brings up the connection dialog, titled with text 112;
		// after OK and 1.5 s the doorplate is at y 700 and the first door image has width 0.
		Tap("Window_Start/BtnPlayer");
		Assert.Equal(LanguageManager.Instance.GetText("112"), EngineHost.FindActive("Window_CW/Dialog/Title").GetComponent<Text>().text);
		Tap("Window_CW/Dialog/OkRow/BtnOK");
		Wait(1.5f);
		Assert.False(Shows("Window_CW"));
		Assert.Equal(700f, Start.m_doorplateObject.transform.localPosition.y);
		Assert.Equal(0f, Start.m_doorImage[0].rectTransform.sizeDelta.x);
	}

	[Fact]
	public void Sound_TurnsOffAndOnAndIsKeptAcrossRuns()
	{
		StartGame();
		// The start-screen toggle pauses the music and swaps the sprite, and the off state has to
		// survive Reset.
		Tap("Window_Start/BtnSound");
		Assert.Equal("sound_off", Start.m_soundImage.sprite.name);
		Assert.Contains("sound: pause bgm", Output.ToString());
		Assert.False(SoundManager.Instance.m_ASBGM.isPlaying);

		EngineHost.Reset(DataPath);
		StartGame();
		Assert.False(GameDataManager.IsOpenSound);
		Assert.False(SoundManager.Instance.m_ASBGM.isPlaying);
		// the settings knob starts at the stored "off" end, so it answers both ways
		Tap("Window_Start/BtnSetting");
		Tap("Window_Setting/Panel/BtnSound");
		Assert.True(GameDataManager.IsOpenSound);
		Tap("Window_Setting/Panel/BtnClose");
		Wait(0.5f);
		Tap("Window_Start/BtnSetting");
		Tap("Window_Setting/Panel/BtnSound");
		Assert.False(GameDataManager.IsOpenSound);
		Tap("Window_Setting/Panel/BtnClose");
		// Settings left sound off, and the start screen's button turns it back on, so both read
		// one stored flag.
		Tap("Window_Start/BtnSound");
		Assert.Equal("sound_on", Start.m_soundImage.sprite.name);
		Assert.True(SoundManager.Instance.m_ASBGM.isPlaying);
	}

	/// <summary>
	/// Each row gives a start-screen button, the window it opens and that window's close button;
	/// each step waits a second before Shows is checked.
	/// </summary>
	[Theory]
	[InlineData("Window_Start/BtnSetting", "Window_Setting", "Window_Setting/Panel/BtnClose")]
	[InlineData("Window_Start/BtnStore", "Window_Store", "Window_Store/Panel/BtnClose")]
	[InlineData("Window_Start/BtnRemoveAd", "Window_AdRemove", "Window_AdRemove/Tip/BtnClose")]
	[InlineData("Window_Start/BtnLike", "Window_Share", "Window_Share/Bg/BtnClose")]
	public void Windows_OpenFromTheStartScreenAndClose(string button, string window, string close)
	{
		StartGame();
		Tap(button);
		Wait(1);
		Assert.True(Shows(window));
		Tap(close);
		Wait(1);
		Assert.False(Shows(window));
	}

	[Fact]
	public void Windows_SettingHidesTheInLevelRowAndShareIsCentred()
	{
		StartGame();
		Tap("Window_Start/BtnSetting");
		// From the start screen the Horizontal row of in-level buttons is hidden.
		Assert.False(Shows("Window_Setting/Panel/Horizontal"));
		Tap("Window_Setting/Panel/BtnClose");
		Tap("Window_Start/BtnLike");
		var share = WindowManager.Instance.GetWindow<Window_Share>(WindowName.Window_Share);
		// Share opened here is centred at the origin; opened from the result screen it sits at y
		// -390.
		Assert.Equal(Vector2.zero, share.m_BgImage.rectTransform.anchoredPosition);
	}

	[Fact]
	public void MoreGames_OpensItsUrl()
	{
		StartGame();
		Tap("Window_Start/BtnMoreGame");
		// The host prints OpenURL calls to the console, so the link is checked as text.
		Assert.Contains("OpenURL: " + AppConst.MoreGameUrl, Output.ToString());
	}

	[Fact]
	public void LevelPanel_OpensAndCloses()
	{
		StartGame();
		Tap("Window_Start/BtnSelect");
		Assert.True(Shows("Window_Start/MissionSelectPanel/Cell1"));
		Tap("Window_Start/MissionSelectPanel/BtnClose");
		Assert.False(Shows("Window_Start/MissionSelectPanel"));
	}

	[Fact]
	public void DebugButtons_ClearProgressAndSavesAndUnlockEverything()
	{
		// Progress 5 and a saved tips file are in place before start, so each debug button has
		// something to clear.
		PlayerPrefs.SetInt("LastMission", 5);
		FileManager.WriteFile("GameTips", "{}");
		StartGame();
		Tap("Window_Start/BtnDeleteSave");
		// Deleting the save sets progress to -1, which leaves only level 0 unlocked; opening all
		// sets 16 and clears every lock.
		Assert.Equal(-1, GameDataManager.LastMission);
		Assert.Equal(Enumerable.Range(0, 16).Select(i => i > 0).ToArray(), Locks);

		Tap("Window_Start/BtnOpenAllMission");
		Assert.Equal(16, GameDataManager.LastMission);
		Assert.DoesNotContain(true, Locks);

		Tap("Window_Start/BtnDeleteInfos");
		Assert.False(PlayerPrefs.HasKey("LastMission"));
		// Deleting infos removes the PlayerPrefs key and leaves the GameTips file empty.
		Assert.Equal("", FileManager.ReadFile("GameTips"));

		Tap("Window_Start/BtnNoAd");
		Assert.True(UIRoot.Instance.IsNoAd);
	}

	[Fact]
	public void Console_ShowsTheLogOnScreen()
	{
		StartGame();
		// PrintScreen lists what is drawn: no GUI line before the console opens, then the logged
		// line with its [Log] tag once a frame has run.
		Assert.DoesNotContain("GUI: ", EngineHost.PrintScreen());
		Tap("Window_Start/BtnConsole");
		Debug.Log("a line for the console");
		Wait(0.1f);
		Assert.Contains("GUI: [Log] a line for the console", EngineHost.PrintScreen());
	}
}
