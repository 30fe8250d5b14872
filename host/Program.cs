using System;
using System.IO;

namespace Host
{
	/// <summary>
	/// dotnet run --project host [--data DIR] [--scene NAME] [--development]: packs the resources,
	/// boots the game (as a development build with --development) and runs the commands read from standard input (see README).
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			string dataDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".priverel");
			string scene = null;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--development")
				{
					UnityEngine.EngineRuntime.DevelopmentBuild = true;
				}
				else if (i + 1 < args.Length && args[i] == "--data")
				{
					dataDir = args[++i];
				}
				else if (i + 1 < args.Length && args[i] == "--scene")
				{
					scene = args[++i];
				}
			}

			GameHost host = new GameHost();
			// Unity seeds its random generator differently on each start.
			host.Boot(dataDir, scene, Environment.TickCount);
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
