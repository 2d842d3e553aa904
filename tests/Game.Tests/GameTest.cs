using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: each starts the engine afresh on a new temporary data folder.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Directory.CreateDirectory(data);
		Application.streamingAssetsPath = data;
		Application.persistentDataPath = data;
		Sqo.Siaqodb.ResetCache();
		Engine.Reset();
		Delayed.RemoveAll();
	}

	public void Dispose()
	{
		Engine.Reset();
		Directory.Delete(data, true);
	}
}
