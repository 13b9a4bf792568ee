/*
 * Exercises three core services directly, without taps. It covers the notification center's
 * dispatch by name and its removal of observers, lookups in the two-key dictionary, and the tip
 * manager. For the tip manager it checks how a tip config is grouped by mission and how unlocked
 * tips survive in the GameTips file when Init runs again.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CoreTests : SceneTest
{
	[Fact]
	public void NotificationCenter_CallsObserversOfTheNameUntilRemoved()
	{
		var got = new List<object>();
		var observer = new object();
		NotificationCenter.Instance.addObserver(arg => got.Add(arg), observer, NotificationName.RefreshLanguage);
		NotificationCenter.Instance.DoNotificationCenter(NotificationName.RefreshGlod, "other name");
		NotificationCenter.Instance.DoNotificationCenter(NotificationName.RefreshLanguage, 3);
		// Only the payload 3 is recorded. The first post goes to another name, and the last comes
		// after RemoveObserver is given the same object passed at registration.
		NotificationCenter.Instance.RemoveObserver(observer);
		NotificationCenter.Instance.DoNotificationCenter(NotificationName.RefreshLanguage, 4);
		Assert.Equal(new object[] { 3 }, got);
	}

	[Fact]
	public void MultiKeyDictionary_LooksUpByBothKeys()
	{
		var dic = new MultiKeyDictionary<string, int, string>();
		// Indexing an absent first key gives an inner dictionary that can be written at once. An
		// unknown first key reads as empty, as the last assert shows.
		dic["a"][1] = "a1";
		Assert.True(dic.ContainsKey("a", 1));
		Assert.False(dic.ContainsKey("a", 2));
		Assert.False(dic.ContainsKey("b", 1));
		Assert.Equal("a1", dic["a"][1]);
		Assert.Empty(dic["c"]);
	}

	/// <summary>
	/// The number before the underscore picks the mission. Here 1_1 and 1_2 go to mission 1 and 2_1
	/// to mission 2, and mission 3 has no tips, so it returns null below.
	/// </summary>
	static TextAsset Config() => new TextAsset(
		"{\"TipConfig\":[{\"ID\":\"1_1\",\"Condition\":\"A\"},{\"ID\":\"1_2\",\"Condition\":\"B\"},{\"ID\":\"2_1\",\"Condition\":\"C\"}]}");

	[Fact]
	public void TipManager_KeepsUnlockedHintsAcrossInits()
	{
		// Writing an empty list first clears unlocks left by earlier tests, because the second
		// Init reads them back from this file.
		FileManager.WriteFile("GameTips", JsonUtility.ToJson(new Serialization<string>(new List<string>())));
		TipManager.Instance.Init(Config());
		Assert.Equal(new[] { "1_1", "1_2" }, TipManager.Instance.GetNowMissionAllTipsInfo(1).ConvertAll(t => t.ID));
		Assert.Null(TipManager.Instance.GetNowMissionAllTipsInfo(3));
		Assert.Empty(TipManager.Instance.GetMissionAreadyBuyTips(1));

		TipManager.AddUnLockTip("1_2");
		// The duplicate add still leaves 1_2 once in mission 1's bought list.
		TipManager.AddUnLockTip("1_2");
		TipManager.Instance.Init(Config());

		Assert.True(TipManager.Instance.IsUnLock("1_2"));
		Assert.False(TipManager.Instance.IsUnLock("1_1"));
		Assert.Equal(new[] { "1_2" }, TipManager.Instance.GetMissionAreadyBuyTips(1));
		Assert.Empty(TipManager.Instance.GetMissionAreadyBuyTips(2));
		Assert.Equal("B", TipManager.Instance.GetTipInfoByID("1_2").Condition);
	}
}
