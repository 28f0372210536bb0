// Runs the game from the start in the example host, as a player would, for the tests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	public class Play : IDisposable
	{
		public readonly List<string> Printed = new List<string>();
		public readonly string PrefsPath = Path.Combine(Path.GetTempPath(), "bob-prefs-" + Guid.NewGuid() + ".json");
		Stubs.TimeServer server;

		/// <summary>Starts the game at MainMenu with no saved progress and no time server.</summary>
		public Play() : this(false) { }

		public Play(bool withTimeServer, bool mobile = false)
		{
			if (withTimeServer) server = Stubs.TimeServer.Start();
			Start(mobile);
		}

		/// <summary>A new game: the menu's play and skip buttons load the training level.</summary>
		public static Play Training()
		{
			Play p = new Play();
			p.Do("click menuPlayButton", "click skipButton");
			return p;
		}

		/// <summary>Starts (again) as a new run of the program would: the settings are read anew from the saved file.</summary>
		public void Start(bool mobile = false)
		{
			Engine.Output = line => { lock (Printed) Printed.Add(line); };
			GlobalGameSettings.SharedInstance = new GlobalGameSettings();
			Example.Host.Start(PrefsPath, server != null ? server.Url : "http://127.0.0.1:9/utility/timestamp.php", mobile, 1);
		}

		public static GlobalGameSettings Settings { get { return GlobalGameSettings.SharedInstance; } }
		public static GlobalGameSettings S { get { return Settings; } }

		public Play Do(params string[] commands)
		{
			foreach (string c in commands) Example.Host.Execute(c);
			return this;
		}

		/// <summary>Up pressed for a moment (a single frame can fall between two physics steps).</summary>
		public Play Up() { return Do("press UpArrow", "wait 0.05", "release UpArrow"); }

		/// <summary>Holds the arrow towards x until Bob gets there.</summary>
		public void WalkTo(float x)
		{
			bool left = x < Bob.position.x;
			Do(left ? "press LeftArrow" : "press RightArrow");
			for (int i = 0; i < 1000 && (left ? Bob.position.x > x : Bob.position.x < x); i++) Do("wait 0.02");
			Do(left ? "release LeftArrow" : "release RightArrow");
		}

		public string Scene { get { return Application.loadedLevelName; } }
		public static GameObject Find(string name) { return GameObject.Find(name); }
		public static Transform Bob { get { return Find("BobHero").transform; } }
		public static BobScript BobScript { get { return Find("BobHero").GetComponent<BobScript>(); } }
		public static string Sprite(string name) { return Find(name).GetComponent<SpriteRenderer>().sprite.name; }
		public static string Text(string name) { return Find(name).GetComponent<UnityEngine.UI.Text>().text; }
		public bool Saw(string text) { lock (Printed) return Printed.Any(l => l.Contains(text)); }
		public List<string> Screen() { return Example.Host.Screen(); }

		public void Dispose()
		{
			if (server != null) server.Stop();
			File.Delete(PrefsPath);
		}
	}
}
