// Each test gets a fresh scene and its own data folder; the game keeps static singletons, so tests run one at a time.
// StartGame does what the example does: the scene's objects, then frames until the start screen is up.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest : IDisposable
{
	protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

	readonly TextWriter m_Console = Console.Out;
	/// <summary>What the game printed (logs, sounds, opened URLs) since the test began.</summary>
	protected readonly StringWriter Output = new StringWriter();

	protected SceneTest()
	{
		Console.SetOut(Output);
		EngineHost.Reset(DataPath);
	}

	public void Dispose()
	{
		EngineHost.Reset(DataPath);
		Console.SetOut(m_Console);
		try { Directory.Delete(DataPath, true); } catch (IOException) { }
	}

	protected void StartGame()
	{
		new GameObject("Main Camera").AddComponent<Camera>();
		new GameObject("GameManager").AddComponent<GameManager>();
		new GameObject("Debug").AddComponent<LogToScreen>();
		EngineHost.Seconds(5);
		Assert.NotNull(EngineHost.FindActive("Window_Start/BtnStart"));
	}

	/// <summary>Opens a level as the start screen does, and waits for its banner to pass.</summary>
	protected T OpenLevel<T>(MissionName name) where T : MissionBase
	{
		GameManager.Instance.StartMission(name);
		EngineHost.Seconds(4);
		return (T)MissionManager.Instance.m_MissionNow;
	}

	protected static void Tap(string path) => Assert.True(EngineHost.Tap(path), "tap " + path);
	protected static void Wait(float seconds) => EngineHost.Seconds(seconds);
	protected static bool Shows(string path) => EngineHost.FindActive(path) != null;

	/// <summary>Taps the bag slot holding the item by the path the screen prints for it (BagItem, BagItem[2], ...).</summary>
	protected static void Select(string item)
	{
		Assert.True(WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag).GetItem(item, out BagItem slot), "in bag: " + item);
		Tap(EngineHost.PathOf(slot.gameObject, true).Replace("(Clone)", "") + "/Trigger");
	}

	protected void NoExceptions()
	{
		string log = "\n" + Output;
		int at = log.IndexOf("\nException: ");
		Assert.True(at < 0, at < 0 ? "" : log.Substring(at, Math.Min(1500, log.Length - at)));
	}

	/// <summary>The winning path did every step the level's hints name.</summary>
	protected static void HintKeysDone(MissionName level)
	{
		foreach (var tip in TipManager.Instance.GetNowMissionAllTipsInfo((int)level + 1))
			foreach (var key in tip.Condition.Split(','))
				Assert.True(GameDataManager.GetOpreationData(key), "hint " + tip.ID + " key " + key);
	}

	/// <summary>Progress saved, the success panel up, and every hint of the level done by the winning path.</summary>
	protected void Won(MissionName level)
	{
		NoExceptions();
		Assert.Equal((int)level + 1, GameDataManager.LastMission);
		Assert.True(Shows("Window_BackUI/SuccessPanel"));
		HintKeysDone(level);
	}

	/// <summary>Waits for the failure panel, then restarts the level from it.</summary>
	protected void FailedThenRestart(float seconds = 0)
	{
		if (seconds > 0) Wait(seconds);
		NoExceptions();
		Assert.True(Shows("Window_BackUI/FailedPanel"));
		Assert.False(Shows("Window_BackUI/SuccessPanel"));
		Tap("Window_BackUI/BtnRestart");
		Wait(4);
		Assert.False(Shows("Window_BackUI/FailedPanel"));
	}

	/// <summary>Succeeds the level before, taps Next on the result screen, and checks the next level stands in its place.</summary>
	protected void NextOpens(MissionName from, params string[] shown)
	{
		StartGame();
		OpenLevel<MissionBase>(from).OpenSucceed();
		Wait(1);
		Tap("Window_BackUI/SuccessPanel/BtnNext");
		Wait(4);
		Assert.Equal(from + 1, MissionManager.Instance.m_MissionNow.m_MissionName);
		foreach (var path in shown) Assert.True(Shows(path), path);
		Assert.False(Shows(from.ToString()));
		Assert.False(Shows("Window_BackUI/SuccessPanel"));
		NoExceptions();
	}
}
