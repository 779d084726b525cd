using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds the host's scene on its own prefs file and drives it with the host's commands,
// as a player at the start program would. Any error the engine caught fails the test.
public abstract class GameTest : IDisposable
{
	protected readonly string prefs = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".prefs");

	protected GameTest()
	{
		Start();
	}

	protected void Start()
	{
		UnityEngine.Random.InitState(1);
		SceneBuilder.Build(prefs);
	}

	// Saves and quits as the host does, then starts again on the same prefs file, as if that many hours later.
	protected void Restart(double hoursAway = 0)
	{
		Run("quit");
		Assert.Empty(EngineLoop.Errors);
		if (hoursAway > 0) {
			God.gameStates.SaveState("lasttime_online", DateTime.Now.AddHours(-hoursAway));
			PlayerPrefs.Save();
		}
		Start();
	}

	protected static void Run(params string[] lines)
	{
		foreach (string line in lines) {
			Commands.Execute(line);
		}
	}

	protected static GameController Game {
		get { return GameController.instance; }
	}

	public virtual void Dispose()
	{
		File.Delete(prefs);
		Assert.Empty(EngineLoop.Errors);
	}
}
