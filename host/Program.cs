using System;
using System.IO;

namespace Host
{
	/// <summary>
	/// dotnet run --project host [--data DIR] [--scene NAME]: packs the resources, boots the game
	/// and runs the commands read from standard input (see README).
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			string dataDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".priverel");
			string scene = null;
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				if (args[i] == "--data")
				{
					dataDir = args[i + 1];
				}
				else if (args[i] == "--scene")
				{
					scene = args[i + 1];
				}
			}

			GameHost host = new GameHost();
			host.Boot(dataDir, scene);
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#"))
				{
					continue;
				}
				Console.WriteLine("> " + line);
				if (line == "quit")
				{
					break;
				}
				int urls = UnityEngine.EngineRuntime.OpenedUrls.Count;
				try
				{
					host.Execute(line);
				}
				catch (Exception e)
				{
					Console.WriteLine("! " + (e.InnerException ?? e).Message);
				}
				foreach (string url in UnityEngine.EngineRuntime.OpenedUrls.GetRange(urls, UnityEngine.EngineRuntime.OpenedUrls.Count - urls))
				{
					Console.WriteLine("Application.OpenURL: " + url);
				}
			}
			return 0;
		}
	}
}
