// Missions 7 to 11 played through the host surface: per level the winning taps along its code's path (progress
// saved, every hint's operation keys done), then its failure branches one after another (each restarted from the
// result window); Next from Mission6 to Mission7.
using Xunit;

/// <summary>
/// Each failure test runs its branches in sequence in one level instance, so every branch depends
/// on the restart before it.
/// </summary>
public class Levels07to11Tests : SceneTest
{
	/// <summary>Once a new item has flown into the bag (1 s after a pickup), selects it and taps the target.</summary>
	static void Use(string item, string target)
	{
		// One second lets the new item finish flying into the bag before it is selected.
		Wait(1);
		Select(item);
		Tap(target);
	}

	[Fact]
	public void NextAfterMission6OpensMission7() => NextOpens(MissionName.Mission6, "Mission7/Panels/Window", "BedObject/Quilt");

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
		// Fourteen seconds let the visit finish. The failure test shows that taking the gift after
		// only nine seconds fails.
		Wait(14);
		Tap("Mission7/Panels/TouchGiftSocks");
		Use("GetUpM7HotWaterBottle", "BedObject/Quilt");
		Wait(3);
		Won(MissionName.Mission7);
	}

	[Fact]
	public void Mission7_Failures()
	{
		StartGame();
		OpenLevel<Mission7>(MissionName.Mission7);
		Tap("BedObject/Quilt");
		// The wait the failure needs is passed to FailedThenRestart here, instead of a separate
		// Wait call.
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

	[Fact]
	public void Mission8_HookThroughTheHatch_FirewoodUpAndSplitWoodDown_StoveWarmsHim()
	{
		StartGame();
		OpenLevel<Mission8>(MissionName.Mission8);
		Tap("Mission8/Panels/Hook");
		Use("GetUpM8_Hook", "Mission8/Panels/Scuttle"); // the girl looks down 2-3 s of every 7
		Wait(2);
		Tap("Mission8/Panels/Rope");
		Wait(4.5f);
		Tap("Mission8/Panels/Rope/TouchSplitWood");
		Use("GetUpM8_SplitWood", "Mission8/Panels/Stove");
		Wait(2.5f);
		Tap("VerticalBedObject/Quilt");
		Wait(2);
		Won(MissionName.Mission8);
	}

	[Fact]
	public void Mission8_Failures()
	{
		StartGame();
		OpenLevel<Mission8>(MissionName.Mission8);
		Tap("VerticalBedObject/Quilt");
		FailedThenRestart(3);

		// The hatch tapped while the girl looks down.
		Wait(5.5f);
		Tap("Mission8/Panels/Scuttle");
		FailedThenRestart(6);

		// Tapping both shark ends fails the level.
		Tap("Mission8/Panels/SharkLeftEnd");
		Tap("Mission8/Panels/SharkRightEnd");
		FailedThenRestart(4);

		Tap("Mission8/Panels/Hook");
		Use("GetUpM8_Hook", "Mission8/Panels/FishingHole");
		FailedThenRestart(7);
	}

	/// <summary>
	/// The scissors cut the wire, and the wire goes into the socket. After 1.5 s the magnet is
	/// taken, arriving in the bag as the reinforced magnet.
	/// </summary>
	static void Mission9TakeMagnet()
	{
		Tap("Mission9/Panels/Scissor");
		Use("GetUpM9Scissor", "Mission9/Panels/Wire");
		Use("GetUpM9Wire", "Mission9/Panels/Socket");
		Wait(1.5f);
		Tap("Mission9/Panels/Magnet");
	}

	[Fact]
	public void Mission9_WireToSocket_MagnetTakesNezhasHotWheel_FanOnWins()
	{
		StartGame();
		OpenLevel<Mission9>(MissionName.Mission9);
		Mission9TakeMagnet();
		Use("GetUpM9ReinforceMagnet", "Mission9/Panels/Nezha/Body");
		Wait(3.5f);
		Use("GetUpM9HotWheel", "Mission9/Panels/Fan");
		Tap("Mission9/Panels/FanSwitch");
		Tap("BedObject/Quilt");
		Wait(2);
		Won(MissionName.Mission9);
	}

	[Fact]
	public void Mission9_Failures()
	{
		StartGame();
		OpenLevel<Mission9>(MissionName.Mission9);
		Tap("BedObject/Quilt");
		FailedThenRestart(3);

		Tap("Mission9/Panels/FanSwitch");
		FailedThenRestart(5);

		Tap("Mission9/Panels/Wire");
		FailedThenRestart(4);

		Tap("Mission9/Panels/Trash");
		FailedThenRestart(3);

		Tap("Mission9/Panels/Slingshot");
		Use("GetUpM9Slingshot", "Mission9/Panels/Nezha/Body");
		FailedThenRestart(7);

		// The reinforced magnet on the wrong figure fails. On the right figure it yields the hot
		// wheel, which fails on the quilt and wins only on the fan.
		Mission9TakeMagnet();
		Use("GetUpM9ReinforceMagnet", "Mission9/Panels/SunWukongBody");
		FailedThenRestart(4);

		Mission9TakeMagnet();
		Use("GetUpM9ReinforceMagnet", "Mission9/Panels/Nezha/Body");
		Wait(3.5f);
		Use("GetUpM9HotWheel", "BedObject/Quilt");
		FailedThenRestart(4);
	}

	/// <summary>
	/// The closet door is tapped before the steel wool inside is taken and used on the lady.
	/// </summary>
	static void Mission10SteelWoolOnTheLady()
	{
		Tap("Mission10/Panels/ClosetDoor");
		Tap("Mission10/Panels/SteelWool");
		Use("GetUpM10_SteelWool", "Mission10/Panels/Nabobess");
	}

	[Fact]
	public void Mission10_SteelWoolMakesTheLadyKiss_HerPhotoOnTheAcWarmsTheRoom()
	{
		StartGame();
		OpenLevel<Mission10>(MissionName.Mission10);
		Mission10SteelWoolOnTheLady();
		Wait(10.5f); // four kisses fly by
		Tap("Mission10/Panels/Photo");
		Use("GetUpM10_Nabobess", "Mission10/Panels/AC");
		Wait(7); // 7 to 22 degrees
		Tap("BedObject/Quilt");
		Wait(2);
		Won(MissionName.Mission10);
	}

	[Fact]
	public void Mission10_Failures()
	{
		StartGame();
		OpenLevel<Mission10>(MissionName.Mission10);
		Tap("BedObject/Quilt");
		FailedThenRestart(3);

		Tap("Mission10/Panels/Remote");
		Use("GetUpM1Remote", "Mission10/Panels/AC");
		FailedThenRestart(6);

		Tap("Mission10/Panels/Money");
		Use("GetUpM4Money", "Mission10/Panels/Nabobess");
		FailedThenRestart(7);

		// Tapping a kiss one second in fails, while the winning path waits 10.5 s for the kisses
		// to pass.
		Mission10SteelWoolOnTheLady();
		Wait(1);
		Tap("Mission10/Panels/Kiss");
		FailedThenRestart(4);

		Mission10SteelWoolOnTheLady();
		Wait(10.5f);
		Tap("Mission10/Panels/Photo");
		Use("GetUpM10_Nabobess", "BedObject/Quilt");
		FailedThenRestart(5);
	}

	/// <summary>
	/// Each crack takes four taps, and the index decides the outcome: crack 4 drops the phone,
	/// while crack 1 fails the level.
	/// </summary>
	static void Mission11TapCrackle(int index)
	{
		for (int i = 0; i < 4; i++)
			Tap("Mission11/Panels/TouchCrackle" + index);
	}

	static void Mission11OrderTakeOut()
	{
		Mission11TapCrackle(4); // the phone falls out of the fourth crack
		Use("GetUpM5_Cellphone", "Mission11/Panels/PrimitiveMan");
		// Five seconds after the phone reaches the caveman, the takeout can be tapped.
		Wait(5);
		Tap("Mission11/Panels/TakeOut");
	}

	[Fact]
	public void Mission11_PhoneFromTheCrack_CavemanOrdersTakeOut_EatingWakesHim()
	{
		StartGame();
		OpenLevel<Mission11>(MissionName.Mission11);
		Mission11OrderTakeOut();
		Use("GetUpM11_TakeOut", "BedObject/Quilt");
		Wait(6);
		Won(MissionName.Mission11);
	}

	[Fact]
	public void Mission11_Failures()
	{
		StartGame();
		OpenLevel<Mission11>(MissionName.Mission11);
		Tap("BedObject/Quilt");
		FailedThenRestart(3);

		Tap("Mission11/Panels/Rocks");
		Use("GetUpM6Rock", "Mission11/Panels/PrimitiveMan");
		FailedThenRestart(4);

		Tap("Mission11/Panels/Barbecue");
		Use("GetUpM11_Barbecue", "BedObject/Quilt");
		FailedThenRestart(6);

		Mission11TapCrackle(1);
		FailedThenRestart(7);

		Mission11TapCrackle(4);
		Use("GetUpM5_Cellphone", "BedObject/Quilt");
		FailedThenRestart(3);

		// The takeout given back to the caveman, instead of used on the quilt, fails.
		Mission11OrderTakeOut();
		Use("GetUpM11_TakeOut", "Mission11/Panels/PrimitiveMan");
		FailedThenRestart(3);
	}
}
