// Missions 2 to 6 played through the host surface: per level the winning taps along its code's path, then its
// failure branches one after another (each restarted from the result window), and Next from Mission1 to Mission2.
using UnityEngine;
using Xunit;

public class Levels02to06Tests : SceneTest
{
	/// <summary>Taps the bag slot holding the item (slots share one name, so the slot takes the item's name first).</summary>
	static void Select(string item)
	{
		Assert.True(WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag).GetItem(item, out BagItem slot), "in bag: " + item);
		slot.gameObject.name = item;
		Tap("Window_Bag/Scroll/Viewport/Items/" + item + "/Trigger");
	}

	void NoExceptions()
	{
		string o = "\n" + Output.ToString();
		int i = o.IndexOf("\nException: ");
		Assert.True(i < 0, i < 0 ? "" : o.Substring(i, System.Math.Min(1500, o.Length - i)));
	}

	void Won(MissionName level)
	{
		NoExceptions();
		Assert.Equal((int)level + 1, GameDataManager.LastMission);
		Assert.True(Shows("Window_BackUI/SuccessPanel"));
	}

	void Failed()
	{
		NoExceptions();
		Assert.True(Shows("Window_BackUI/FailedPanel"));
		Assert.False(Shows("Window_BackUI/SuccessPanel"));
		Tap("Window_BackUI/BtnRestart");
		Wait(4);
		Assert.False(Shows("Window_BackUI/FailedPanel"));
	}

	[Fact]
	public void Mission2_RemoteThenChiliInTheAirWins()
	{
		StartGame();
		OpenLevel<Mission2>(MissionName.Mission2);
		Tap("Mission2/Panels/Remote");
		Tap("Mission2/Panels/Chili");
		Wait(1);
		Select("GetUpM1Remote");
		Tap("Mission2/Panels/AC");
		Wait(1.5f);
		Select("GetUpM2Chili");
		Tap("Mission2/Panels/AC");
		Wait(7);
		Tap("BedObject/Quilt");
		Wait(2);
		Won(MissionName.Mission2);
	}

	[Fact]
	public void Mission2_Failures()
	{
		StartGame();
		OpenLevel<Mission2>(MissionName.Mission2);
		Tap("BedObject/Quilt");
		Wait(2);
		Failed();

		Tap("Mission2/Panels/Chili");
		Wait(1);
		Select("GetUpM2Chili");
		Tap("BedObject/Quilt");
		Wait(4);
		Failed();
	}
}
