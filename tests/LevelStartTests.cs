/*
 * Drives the start screen through the host surface. The Start button opens the saved level along
 * with its bag, common and hint windows. Level-select cells follow saved progress, the
 * interstitial video is logged once across two level opens, and the level timer follows simulated
 * time.
 */
using UnityEngine;
using Xunit;

public class LevelStartTests : SceneTest
{
	[Fact]
	public void BtnStart_OpensTheLevelOfTheSavedProgressWithItsWindows()
	{
		StartGame();
		Tap("Window_Start/BtnStart");
		Assert.Equal(MissionName.Mission1, MissionManager.Instance.m_MissionNow.m_MissionName);
		Assert.False(Shows("Window_Start"));
		Assert.True(Shows("Window_Bag"));
		Assert.True(Shows("Window_Common"));
		Assert.True(Shows("Window_Hint"));
		Assert.Contains("[Advertisement] Show video", Output.ToString());
	}

	[Fact]
	public void LevelCells_StartUnlockedLevelsOnlyAndTheInterstitialWaitsItsCooldown()
	{
		// With saved progress of 1, Cell3 stays locked: the tap opens no level and the start
		// window remains.
		PlayerPrefs.SetInt("LastMission", 1);
		StartGame();
		Tap("Window_Start/BtnSelect");
		Tap("Window_Start/MissionSelectPanel/Cell3");
		Assert.Null(MissionManager.Instance.m_MissionNow);
		Assert.True(Shows("Window_Start"));

		Tap("Window_Start/MissionSelectPanel/Cell1");
		Assert.Equal(MissionName.Mission1, MissionManager.Instance.m_MissionNow.m_MissionName);
		GameManager.Instance.BackToStart();
		// the start screen comes back with its level select still open
		Tap("Window_Start/MissionSelectPanel/Cell1");
		Assert.Equal(MissionName.Mission1, MissionManager.Instance.m_MissionNow.m_MissionName);
		// The level was opened twice but the video was logged once, because the second open falls
		// inside the ad's cooldown.
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(Output.ToString(), @"\[Advertisement\] Show video"));
	}

	[Fact]
	public void Level_TimerTicksEachSecond()
	{
		StartGame();
		var level = OpenLevel<MissionBase>(MissionName.Mission1);
		float start = level.behindTime;
		Wait(3);
		// behindTime grows with elapsed time, so three seconds of waiting must add about 3, give
		// or take a tenth.
		Assert.InRange(level.behindTime - start, 2.9f, 3.1f);
	}
}
