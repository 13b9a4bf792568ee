// Missions 12 to 16 played through the host surface: per level the winning taps along its code's path (progress
// saved, every hint's operation keys done), then its failure branches one after another (each restarted from the
// result window); Next from Mission11 to Mission12; Mission16's last panel and its rating link.
using System;
using UnityEngine;
using Xunit;

public class Levels12to16Tests : SceneTest
{
	static void Use(string item, string target)
	{
		Wait(1.5f);
		Select(item);
		Tap(target);
	}

	/// <summary>Starts the game and opens the level; what the start screen logs is not the level's.</summary>
	void Play(MissionName level)
	{
		StartGame();
		GameManager.Instance.StartMission(level);
		Wait(4);
	}

	[Fact]
	public void NextAfterMission11OpensMission12() => NextOpens(MissionName.Mission11, "Mission12/Panels/Sky/UFO");

	[Fact]
	public void Mission12_LightOffCatchTheUfoAndRideIt()
	{
		Play(MissionName.Mission12);
		Tap("Mission12/Panels/ClosetDoor");
		Wait(2.1f);
		Tap("Mission12/Panels/Switch");
		Tap("Mission12/Panels/Sky/UFO");
		Wait(3);
		Tap("Mission12/Panels/Sky/LandedUfo");
		Use("GetUpM12_UFO", "BedObject/Quilt");
		Wait(3);
		Won(MissionName.Mission12);
	}

	[Fact]
	public void Mission12_Failures()
	{
		Play(MissionName.Mission12);
		int progress = GameDataManager.LastMission;
		Tap("BedObject/Quilt");
		FailedThenRestart(2);

		// in the dark the air conditioner draws the lightning
		Tap("Mission12/Panels/ClosetDoor");
		Wait(2.1f);
		Tap("Mission12/Panels/Switch");
		Tap("Mission12/Panels/AirConditioner");
		FailedThenRestart(3);

		// in the dark the curtain opens and drops the ball: thrown out of the window, or at the man, it knocks him out
		for (int i = 0; i < 2; i++)
		{
			Tap("Mission12/Panels/ClosetDoor");
			Wait(2.1f);
			Tap("Mission12/Panels/Switch");
			Tap("Mission12/Panels/TouchWindow");
			Wait(5);
			Tap("Mission12/Panels/TouchBall");
			Use("GetUpM12_Baseball", i == 0 ? "Mission12/Panels/TouchWindow" : "BedObject/Quilt");
			FailedThenRestart(6);
		}
		Assert.Equal(progress, GameDataManager.LastMission);
	}

	[Fact]
	public void Mission13_FanTheFireSaltTheIceSweepTheStoatAway()
	{
		Play(MissionName.Mission13);
		Tap("Mission13/Panels/Fan");
		Use("GetUpM13_Fan", "Mission13/Panels/Fireplace");
		Assert.False(EngineHost.Tap("Mission13/Panels/Broom"));
		Wait(4);
		Tap("Mission13/Panels/TouchSalt");
		Use("GetUpM13_Salt", "Mission13/Panels/TouchIce");
		Tap("Mission13/Panels/Broom");
		Use("GetUpM13_Broom", "Mission13/Panels/StoatUp");
		Wait(9);
		Tap("VerticalBedObject/Quilt");
		Wait(2);
		Won(MissionName.Mission13);
	}

	[Fact]
	public void Mission13_Failures()
	{
		Play(MissionName.Mission13);
		Tap("VerticalBedObject/Quilt");
		FailedThenRestart(2);

		Tap("Mission13/Panels/Fan");
		Use("GetUpM13_Fan", "VerticalBedObject/Quilt");
		FailedThenRestart(2);

		Tap("Mission13/Panels/Awl");
		Use("GetUpM13_Awl", "Mission13/Panels/TouchIce");
		FailedThenRestart(2.5f);

		for (int i = 0; i < 3; i++)
		{
			Tap("Mission13/Panels/Rope");
			Wait(3.6f);
		}
		FailedThenRestart(3);
	}

	[Fact]
	public void Mission14_TheExcavatorFetchesTheSweater()
	{
		Play(MissionName.Mission14);
		Tap("Mission14/Panels/HandShank");
		Use("GetUpM14_HandShank", "Mission14/Panels/Excavator");
		Wait(7);
		Tap("Excavator/Sweater");
		Use("GetUpM14_Clothing", "VerticalBedObject/Quilt");
		Wait(2);
		Won(MissionName.Mission14);
	}

