// The example host, the engine's part: starts the game and feeds it the commands typed on standard
// input, one a line, echoing each and printing what it shows.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Host.Start();
		string line;
		while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
				continue;
			Console.WriteLine("> " + line);
			string output = Host.Run(line);
			if (output.Length > 0)
				Console.WriteLine(output);
		}
		// The end of input closes the game as a player leaving it would.
		if (!Engine.quitRequested)
			Application.Quit();
	}
}
