// The scene operations in a test level (tests/Prefabs/OpsLevel.json), registered and inited by MissionManagerEx as
// MissionManager opens it: each component's rule, played through taps and drags.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The test level: records the calls the operations make on the level.</summary>
public class OpsLevel : MissionBase
{
	/// <summary>
	/// The prefab assigns this image. Awake paints its texture white so the scratch card starts
	/// fully opaque.
	/// </summary>
	public Image m_Scratch;
	/// <summary>
	/// Every override and callback appends here, and tests compare the whole sequence, so order
	/// matters.
	/// </summary>
	public readonly List<string> Calls = new List<string>();
	/// <summary>
	/// itemPickDown stores the drop point here instead of logging it, and the drag test checks it.
	/// </summary>
	public Vector3 Dropped;

	// the scratch card's art: opaque, before UIDETB reads it at init
	void Awake()
	{
		var tex = m_Scratch.sprite.texture;
		for (int x = 0; x < tex.width; x++) for (int y = 0; y < tex.height; y++) tex.SetPixel(x, y, Color.white);
	}

	/// <summary>
	/// Entries such as TakeDone, Moved, Turned, AnimDone and Grow have no method of their own here,
	/// so they arrive as the string passed to Log.
	/// </summary>
	public void Log(string s) => Calls.Add(s);
	public void PreTake() => Calls.Add("PreTake");
	public void Take() => Calls.Add("Take");
	public void Scratch() => Calls.Add("Scratch");
	public void Switch1() => Calls.Add("Switch1");
	public void Switch0() => Calls.Add("Switch0");
	public override void OnPointerDown() => Calls.Add("down");
	public override void OnPointerUp() => Calls.Add("up");
	public override void itemPickDown(ItemPickUpBase item) => Dropped = item.itemPickUpPoint;
	/// <summary>
	/// currentVector's text gives the entries left, right and nullVector checked in the swipe test.
	/// </summary>
	public override void MoveDirection(MoveDirectionButton button) => Calls.Add(button.currentVector.ToString());
}

public class OperationTests : SceneTest
{
	/// <summary>
	/// The scratch test reassigns this when it reopens the level.
	/// </summary>
	OpsLevel Level;
	Window_Bag Bag => Level.m_bag;
	/// <summary>
	/// The top text shown when an operation is tapped without its needed item, and by the note.
	/// </summary>
	static string Text104 => LanguageManager.Instance.GetText("104");
	/// <summary>
	/// Null while the top text is disabled, so a test can check that the message has gone.
	/// </summary>
	static string Top => UIRoot.Instance.m_TopText.enabled ? UIRoot.Instance.m_TopText.text : null;
	static T Get<T>(string path) => EngineHost.FindActive(path).GetComponent<T>();
	static Vector3 Pos(string path) => Get<RectTransform>(path).localPosition;
	/// <summary>
	/// True when the bag holds the named item; the found item is discarded.
	/// </summary>
	bool Has(string item) => Bag.GetItem(item, out _);

	public OperationTests()
	{
		// xUnit creates a new instance for each test, so every test starts the game and opens the
		// level afresh.
		StartGame();
		// MissionManager opens prefabs by MissionName only: the test level takes Mission16's place.
		var prefabs = (Dictionary<string, GameObject>)typeof(MissionManager).GetField("m_MissionPrefabDic", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(MissionManager.Instance);
		// From here on, Mission16 loads the OpsLevel prefab.
		prefabs["Mission16"] = AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.prefabs, "OpsLevel");
		Level = OpenLevel<OpsLevel>(MissionName.Mission16);
	}

	/// <summary>
	/// Puts the item straight into the bag from its item info and selects it, so no pickup tap is
	/// needed.
	/// </summary>
	void Select(string item)
	{
		Bag.GetItem(GameDataManager.GetItemInfo(item), false);
		Bag.GetItem(item, out var it);
		Bag.SelectItem(it);
	}

	[Fact]
	public void GetOrSetItemUsesTheNeededItemGivesSavesAndCallsTheLevel()
	{
		// Without the needed item, the tap only shows text 104. It gives nothing, saves no key and
		// calls nothing on the level.
		Tap("OpsLevel/Take");
		Assert.Equal(Text104, Top);
		Assert.False(Has("GetUpM2Chili") || GameDataManager.GetOpreationData("Take"));
		Assert.Empty(Level.Calls);

		Select("GetUpM1Remote");
		Tap("OpsLevel/Take");
		Assert.False(Has("GetUpM1Remote"));
		Assert.True(Has("GetUpM2Chili") && GameDataManager.GetOpreationData("Take"));
		// PreTake and TakeDone come at once. Take comes after 1.6 s, when the image has faded to
		// zero and no longer takes raycasts.
		Assert.Equal(new[] { "PreTake", "TakeDone" }, Level.Calls);
		Assert.True(Get<Image>("OpsLevel/Take").raycastTarget);
		Wait(1.6f);
		Assert.Equal("Take", Level.Calls[2]);
		Assert.False(Get<Image>("OpsLevel/Take").raycastTarget);
		Assert.Equal(0f, Get<Image>("OpsLevel/Take").color.a);
		Assert.True(Shows("OpsLevel/Shown"));
	}

