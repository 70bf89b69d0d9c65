// The start's entry: `start [SAVE_FOLDER]` opens the menu scene, then reads commands from standard input,
// one a line, until it ends ("help" lists them).
using System;

public static class Program
{
	public static int Main(string[] args)
	{
		Host.Start(args.Length > 0 ? args[0] : "save");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			try { Host.Run(line); }
			catch (Exception e) { Console.WriteLine("error: " + e.Message); }
			if (line.Trim() == "quit") break;
		}
		return 0;
	}
}
