// Missions 2 to 6 played through the host surface: per level the winning taps along its code's path, then its
// failure branches one after another (each restarted from the result window), and Next from Mission1 to Mission2.
using UnityEngine;
using Xunit;

public class Levels02to06Tests : SceneTest
{
	[Fact]
	public void Mission2_RemoteThenChiliInTheAirWins()
	{
		StartGame();
		OpenLevel<Mission2>(MissionName.Mission2);
		Tap("Mission2/Panels/Remote");
		Tap("Mission2/Panels/Chili");
		// The wait lets the picked-up item reach the bag before Select looks for it.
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
		// FailedThenRestart checks the failed result and restarts from it, so the next branch
		// starts on a fresh copy of the level.
		FailedThenRestart();

		Tap("Mission2/Panels/Chili");
		Wait(1);
		Select("GetUpM2Chili");
		Tap("BedObject/Quilt");
		Wait(4);
		FailedThenRestart();
	}

	[Fact]
	public void Mission3_ChargedPhoneGivesTheNumberThatWarmsTheRoomAndWins()
	{
		StartGame();
		OpenLevel<Mission3>(MissionName.Mission3);
		Tap("Mission3/Panels/UsbLine");
		Wait(1);
		Select("GetUpM3UsbLine");
		Tap("Mission3/Panels/Phone");
		// The first tap uses the selected cable on the phone. The second opens PhonePop, whose
		// number is then taken.
		Tap("Mission3/Panels/Phone");
		Tap("PhonePop/Screen/Number");
		Wait(1);
		// Closing through the pop mask hides PhonePop before the number is used on the AC.
		Tap("UIRoot/PopCloseMask");
		Assert.False(Shows("PhonePop"));
		Select("GetUpM3Number");
		Tap("Mission3/Panels/AC");
		Tap("VerticalBedObject/Quilt");
		Wait(2);
		Won(MissionName.Mission3);
	}

	[Fact]
	public void Mission3_Failures()
	{
		StartGame();
		OpenLevel<Mission3>(MissionName.Mission3);
		Tap("VerticalBedObject/Quilt");
		Wait(2);
		FailedThenRestart();

		Tap("Mission3/Panels/Phone");
		Tap("PhonePop/Screen/BtnCallGirl");
		Wait(10);
		FailedThenRestart();

		Tap("Mission3/Panels/Phone");
		Tap("PhonePop/Screen/BtnCall911");
		Wait(6);
		FailedThenRestart();

		Tap("Mission3/Front/RightQuilt");
		Wait(4);
		FailedThenRestart();
	}

	[Fact]
	public void Mission4_MoneyUmbrellaStickThenClothingWins()
	{
		StartGame();
		OpenLevel<Mission4>(MissionName.Mission4);
		Tap("Mission4/Panels/Money");
		Tap("Mission4/Panels/Stick");
		Wait(1);
		Select("GetUpM4Money");
		Tap("Mission4/Panels/Window/Attacker");
		Wait(1.5f);
		Tap("Mission4/Panels/UmbrellaItem");
		Wait(1);
		Select("GetUpM4Umbrella");
		Tap("VerticalBedObject/Quilt");
		Select("GetUpM4Stick");
		Tap("Mission4/Panels/Scuttle");
		Wait(4);
		Tap("Mission4/Panels/Sweater");
		Wait(1);
		Select("GetUpM4Clothing");
		Tap("VerticalBedObject/Quilt");
		Wait(2);
		Won(MissionName.Mission4);
	}

	[Fact]
	public void Mission4_Failures()
	{
		StartGame();
		OpenLevel<Mission4>(MissionName.Mission4);
		Tap("VerticalBedObject/Quilt");
		Wait(2);
		FailedThenRestart();

		// Each of the three targets hit with the stick fails the level, with a restart after each.
		foreach (var target in new[] { "Scuttle", "Window/Attacker", "Stove" })
		{
			Tap("Mission4/Panels/Stick");
			Wait(1);
			Select("GetUpM4Stick");
			Tap("Mission4/Panels/" + target);
			Wait(7);
			FailedThenRestart();
		}

		Tap("Mission4/Panels/Money");
		Wait(1);
		Select("GetUpM4Money");
		Tap("Mission4/Panels/Stove");
		Wait(5);
		FailedThenRestart();
	}