	[Fact]
	public void OperationAnimaionAnimatesGivesTakesAndRewinds()
	{
		Tap("OpsLevel/Anim");
		Wait(1.2f);
		Assert.Equal(Text104, Top);
		// Without the needed item the animation does not move, and the position stays at zero.
		Assert.Equal(Vector3.zero, Pos("OpsLevel/Anim"));

		// Chili is added first so that the animation's taking of it can be checked.
		Bag.GetItem(GameDataManager.GetItemInfo("GetUpM2Chili"), false);
		Select("GetUpM1Remote");
		Tap("OpsLevel/Anim");
		Wait(1.2f);
		Assert.Equal(new Vector3(50, 60, 0), Pos("OpsLevel/Anim"));
		Assert.True(Has("GetUpM3UsbLine") && !Has("GetUpM2Chili") && GameDataManager.GetOpreationData("Anim"));
		Assert.True(Shows("OpsLevel/Flag"));
		Assert.Equal(new[] { "Moved", "Turned", "AnimDone" }, Level.Calls);

		// A second tap rewinds at once in the bag: the given item is taken back and the chili
		// returns. Moving back takes the same 1.2 s.
		Tap("OpsLevel/Anim");
		Assert.True(!Has("GetUpM3UsbLine") && Has("GetUpM2Chili"));
		Wait(1.2f);
		Assert.Equal(Vector3.zero, Pos("OpsLevel/Anim"));
		Assert.False(Shows("OpsLevel/Flag"));

		// played again after the rewind: each entry's callback again
		Level.Calls.Clear();
		Tap("OpsLevel/Anim");
		Wait(1.2f);
		Assert.Equal(new[] { "Moved", "Turned", "AnimDone" }, Level.Calls);
	}

	[Fact]
	public void MoveItemMovesAndRewindsAndAnimationItemAnimatesAndRewinds()
	{
		// Moved starts at (30, 30) and is still there after its tap, unlike Move and Grow.
		Assert.Equal(new Vector3(30, 30, 0), Pos("OpsLevel/Moved"));
		Tap("OpsLevel/Moved");
		Tap("OpsLevel/Move");
		Tap("OpsLevel/Grow");
		Wait(0.6f);
		// At 0.6 s only Grow has reported. By 1.2 s the move, scale and colour have reached their
		// end values.
		Assert.Equal(new[] { "Grow" }, Level.Calls);
		Wait(0.6f);
		Assert.Equal(new Vector3(30, 30, 0), Pos("OpsLevel/Moved"));
		Assert.Equal(new Vector3(0, 100, 0), Pos("OpsLevel/Move"));
		Assert.Equal(new Vector3(0, 80, 0), Pos("OpsLevel/Grow"));
		Assert.Equal(new Vector3(2, 2, 1), Get<RectTransform>("OpsLevel/Grow").localScale);
		Assert.Equal(new Color(1, 0, 0.5f, 0.5f), Get<Image>("OpsLevel/Grow").color);

		// Tapping again rewinds both to their start position, scale and white colour.
		Tap("OpsLevel/Move");
		Tap("OpsLevel/Grow");
		Wait(1.2f);
		Assert.Equal(Vector3.zero, Pos("OpsLevel/Move"));
		Assert.Equal(Vector3.zero, Pos("OpsLevel/Grow"));
		Assert.Equal(Vector3.one, Get<RectTransform>("OpsLevel/Grow").localScale);
		Assert.Equal(Color.white, Get<Image>("OpsLevel/Grow").color);
	}

	[Fact]
	public void UIDETBScratchedOffWithTheItemCompletes()
	{
		// UIDETB.Init fetches the open bag, which MissionBase.Open opens only after the operations' init: the first
		// level after the start screen leaves it without one, so the level is opened again, as a restart does.
		Level = OpenLevel<OpsLevel>(MissionName.Mission16);
		Tap("OpsLevel/Scratch");
		Assert.Equal(Text104, Top);
		// The scratch image stays enabled until the needed item is used on it.
		Assert.True(Get<Image>("OpsLevel/Scratch").enabled);

		Select("GetUpM1Remote");
		Tap("OpsLevel/Scratch");
		Assert.True(GameDataManager.GetOpreationData("Scratch"));
		Assert.False(Has("GetUpM1Remote"));
		Assert.Equal(new[] { "Scratch" }, Level.Calls);
		Assert.False(Get<Image>("OpsLevel/Scratch").enabled);
	}

	[Fact]
	public void GetSetItemShowsAndFlipsAndCallsTheLevel()
	{
		var lamp = Get<Image>("OpsLevel/Lamp");
		Tap("OpsLevel/Switch");
		Wait(0.6f);
		Assert.True(lamp.color.a == 1f && lamp.raycastTarget);
		// Calling SmoothFlip directly flips the switch back, fading the lamp out and logging
		// Switch0.
		Get<GetSetItem>("OpsLevel/Switch").SmoothFlip();
		Wait(0.6f);
		Assert.True(lamp.color.a == 0f && !lamp.raycastTarget);
		Assert.Equal(new[] { "Switch1", "Switch0" }, Level.Calls);
	}

