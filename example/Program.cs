// Starts the game in the example host: settings from the environment, commands from standard input.
using System;
using System.IO;
using Example;

class Program
{
	static void Main()
	{
		string prefs = Environment.GetEnvironmentVariable("BOB_PREFS") ?? "playerprefs.json";
		string url = Environment.GetEnvironmentVariable("BOB_TIME_URL");
		// The stub time server is started only when BOB_TIME_URL is unset or empty, and only then
		// is it stopped after the command loop.
		Stubs.TimeServer server = null;
		if (string.IsNullOrEmpty(url))
		{
			server = Stubs.TimeServer.Start();
			url = server.Url;
		}
		string seed = Environment.GetEnvironmentVariable("BOB_SEED");
		UnityEngine.Debug.isDebugBuild = Environment.GetEnvironmentVariable("BOB_DEBUG_BUILD") == "1";
		// BOB_SEED defaults to 1, and a non-numeric value makes int.Parse throw. Mobile mode and
		// the debug build are on only when their variable is exactly "1".
		Host.Start(prefs, url, Environment.GetEnvironmentVariable("BOB_MOBILE") == "1", seed == null ? 1 : int.Parse(seed));
		string line;
		// Reading stops at the end of input or when Execute returns false for "quit".
		while ((line = Console.ReadLine()) != null && Host.Execute(line)) { }
		if (server != null) server.Stop();
	}
}
