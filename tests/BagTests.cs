// The bag's rules on Mission1's live bag: items float in, taps select and unselect, the level uses or deletes them,
// Tip, Combi, Split and BagPop items, and the bag emptied when the level closes. Item kinds no shipped row has are
// made here; the bag pop is tests/Prefabs/TestBagPop.json.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>A bag pop that deletes its item on closing when told to (BagPopBase leaves that to its subclasses).</summary>
public class TestBagPop : BagPopBase
{
	/// <summary>
	/// The test sets this on the open pop instance; ChargeDelete passes it on to BagPopBase through
	/// m_IsDelete.
	/// </summary>
	public bool m_Delete;
	public override void ChargeDelete() => m_IsDelete = m_Delete;
}

public class BagTests : SceneTest
{
	readonly Window_Bag Bag;

	/// <summary>
	/// xUnit builds a new instance for each test, so every test starts its own game with Mission1
	/// open and takes that level's bag.
	/// </summary>
	public BagTests()
	{
		StartGame();
		Bag = OpenLevel<Mission1>(MissionName.Mission1).m_bag;
	}

	static Sprite S(string name) => AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.textures, name);
	/// <summary>
	/// Adds the item through the bag and renames its object so TapItem's path finds it; Give("Tip",
	/// ItemType.Tip), for example, uses the sprites Tip and TipBig, which is why BigShows checks
	/// for "TipBig".
	/// </summary>
	BagItem Give(string name, ItemType type) => Named(Bag.GetItem(new ItemInfo(name, S(name), type, S(name + "Big")), false), name);
	static BagItem Named(BagItem item, string name) { item.name = name; return item; }
	static void TapItem(string name) => Tap("Items/" + name + "/Trigger");
	bool Has(string name) => Bag.GetItem(name, out _);
	/// <summary>
	/// Selection shows only as the enabled outline plus the icon scaled to exactly 1.25.
	/// </summary>
	static bool Selected(BagItem item) => item.m_Icon.GetComponent<Outline>().enabled && item.m_IconTrans.localScale.x == 1.25f;
	bool BigShows(string sprite) => Bag.m_CSIcon.enabled && Bag.m_CSBg.enabled && Bag.m_CSIcon.sprite == S(sprite);
	bool BigClosed => !Bag.m_CSIcon.enabled && !Bag.m_CSBg.enabled;

	[Fact]
	public void TakenItemFloatsInTapsSelectAndUnselectAndTheLevelUsesOrDeletesIt()
	{
		Tap("Mission1/Panels/Remote");
		Assert.True(Bag.GetItem("GetUpM1Remote", out var remote));
		Named(remote, "Remote");
		// At 1.2 s the floating copy is still shown and the slot icon hidden; by 1.6 s the icon
		// shows and the copy has stopped at the icon's position.
		Wait(1.2f);
		var floating = Bag.transform.Find("Floating").GetComponent<Image>();
		Assert.True(floating.enabled && !remote.m_Icon.enabled);
		Wait(0.4f);
		Assert.True(remote.m_Icon.enabled && !floating.enabled);
		Assert.Equal(remote.m_IconTrans.position, floating.transform.position);

		TapItem("Remote");
		Assert.True(Selected(remote) && Bag.IsSelect("GetUpM1Remote"));
		TapItem("Remote");
		Assert.False(Selected(remote) || Bag.IsSelect("GetUpM1Remote"));

		// Tapping the AC with nothing selected keeps the remote; only after the remote is selected
		// does the AC use it up.
		Tap("Mission1/Panels/AC");
		Assert.True(Has("GetUpM1Remote"));
		TapItem("Remote");
		Tap("Mission1/Panels/AC");
		Assert.False(Has("GetUpM1Remote") || Bag.IsSelect("GetUpM1Remote"));

		var kept = Give("Kept", ItemType.Normal);
		TapItem("Kept");
		// UseItem(false) unselects the item but leaves it in the bag, unlike DeleteItem below.
		Bag.UseItem(false);
		Assert.True(Has("Kept") && !Selected(kept) && !Bag.IsSelect("Kept"));
		TapItem("Kept");
		Bag.DeleteItem("Kept");
		Assert.False(Has("Kept") || Bag.IsSelect("Kept") || Selected(kept));
	}

	[Fact]
	public void TipItemShowsItsBigPicture()
	{
		var tip = Give("Tip", ItemType.Tip);
		TapItem("Tip");
		Assert.True(BigShows("TipBig") && Selected(tip));
		// A tap on the big picture itself keeps it open; tapping the item again or the background
		// behind it closes it.
		Tap("Window_Bag/BigIcon");
		Assert.True(BigShows("TipBig"));
		TapItem("Tip");
		Assert.True(BigClosed && !Selected(tip));

		TapItem("Tip");
		Tap("Window_Bag/BigBg");
		Assert.True(BigClosed && !Selected(tip) && !Bag.IsSelect("Tip"));
	}

	[Fact]
	public void CombiItemsCombineAndSplitItemsSplitByCSInfo()
	{
		// One combine row and one split row replace the bag's tables, so the outcomes below depend
		// only on these names.
		Bag.m_CombiInfos = new[] { new CSInfo { m_Part1Name = "A", m_Part2Name = "B", m_CombiName = new[] { "GetUpM2Chili" } } };
		Bag.m_SplitInfos = new[] { new CSInfo { m_Part1Name = "S", m_Part2Name = "", m_CombiName = new[] { "GetUpM3UsbLine", "GetUpM4Money" } } };
		Give("A", ItemType.Combi);
		var b = Give("B", ItemType.Combi);
		Give("C", ItemType.Combi);
		Give("S", ItemType.Split);

		TapItem("A");
		Assert.True(BigShows("ABig"));
		// With A selected, tapping B keeps A's big picture while B is shown as selected; the tap
		// on the big picture then combines the two.
		TapItem("B");
		Assert.True(BigShows("ABig") && Selected(b));
		Tap("Window_Bag/BigIcon");
		Assert.False(Has("A") || Has("B"));
		Assert.True(Has("GetUpM2Chili") && Bag.IsSelect("GetUpM2Chili") && BigClosed);

		// no entry for C: nothing happens
		TapItem("C");
		Tap("Window_Bag/BigIcon");
		Assert.True(Has("C") && BigShows("CBig") && Bag.IsSelect("C"));

		TapItem("S");
		Assert.True(BigShows("SBig"));
		Tap("Window_Bag/BigIcon");
		Assert.False(Has("S"));
		Assert.True(Has("GetUpM3UsbLine") && Has("GetUpM4Money") && Bag.IsSelect("GetUpM3UsbLine") && BigClosed);
	}

	[Fact]
	public void BagPopItemOpensItsPopAndClosingItUnselectsOrDeletesTheItem()
	{
		var ui = UIRoot.Instance;
		var item = Give("TestBagPop", ItemType.BagPop);
		TapItem("TestBagPop");
		Assert.True(Shows("PopPanel/TestBagPop") && ui.m_PopCloseMask.enabled && Selected(item));
		// It moves to (0, 50) after 1.1 s only if the pop set up its operations when it opened.
		Tap("TestBagPop/M");   // its operations were inited
		Wait(1.1f);
		Assert.Equal(new Vector2(0, 50), EngineHost.FindActive("TestBagPop/M").GetComponent<RectTransform>().anchoredPosition);

		TapItem("TestBagPop");
		Assert.False(Shows("PopPanel/TestBagPop") || ui.m_PopCloseMask.enabled || Selected(item));
		TapItem("TestBagPop");
		Assert.True(Shows("PopPanel/TestBagPop") && Selected(item));
		// Closing through the mask with m_Delete still false unselects the item and keeps it.
		Tap("UIRoot/PopCloseMask");
		Assert.False(Shows("PopPanel/TestBagPop") || Selected(item) || Bag.IsSelect("TestBagPop"));
		Assert.True(Has("TestBagPop"));

		TapItem("TestBagPop");
		EngineHost.FindActive("PopPanel/TestBagPop").GetComponent<TestBagPop>().m_Delete = true;
		Tap("UIRoot/PopCloseMask");
		Assert.False(Has("TestBagPop") || Bag.IsSelect("TestBagPop"));
		Assert.Null(ui.m_PopPanel.Find("TestBagPop(Clone)"));
	}

	[Fact]
	public void BagEmptiesWhenTheLevelCloses()
	{
		Give("Kept", ItemType.Normal);
		Give("Tip", ItemType.Tip);
		Give("TestBagPop", ItemType.BagPop);
		TapItem("TestBagPop");
		TapItem("Tip");
		Assert.True(Bag.IsSelect("Tip") && BigShows("TipBig"));

		// Opening the level again closes the current one, which must empty the bag, close the big
		// picture and destroy the open pop.
		OpenLevel<Mission1>(MissionName.Mission1);
		Assert.False(Has("Kept") || Has("Tip") || Has("TestBagPop") || Bag.IsSelect("Tip"));
		Assert.True(BigClosed);
		Assert.Null(UIRoot.Instance.m_PopPanel.Find("TestBagPop(Clone)"));
	}
}
