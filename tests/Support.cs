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

	protected static bool Shown(string name)
	{
		return GameObject.Find(name) != null;
	}

	protected static Navigation Guide
	{
		get { return GameFlow.Flow.gvrMain.Navigation.GetComponent<Navigation>(); }
	}

	/// <summary>A TutorialData row's dialogue as the guide shows it.</summary>
	protected static string Dialogue(int row)
	{
		return CsvLoading.Csv.TutorialData[row]["dialogue"].ToString().Replace("_", ",").Replace("\\n", "\n");
	}

	/// <summary>A returning player who has seen the lobby tutorials 0-2.</summary>
	protected void TutorialsSeen()
	{
		PlayerPrefs.File = Prefs;
		PlayerPrefs.SetString("LocalDataSet", "Setting");
		PlayerPrefs.SetInt("OpenEpisodeCount", 1);
		PlayerPrefs.SetInt("EpisodeResult", 2);
		PlayerPrefs.SetInt("Tutorial_0", 1);
		PlayerPrefs.SetInt("Tutorial_1", 1);
		PlayerPrefs.SetInt("Tutorial_2", 1);
	}

	/// <summary>A request to the game server stand-in for a player, as the game posts it.</summary>
	protected static string Post(string path, string uid)
	{
		using (var http = new System.Net.Http.HttpClient())
		{
			var form = new System.Net.Http.FormUrlEncodedContent(new[] { new System.Collections.Generic.KeyValuePair<string, string>("UID", uid) });
			return http.PostAsync(Game.Server.Url + path, form).Result.Content.ReadAsStringAsync().Result;
		}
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
