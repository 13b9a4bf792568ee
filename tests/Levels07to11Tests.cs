// Levels 7 to 11 played by taps: per level its winning path, then its failure branches.
using UnityEngine.UI;
using Xunit;

public class Levels07to11Tests : SceneTest
{
	public Levels07to11Tests() { UnityEngine.Application.logMessageReceived += (c, st, t) => System.IO.File.AppendAllText("/tmp/m7data/log.txt", t + ": " + c + "\n"); } // DEBUG
	/// <summary>After a second (the item has flown into its slot), selects a bag item (its slot's button,
	/// as a tap on it does) and taps a target with it.</summary>
	static void Use(string item, string target)
	{
		Wait(1);
		var bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
		Assert.True(bag.GetItem(item, out BagItem slot), "no " + item + " in the bag");
		slot.m_Trigger.GetComponent<Button>().onClick.Invoke();
		Tap(target);
	}

	void Won(int lastMission)
	{
		Assert.Equal(lastMission, GameDataManager.LastMission);
		Assert.True(Shows("Window_BackUI/SuccessPanel"));
	}

	/// <summary>Waits for the failure panel, then restarts the level from it.</summary>
	static void FailedThenRestart(float seconds)
	{
		Wait(seconds);
		Assert.True(Shows("Window_BackUI/FailedPanel"));
		Assert.False(Shows("Window_BackUI/SuccessPanel"));
		Tap("Window_BackUI/BtnRestart");
		Wait(4);
		Assert.False(Shows("Window_BackUI/FailedPanel"));
	}

	[Fact]
	public void Mission7_SocksAndWindowBringSanta_ZKeepsHimCalm_TheBottleWins()
	{
		StartGame();
		OpenLevel<Mission7>(MissionName.Mission7);
		Tap("Mission7/Panels/Socks");
		Tap("Mission7/Panels/ZToy");
		Use("GetUpM7Socks", "Mission7/Panels/SockNail");
		Tap("Mission7/Panels/Window");
		Use("GetUpM7Z", "BedObject/Quilt");
		Wait(14);
		Tap("Mission7/Panels/TouchGiftSocks");
		Use("GetUpM7HotWaterBottle", "BedObject/Quilt");
		Wait(3);
		Won(7);
	}

	[Fact]
	public void Mission7_Failures()
	{
		StartGame();
		OpenLevel<Mission7>(MissionName.Mission7);
		Tap("BedObject/Quilt");
		FailedThenRestart(2);

		// Z before Santa is called: the dream bubble wakes him.
		Tap("Mission7/Panels/ZToy");
		Use("GetUpM7Z", "BedObject/Quilt");
		FailedThenRestart(4);

		// Santa comes and finds him awake.
		Tap("Mission7/Panels/Socks");
		Use("GetUpM7Socks", "Mission7/Panels/SockNail");
		Tap("Mission7/Panels/Window");
		FailedThenRestart(10);

		// The eye mask: Santa's wind blows it off.
		Tap("Mission7/Panels/Socks");
		Tap("Mission7/Panels/EyeMask");
		Use("GetUpM7Socks", "Mission7/Panels/SockNail");
		Tap("Mission7/Panels/Window");
		Use("GetUpM7Eye", "BedObject/Quilt");
		FailedThenRestart(11);

		// The gift taken while Santa is still there.
		Tap("Mission7/Panels/Socks");
		Tap("Mission7/Panels/ZToy");
		Use("GetUpM7Socks", "Mission7/Panels/SockNail");
		Tap("Mission7/Panels/Window");
		Use("GetUpM7Z", "BedObject/Quilt");
		Wait(9);
		Tap("Mission7/Panels/TouchGiftSocks");
		FailedThenRestart(3);
	}
}
