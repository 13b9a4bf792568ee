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
}
