// Mission1 played through the host surface as the example plays it: take the remote, select it in the bag, tap
// the AC (the room warms by 3 a second from 7), then the quilt: at 22 or more the level is won, below it lost.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Mission1Tests : SceneTest
{
	static string Temperature => EngineHost.FindActive("Mission1/Panels/AC/Temperature").GetComponent<Text>().text;
	static Image Bed(string path) => EngineHost.FindActive("BedObject/" + path).GetComponent<Image>();

	static void TurnOnAir()
	{
		Tap("Mission1/Panels/Remote");
		Wait(1);
		Tap("Window_Bag/Scroll/Viewport/Items/BagItem/Trigger");
		Tap("Mission1/Panels/AC");
	}

	[Fact]
	public void WarmRoomThenQuiltWins()
	{
		StartGame();
		Tap("Window_Start/BtnStart");
		Wait(4);
		TurnOnAir();
		Assert.True(GameDataManager.GetOpreationData("M1_GetRemote"));
		Assert.True(GameDataManager.GetOpreationData("GetUpUseGetUpM1Remote"));
		for (int i = 0; i < 10 && Temperature != "22"; i++) Wait(1);
		Assert.Equal("22", Temperature);
		Assert.Equal("bed_face_happiness", Bed("PlayerObject/Face").sprite.name);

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

		// at once, with the room at 7: the man freezes
		Tap("Window_Start/BtnStart");
		Wait(4);
		Tap("BedObject/Quilt");
		Wait(2);
		Assert.StartsWith("bed_face_toothague", Bed("PlayerObject/Face").sprite.name);
		Assert.True(Bed("PlayerObject/Effects").color.a > 0f);
		Assert.True(Shows("Window_BackUI/FailedPanel"));

		// restarted, the AC on, but the quilt at 10 or 13
		Tap("Window_BackUI/BtnRestart");
		Wait(4);
		Assert.False(Shows("Window_BackUI/FailedPanel"));
		TurnOnAir();
		Wait(2);
		Assert.InRange(int.Parse(Temperature), 10, 13);
		Tap("BedObject/Quilt");
		Wait(2);
		Assert.True(Shows("Window_BackUI/FailedPanel"));
		Assert.False(Shows("Window_BackUI/SuccessPanel"));
		Assert.Equal(progress, GameDataManager.LastMission);

		// reopening the level clears its operation keys
		Tap("Window_BackUI/BtnRestart");
		Wait(4);
		Assert.False(GameDataManager.GetOpreationData("M1_GetRemote"));
	}
}
