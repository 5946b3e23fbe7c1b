/*
 * Reads the online, scene, prefs and player flags, starts the game, and then loops until
 * Engine.QuitRequested. Each pass hands one queued input line to Game.Command and stops when that
 * returns false, or runs one Engine.Frame when no line is waiting. A background thread copies
 * standard input into the queue, so the loop never blocks on the console.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

/// <summary>
/// Starts the game as Unity would and runs its frame loop until Application.Quit, taking the
/// player's input from standard input (see README.md).
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		bool online = false;
		string scene = "Intro";
		string prefs = "game.prefs";
		string player = "player1";
		for (int i = 0; i < args.Length; i++)
		{
			switch (args[i])
			{
				case "--online": online = true; break;
				case "--scene": scene = args[++i]; break;
				case "--prefs": prefs = args[++i]; break;
				case "--player": player = args[++i]; break;
				default:
					Console.WriteLine("usage: [--online] [--scene NAME] [--prefs FILE] [--player ID]");
					return 2;
			}
		}

		BlockingCollection<string> lines = new BlockingCollection<string>();
		Thread reader = new Thread(() =>
		{
			string line;
			while ((line = Console.ReadLine()) != null)
				lines.Add(line);
			// Marks the queue finished at end of input, so the loop exits once every line already
			// queued has been handled rather than framing forever.
			lines.CompleteAdding();
		});
		reader.IsBackground = true;

		Game.Start(prefs, online, scene, player);
		reader.Start();
		while (!Engine.QuitRequested)
		{
			string line;
			if (lines.TryTake(out line))
			{
				if (!Game.Command(line))
					break;
			}
			else if (lines.IsCompleted)
				break;
			else
				Engine.Frame();
		}
		if (online)
			Game.Server.Stop();
		return 0;
	}
}
