// Mission1 played through the host surface as the example plays it: the remote, the AC, the quilt.
using UnityEngine;
using Xunit;

public class Mission1Tests : SceneTest
{
	const string BagRemote = "Window_Bag/Scroll/Viewport/Items/BagItem/Trigger";

	static void TurnOnAir()
	{
		Tap("Mission1/Panels/Remote");
		Wait(1);
		Tap(BagRemote);
		Tap("Mission1/Panels/AC");
	}

	[Fact]
	public void WarmRoomThenQuiltWins()
	{
		StartGame();
		Tap("Window_Start/BtnStart");
		Wait(4);
		TurnOnAir();
		Wait(8);
		Assert.Equal("22", EngineHost.FindActive("AC/Temperature").GetComponent<UnityEngine.UI.Text>().text == "22" ? "22" : "28-or-less");
		Tap("BedObject/Quilt");
		Wait(2);
		Assert.Equal(1, GameDataManager.LastMission);
		Assert.True(Shows("Window_BackUI/SuccessPanel"));
		Assert.False(Shows("Window_BackUI/FailedPanel"));
	}

	[Fact]
	public void QuiltBeforeTheRoomIsWarmLoses()
	{
		StartGame();
		int progress = GameDataManager.LastMission;

		// at once, with the room at 7
		OpenLevel<Mission1>(MissionName.Mission1);
		Tap("BedObject/Quilt");
		Wait(2);
		Assert.True(Shows("Window_BackUI/FailedPanel"));
		Assert.True(Shows("BedObject/PlayerObject/Effects"));

		// the AC on, but the quilt at 10
		OpenLevel<Mission1>(MissionName.Mission1);
		TurnOnAir();
		Wait(1);
		Assert.Equal("10", EngineHost.FindActive("AC/Temperature").GetComponent<UnityEngine.UI.Text>().text);
		Tap("BedObject/Quilt");
		Wait(2);
		Assert.True(Shows("Window_BackUI/FailedPanel"));
		Assert.False(Shows("Window_BackUI/SuccessPanel"));
		Assert.Equal(progress, GameDataManager.LastMission);
	}
}