	[Fact]
	public void PanelOpensAndClosesThroughTheDark()
	{
		var dark = UIRoot.Instance.m_LoadingBg;
		// Panels are registered by name when the level's operations are initialised.
		Assert.True(MissionManagerEx.Instance.m_PanelDic.ContainsKey("Panel"));
		Tap("OpsLevel/OpenPanel");
		// At 0.4 s the dark covers the screen but the panel is still hidden. It shows by 0.6 s,
		// and the dark has cleared by 1.2 s.
		Wait(0.4f);
		Assert.True(dark.raycastTarget && dark.color.a > 0.5f);
		Assert.False(Shows("OpsLevel/Panel"));
		Wait(0.2f);
		Assert.True(Shows("OpsLevel/Panel"));
		Wait(0.6f);
		Assert.True(dark.color.a == 0f && !dark.raycastTarget);

		Tap("OpsLevel/Panel/Close");
		// Closing also passes through the dark, so the panel is still shown straight after the
		// tap.
		Assert.True(Shows("OpsLevel/Panel"));
		Wait(0.6f);
		Assert.False(Shows("OpsLevel/Panel"));
	}

	[Fact]
	public void PopOpensOverThePopMaskAndCloses()
	{
		var ui = UIRoot.Instance;
		Tap("OpsLevel/OpenPop");
		Wait(0.4f);
		Assert.True(Shows("PopPanel/Pop"));
		Assert.True(ui.m_PopCloseMask.enabled && ui.m_PopFg.enabled);
		// Once open, the pop foreground measures 395 by 299 and its scale has reached one.
		Assert.Equal(new Vector2(395, 299), ui.m_PopFg.rectTransform.sizeDelta);
		Assert.Equal(Vector3.one, ui.m_PopScaleTrans.localScale);

		Tap("UIRoot/PopCloseMask");
		Assert.False(Shows("PopPanel/Pop") || ui.m_PopCloseMask.enabled);
		// Right after closing, the scale is already shrinking below one.
		Assert.True(ui.m_PopScaleTrans.localScale.x < 1f);

		Tap("OpsLevel/OpenPop");
		Tap("PopPanel/Pop/Close");
		Assert.False(Shows("PopPanel/Pop") || ui.m_PopCloseMask.enabled);
	}

	[Fact]
	public void PointerComponentsReportToTheLevel()
	{
		Tap("OpsLevel/Touch");
		Assert.Equal(new[] { "down", "up" }, Level.Calls);

		// Drag reports whether the target accepted it. After the drop, the pick returns to zero
		// and the level receives the drop point of (50, 0).
		Assert.True(EngineHost.Drag("OpsLevel/Pick", 50, 0));
		Assert.Equal(new Vector3(50, 0, 0), Level.Dropped);
		Assert.Equal(Vector3.zero, Pos("OpsLevel/Pick"));

		// Four swipes add only three entries (left, nullVector, right), so not every swipe
		// reports.
		EngineHost.Drag("OpsLevel/Swipe", -100, 0);
		EngineHost.Drag("OpsLevel/Swipe", -200, 0);
		EngineHost.Drag("OpsLevel/Swipe", 200, 0);
		EngineHost.Drag("OpsLevel/Swipe", 200, 0);
		Assert.Equal(new[] { "down", "up", "left", "nullVector", "right" }, Level.Calls);

		EngineHost.Drag("OpsLevel/Drag", 300, 50);
		// Dragged by (300, 50), it ends at (100, 50): the horizontal move is held to 100.
		Assert.Equal(new Vector3(100, 50, 0), Pos("OpsLevel/Drag"));
	}

	[Fact]
	public void CursorBobsWhileShownSpinTurnsAndNoteShowsItsText()
	{
		var cursor = Get<RectTransform>("OpsLevel/Cursor");
		float y = cursor.localPosition.y;
		Wait(0.2f);
		Assert.NotEqual(y, cursor.localPosition.y);
		// While active, the cursor bobs within 0 to 15 in y. When deactivated it stops, and it
		// resumes when shown again.
		Assert.InRange(cursor.localPosition.y, 0f, 15f);
		cursor.gameObject.SetActive(false);
		y = cursor.localPosition.y;
		Wait(0.3f);
		Assert.Equal(y, cursor.localPosition.y);
		cursor.gameObject.SetActive(true);
		Wait(0.2f);
		Assert.NotEqual(y, cursor.localPosition.y);

		var spin = Get<Transform>("OpsLevel/Spin");
		float angle = spin.eulerAngles.y;
		Wait(1);
		// The spin turns about 100 degrees a second around y.
		Assert.InRange(spin.eulerAngles.y - angle, 95f, 105f);

		Tap("OpsLevel/Note");
		Assert.Equal(Text104, Top);
		// The note's text is gone about three seconds after the tap.
		Wait(3.2f);
		Assert.Null(Top);
	}
}
