using System;
using System.IO;
using UnityEngine;

// The start: builds the scene, then runs the commands read from standard input, one a line.
// dotnet run --project host [-- --prefs FILE] [--seed N]
public static class Program
{
	public static int Main(string[] args) {
		string prefs = "game.prefs";
		for (int i = 0; i < args.Length; i++) {
			int seed;
			if (args[i] == "--prefs" && i + 1 < args.Length) {
				prefs = args[++i];
			} else if (args[i] == "--seed" && i + 1 < args.Length && int.TryParse(args[i + 1], out seed)) {
				UnityEngine.Random.InitState(seed);
				i++;
			} else {
				Console.Error.WriteLine("usage: dotnet run --project host [-- --prefs FILE] [--seed N]");
				return 2;
			}
		}

		SceneBuilder.Build(Path.GetFullPath(prefs));
		Console.WriteLine(Commands.Header());

		string line;
		while ((line = Console.ReadLine()) != null) {
			line = line.Trim();
			if (line.Length == 0) continue;
			Console.WriteLine("> " + line);
			Commands.Execute(line);
			Console.WriteLine(Commands.Header());
			if (line == "quit") return 0;
		}
		Commands.Execute("quit");
		return 0;
	}
}
