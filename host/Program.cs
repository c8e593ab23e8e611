// Console start: `dotnet run --project host [-- --width W --height H --seed N --data DIR]`, then one
// input command a line on standard input (see README.md). Logs go to standard error.
using System;
using System.IO;

public static class Program
{
	public static int Main(string[] args)
	{
		int width = 640, height = 960, seed = 0;
		string data = Path.Combine(Environment.CurrentDirectory, "save");
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			switch (args[i])
			{
				case "--width": width = int.Parse(args[i + 1]); break;
				case "--height": height = int.Parse(args[i + 1]); break;
				case "--seed": seed = int.Parse(args[i + 1]); break;
				case "--data": data = args[i + 1]; break;
			}
		}
		GameHost host = new GameHost(data, Console.Out, width, height, seed);
		host.Boot();
		string line;
		while ((line = Console.ReadLine()) != null)
			if (!host.Do(line)) break;
		return 0;
	}
}
