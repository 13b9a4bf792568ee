// Each test gets a fresh scene and its own data folder; the game keeps static singletons, so tests run one at a time.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest : IDisposable
{
	protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

	protected SceneTest()
	{
		EngineHost.Reset(DataPath);
	}

	public void Dispose()
	{
		EngineHost.Reset(DataPath);
		try { Directory.Delete(DataPath, true); } catch (IOException) { }
	}
}
