using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part of Unity for this game: starts it on the stand-ins and plays the player's
/// input (gaze, touch, keys) as the example program and the tests give it.
/// </summary>
public static class Game
{
	static GameServer server;

	/// <summary>The game server stand-in on 127.0.0.1, started once and kept across restarts of the game.</summary>
	public static GameServer Server
	{
		get
		{
			if (server == null)
				server = GameServer.Start(0);
			return server;
		}
	}

	/// <summary>
	/// A fresh start of the program: settings from prefsFile, the scenes and prefabs registered,
	/// online mode against the server stand-in when asked, then the first scene.
	/// </summary>
	public static void Start(string prefsFile, bool online, string firstScene = "Intro", string playerId = "player1")
	{
		Engine.Reset();
		UnityEngine.Purchasing.UnityPurchasing.TestStorePaid = false;
		UnityEngine.Purchasing.UnityPurchasing.TestFailureReason = UnityEngine.Purchasing.PurchaseFailureReason.PaymentDeclined;
		UnityEngine.Advertisements.Advertisement.TestResult = UnityEngine.Advertisements.ShowResult.Finished;
		GooglePlayGames.PlayGamesPlatform.TestSignInFails = false;
		PlayerPrefs.File = prefsFile;
		Environment.SetEnvironmentVariable("PLAYER_ID", playerId);
		if (online)
			PlayerPrefs.SetString("ServerURL", Server.Url);
		Scenes.Register();
		Engine.LoadScene(firstScene);
		// What the scene's inspector would set on GameFlow.
		if (online)
			GameFlow.Flow.bLocalData = false;
	}

	/// <summary>What the reticle selected in the last look (empty when it selected nothing).</summary>
	public static string Selected = string.Empty;

	/// <summary>
	/// Turns the head to the named object and holds the gaze until the reticle selects it, then
	/// looks away and waits out the input lock, as a player does. Answers whether it was selected.
	/// </summary>
	public static bool Look(string name, int index = 0)
	{
		GameFlow flow = GameFlow.Flow;
		Selected = string.Empty;
		Engine.RunUntil(() => !flow.AimCheck, 4f);
		if (!Engine.LookAt(name, index))
		{
			Debug.Log("look: no active " + name + " in view");
			return false;
		}
		// The object pressed up to the frame of the selection is the one selected.
		string pressed = string.Empty;
		bool selected = Engine.RunUntil(() =>
		{
			if (flow.AimCheck)
				return true;
			pressed = flow.stPressName;
			return false;
		}, 5f);
		Engine.LookAway();
		Engine.RunUntil(() => !flow.AimCheck, 4f);
		Engine.Run(0.2f);
		if (selected)
			Selected = pressed;
		return selected && pressed == name;
	}

	/// <summary>
	/// What a button wired in the scene does, once it shows (a popup's buttons come a second after
	/// it): calls the method on the named object's components (the index-th of that name), or
	/// presses its Button.
	/// </summary>
	public static bool Click(string name, string method = null, int index = 0)
	{
		Engine.RunUntil(() => Engine.Named(name).Count > index, 2f);
		List<GameObject> named = Engine.Named(name);
		GameObject go = index < named.Count ? named[index] : null;
		if (go == null)
		{
			Debug.Log("click: no active " + name);
			return false;
		}
		bool done = false;
		if (method == null)
		{
			Button button = go.GetComponent<Button>();
			if (button != null)
			{
				button.onClick.Invoke();
				done = true;
			}
		}
		else
		{
			foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>())
			{
				if (mb.gameObject != go)
					continue;
				MethodInfo m = mb.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				if (m != null)
				{
					m.Invoke(mb, null);
					done = true;
					break;
				}
			}
		}
		if (!done)
			Debug.Log("click: " + name + " has no " + (method ?? "button"));
		Engine.Run(0.2f);
		return done;
	}

	public static void Key(KeyCode key)
	{
		Engine.PressKey(key);
		Engine.Frame();
		Engine.Frame();
	}

	public static void Wait(float seconds)
	{
		Engine.Run(seconds);
	}

	/// <summary>The player's view: the active panels and the texts that are shown on them.</summary>
	public static string Screen()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendLine("[scene " + Engine.ActiveScene + "]");
		foreach (GameObject go in Engine.Objects)
		{
			if (!go.activeInHierarchy || !(go.name.StartsWith("canvas_") || go.name == "epilogue" || go.name == "Navigation"))
				continue;
			if (go.transform.parent != null && go.transform.parent.gameObject.name.StartsWith("canvas_"))
				continue;
			sb.AppendLine(go.name);
			foreach (Text t in go.GetComponentsInChildren<Text>())
			{
				if (t.gameObject.activeInHierarchy && !string.IsNullOrEmpty(t.text))
					sb.AppendLine("  " + t.text.Replace("\n", " / "));
			}
		}
		return sb.ToString();
	}

	/// <summary>Every text shown on the active object of that name (empty when it is not shown).</summary>
	public static string Texts(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null)
			return string.Empty;
		StringBuilder sb = new StringBuilder();
		foreach (Text t in go.GetComponentsInChildren<Text>())
		{
			if (t.gameObject.activeInHierarchy)
				sb.AppendLine(t.text);
		}
		return sb.ToString();
	}

	/// <summary>Runs one line of the player's input; false on "quit".</summary>
	public static bool Command(string line)
	{
		string[] words = line.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return true;
		switch (words[0])
		{
			case "look":
				Look(words[1], words.Length > 2 ? int.Parse(words[2]) : 0);
				Console.WriteLine(Selected != string.Empty ? "selected " + Selected : "not selected " + words[1]);
				break;
			case "click":
				Click(words[1], words.Length > 2 ? words[2] : null, words.Length > 3 ? int.Parse(words[3]) : 0);
				break;
			case "key":
				Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
				break;
			case "wait":
				Wait(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
				break;
			case "screen":
				Console.Write(Screen());
				break;
			case "quit":
				return false;
			default:
				Console.WriteLine("look NAME [N] | click NAME [METHOD [N]] | key K | wait SECONDS | screen | quit");
				break;
		}
		return !Engine.QuitRequested;
	}
}