	/// <summary>Mission5 up to the cooking cup: phone and noodles taken (and the gloves from the web), kettle boiled, water poured.</summary>
	static void CookNoodles(bool gloves)
	{
		Tap("Mission5/Panels/Phone");
		Tap("Mission5/Panels/CupNoodles");
		// The gloves are tapped only after the fly has been used on the web and three seconds have
		// passed.
		if (gloves)
		{
			Tap("Mission5/Panels/Fly");
			Wait(1);
			Select("GetUpM5_Fly");
			Tap("Mission5/Panels/Web");
			Wait(3);
			Tap("Mission5/Panels/Gloves");
		}
		Tap("Mission5/Panels/Socket");
		Wait(3.5f);
		Select("GetUpM5_CupNoodles");
		Tap("Mission5/Panels/Kettle");
		// The cup's state depends on how long callers wait after this before tapping it. The win
		// waits five more seconds with the gloves selected.
		Wait(1.5f);
	}

	[Fact]
	public void Mission5_RipeNoodlesEatenWithGlovesWin()
	{
		StartGame();
		OpenLevel<Mission5>(MissionName.Mission5);
		CookNoodles(true);
		Wait(5);
		Select("GetUpM5_Gloves");
		Tap("Mission5/Panels/Cup/Cooking");
		Wait(9);
		Won(MissionName.Mission5);
	}

	[Fact]
	public void Mission5_Failures()
	{
		StartGame();
		OpenLevel<Mission5>(MissionName.Mission5);
		Tap("BedObject/Quilt");
		Wait(2);
		FailedThenRestart();

		// Each tuple is a pickup, the bag item it yields, and the target it is used on; all three
		// fail.
		foreach (var (pickup, item, target) in new[] { ("Chili", "GetUpM2Chili", "BedObject/Quilt"),
			("Phone", "GetUpM5_Cellphone", "BedObject/Quilt"), ("Chili", "GetUpM2Chili", "Mission5/Panels/AC") })
		{
			Tap("Mission5/Panels/" + pickup);
			Wait(1);
			Select(item);
			Tap(target);
			Wait(5);
			FailedThenRestart();
		}

		Tap("Mission5/Panels/Web");
		Wait(6);
		FailedThenRestart();

		Tap("Mission5/Panels/Socket");
		Wait(7);
		FailedThenRestart();

		// Without gloves, the cup tapped straight after pouring fails.
		CookNoodles(false);
		Tap("Mission5/Panels/Cup/Cooking");
		Wait(8);
		FailedThenRestart();

		// With gloves but without the winning path's extra five seconds, tapping the cup fails.
		CookNoodles(true);
		Select("GetUpM5_Gloves");
		Tap("Mission5/Panels/Cup/Cooking");
		Wait(10);
		FailedThenRestart();
	}

	/// <summary>
	/// Each round takes a rock, uses it on the caveman and waits three seconds. Three hits expose
	/// the big fire, two the small fire, and four fail the level.
	/// </summary>
	static void HitCaveman(int times)
	{
		for (int i = 0; i < times; i++)
		{
			Tap("Mission6/Panels/Rocks");
			Wait(1);
			Select("GetUpM6Rock");
			Tap("Mission6/Panels/Caveman");
			Wait(3);
		}
	}

	[Fact]
	public void Mission6_ThirdRockGivesTheBigFireForTheBarbecueAndWins()
	{
		StartGame();
		OpenLevel<Mission6>(MissionName.Mission6);
		HitCaveman(3);
		Tap("Mission6/Panels/Caveman/TouchBigFire");
		Wait(1);
		Select("GetUpM6BigFire");
		Tap("Mission6/Panels/Bonfire");
		Wait(4.5f);
		Tap("BedObject/Quilt");
		Wait(2);
		Won(MissionName.Mission6);
	}

	[Fact]
	public void Mission6_Failures()
	{
		StartGame();
		OpenLevel<Mission6>(MissionName.Mission6);
		Tap("BedObject/Quilt");
		Wait(2);
		FailedThenRestart();

		// The fourth hit fails after one more second.
		HitCaveman(4);
		Wait(1);
		FailedThenRestart();

		foreach (var target in new[] { "Bonfire", "CoatHanger" })
		{
			HitCaveman(2);
			Tap("Mission6/Panels/Caveman/TouchFire");
			Wait(1);
			Select("GetUpM6Fire");
			Tap("Mission6/Panels/" + target);
			Wait(7);
			FailedThenRestart();
		}
	}

	[Fact]
	public void NextFromMission1OpensMission2() => NextOpens(MissionName.Mission1, "Mission2/Panels/AC", "BedObject/Quilt");
}
