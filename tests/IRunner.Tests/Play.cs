using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IRunner.Tests
{
	/// <summary>
	/// Runs the built game with a touch script, or sets it up in this process as AppMain does.
	/// </summary>
	static class Play
	{
		/// <summary>
		/// From the title's start button to the difficulty screen's button at screen y 174, 294 or 414.
		/// </summary>
		public static string Level(int level)
		{
			return "wait 2\ntap 220 60\nwait 2\ntap 480 " + (174 + level * 120) + "\n";
		}

		public static string Run(string script)
		{
			ProcessStartInfo start = new ProcessStartInfo("dotnet", "IRunner.dll")
			{
				WorkingDirectory = AppContext.BaseDirectory,
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
				RedirectStandardError = true
			};
			using (Process game = Process.Start(start))
			{
				game.StandardInput.Write(script);
				game.StandardInput.Close();
				string output = game.StandardOutput.ReadToEnd();
				string errors = game.StandardError.ReadToEnd();
				game.WaitForExit();
				Assert.True(game.ExitCode == 0, errors);
				return output;
			}
		}

		/// <summary>
		/// Each dump's lines, its first line the frame's.
		/// </summary>
		public static List<List<string>> Dumps(string output)
		{
			List<List<string>> dumps = new List<List<string>>();
			foreach (string line in output.Split('\n'))
			{
				if (line.StartsWith("frame "))
					dumps.Add(new List<string>());
				if (dumps.Count > 0 && (line.StartsWith("frame ") || line.StartsWith("sprite ") || line.StartsWith("label ") || line.StartsWith("widget ")))
					dumps[dumps.Count - 1].Add(line);
			}
			return dumps;
		}

		/// <summary>
		/// The x of each drawn sprite whose path ends with the name, in draw order.
		/// </summary>
		public static float[] X(List<string> dump, string name)
		{
			return dump.Where(line => line.StartsWith("sprite ") && line.Split(' ')[1].EndsWith(name))
				.Select(line => float.Parse(line.Split(' ')[2].Split(',')[0], System.Globalization.CultureInfo.InvariantCulture)).ToArray();
		}

		public static StringWriter Output;

		public static Game Start()
		{
			Console.SetOut(Output = new StringWriter());
			AppMain.context = new GraphicsContext();
			Director.Initialize(1024, 400, AppMain.context);
			UISystem.Initialize(AppMain.context);
			Game.Instance = new Game();
			Power.InitializeCache();
			Game.Instance.jumpTitleScene();
			return Game.Instance;
		}

		public static Game StartRun(int level)
		{
			Start().startGame(level);
			Game.Instance.Random = new Random(1);
			return Game.Instance;
		}

		/// <summary>
		/// Passes frames as AppMain's loop does; the script, waiting by default, takes each of them.
		/// </summary>
		public static void Frames(int count, string script = null)
		{
			Console.SetIn(new StringReader(script ?? "wait " + count));
			for (int i = 0; i < count; i++)
			{
				SystemEvents.CheckEvents();
				Director.Instance.Update();
				Director.Instance.Render();
				UISystem.Update(Touch.GetData(0));
				Game.Instance.FrameUpdate();
				UISystem.Render();
			}
		}

		/// <summary>
		/// What the last frame drew; one more frame passes.
		/// </summary>
		public static List<string> Dump()
		{
			int start = Output.GetStringBuilder().Length;
			Frames(1, "dump\nwait 1");
			return Dumps(Output.ToString().Substring(start))[0];
		}
	}
}