	[Fact]
	public void Mission14_Failures()
	{
		Play(MissionName.Mission14);
		Tap("VerticalBedObject/Quilt");
		FailedThenRestart(2);

		Tap("Mission14/Panels/Lipstick");
		Use("GetUpM14_Lipstick", "VerticalBedObject/Quilt");
		FailedThenRestart(4.5f);
	}

	static void Mission15TakeGreenPepper()
	{
		Tap("Mission15/Panels/TieBar");
		Use("GetUpM15_TieBar", "Mission15/Panels/Bulb");
		Tap("Mission15/Panels/Bulb");
		Wait(0.5f);
		Tap("GreenPepperPop/GreenPepper");
		Tap("GreenPepperPop/BtnClose");
	}

	[Fact]
	public void Mission15_TheTieBarMakesTheBulbTellOfTheGreenPepper()
	{
		Play(MissionName.Mission15);
		Mission15TakeGreenPepper();
		Use("GetUpM15_GgreenPepper", "BedObject/Quilt");
		Wait(3);
		Won(MissionName.Mission15);
	}

	[Fact]
	public void Mission15_Failures()
	{
		Play(MissionName.Mission15);
		Tap("BedObject/Quilt");
		FailedThenRestart(2);

		// without the tie bar the bulb tells of the remote: the air conditioner freezes the man
		Tap("Mission15/Panels/Bulb");
		Wait(0.5f);
		Tap("RemotePop/Remote");
		Tap("RemotePop/BtnClose");
		Use("GetUpM1Remote", "Mission15/Panels/AirConditioner");
		FailedThenRestart(5);

		Mission15TakeGreenPepper();
		Use("GetUpM15_GgreenPepper", "Mission15/Panels/AirConditioner");
		FailedThenRestart(8);
	}

	[Fact]
	public void Mission16_PhotoOfTheWomanWinsTheLastLevel_NextRates()
	{
		Play(MissionName.Mission16);
		int progress = GameDataManager.LastMission;
		Tap("Mission16/Panels/Fan");
		Tap("Mission16/Panels/PhotoCamera");
		Use("GetUpM16_Fan", "Mission16/Panels/Woman");
		// the boyfriend comes 2 s after the fan, in cycles of 1.5 s, looking away from 1.2 s to 1.6 s of each:
		// with the 1.5 s of selecting, the photo is taken 2.8 s into his coming
		Wait(2 + 1.3f);
		Use("GetUpM16_Camera", "Mission16/Panels/Woman");
		Use("GetUpM16_Photograph", "BedObject/Quilt");
		Wait(5.5f);
		NoExceptions();
		Assert.True(Shows("Window_BackUI/GameOverPanel"));
		Assert.False(Shows("Window_BackUI/SuccessPanel"));
		Assert.Equal(progress, GameDataManager.LastMission);
		HintKeysDone(MissionName.Mission16);

		Tap("Window_BackUI/GameOverPanel/BtnNext");
		Assert.Contains("OpenURL: " + AppConst.LikeUrl, Output.ToString());
		Assert.True(Shows("Window_BackUI/GameOverPanel"));
	}

	[Fact]
	public void Mission16_Failures()
	{
		Play(MissionName.Mission16);
		Tap("BedObject/Quilt");
		FailedThenRestart(2);

		Tap("Mission16/Panels/Fan/Switch");
		FailedThenRestart(4.5f);

		// the camera before the fan, or while the boyfriend looks: he fights
		Tap("Mission16/Panels/PhotoCamera");
		Use("GetUpM16_Camera", "Mission16/Panels/Woman");
		FailedThenRestart(3.5f);
		Tap("Mission16/Panels/Fan");
		Tap("Mission16/Panels/PhotoCamera");
		Use("GetUpM16_Fan", "Mission16/Panels/Woman");
		Wait(2.5f);
		Use("GetUpM16_Camera", "Mission16/Panels/Woman");
		FailedThenRestart(3.5f);

		// the photo shown to the air conditioner makes it smoke
		Tap("Mission16/Panels/Fan");
		Tap("Mission16/Panels/PhotoCamera");
		Use("GetUpM16_Fan", "Mission16/Panels/Woman");
		Wait(2 + 1.3f);
		Use("GetUpM16_Camera", "Mission16/Panels/Woman");
		Use("GetUpM16_Photograph", "Mission16/Panels/AirConditioner");
		FailedThenRestart(6);
	}
}
