using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one program-wide world, as Unity is: the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh start of the game for each test, with its own settings file.</summary>
public abstract class GameTest : IDisposable
{
	protected readonly string Prefs = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N") + ".prefs");

	protected void Start(bool online = false, string scene = "Intro", string player = null)
	{
		Game.Start(Prefs, online, scene, player ?? "player-" + Guid.NewGuid().ToString("N"));
	}

	/// <summary>From the start to the login screen: the loading page and the fiction notice pass by.</summary>
	protected void StartToLogin(bool online = false, string player = null)
	{
		Start(online, "Intro", player);
		Assert.True(Engine.RunUntil(() => GameObject.Find("canvas_Login") != null, 10f), Game.Screen());
		Engine.Frame();
	}

	protected static void Until(Func<bool> condition, float seconds = 10f)
	{
		Assert.True(Engine.RunUntil(condition, seconds), Game.Screen());
	}

	public void Dispose()
	{
		File.Delete(Prefs);
	}
}
