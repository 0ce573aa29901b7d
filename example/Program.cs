// The console program: does Unity's part for the game in src/. Reads commands, one a line, from
// standard input (see Host.Run); saves go to the file named by GAME_SAVE (default game.prefs).
using System;

public static class Program
{
	public static void Main()
	{
		string save = Environment.GetEnvironmentVariable("GAME_SAVE");
		Host.Start(string.IsNullOrEmpty(save) ? "game.prefs" : save);
		string line;
		while (!Host.Done && (line = Console.ReadLine()) != null)
		{
			string output = Host.Run(line);
			if (output != null)
				Console.WriteLine(output);
		}
	}
}
