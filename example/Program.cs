/*
 * The start: builds scene 0 (or the scene named or numbered in the first argument), then reads one
 * command a line from standard input and runs at least one frame after each. The log goes to
 * standard error, the screen as text (show, prefs) to standard output.
 */
using System;

public static class Program
{
	public static int Main (string[] args)
	{
		Host host = new Host("example.prefs", Console.Error);
		host.Start(args.Length > 0 ? args[0] : "0");
		string line;
		while (!host.quit && (line = Console.ReadLine()) != null)
		{
			Console.Write(host.Run(line));
			Console.Out.Flush();
		}
		return 0;
	}
}
