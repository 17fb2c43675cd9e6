// Stand-in for the device under the SDK: the touch screen is a script read from standard input,
// and the screen and speakers are lines printed to standard output.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.GameEngine2D;

namespace Sce.PlayStation.Core.Environment
{
	public static class SystemEvents
	{
		/// <summary>
		/// Starts a frame: reads script commands until one of them lets a frame pass.
		/// </summary>
		public static void CheckEvents()
		{
			Device.NextFrame();
		}
	}

	internal static class Device
	{
		public const float ScreenWidth = 960;
		public const float ScreenHeight = 544;

		public static int Frame;
		public static List<string> Drawn = new List<string>();
		public static List<TouchData> Touches = new List<TouchData>();

		static bool down;
		static bool wasDown;
		static bool liftPending;
		static int waitFrames;
		static float x;
		static float y;

		public static void NextFrame()
		{
			wasDown = down;
			if (liftPending)
			{
				liftPending = false;
				down = false;
			}
			else if (waitFrames > 0)
			{
				waitFrames--;
			}
			else
			{
				ReadCommands();
			}
			Frame++;
			Touches = new List<TouchData>();
			if (down || wasDown)
			{
				TouchStatus status = !down ? TouchStatus.Up : wasDown ? TouchStatus.Move : TouchStatus.Down;
				Touches.Add(new TouchData { X = x / ScreenWidth - 0.5f, Y = y / ScreenHeight - 0.5f, Status = status });
			}
		}

		static void ReadCommands()
		{
			while (true)
			{
				string line = Console.In.ReadLine();
				if (line == null)
				{
					System.Environment.Exit(0);
				}
				string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				if (words.Length == 0)
				{
					continue;
				}
				switch (words[0])
				{
				case "tap":
				case "down":
					x = float.Parse(words[1], CultureInfo.InvariantCulture);
					y = float.Parse(words[2], CultureInfo.InvariantCulture);
					down = true;
					liftPending = words[0] == "tap";
					return;
				case "up":
					down = false;
					return;
				case "wait":
					waitFrames = int.Parse(words[1]) - 1;
					if (waitFrames >= 0)
					{
						return;
					}
					waitFrames = 0;
					break;
				case "dump":
					Dump();
					break;
				case "quit":
					System.Environment.Exit(0);
					break;
				default:
					throw new InvalidDataException("unknown command: " + line);
				}
			}
		}

		static void Dump()
		{
			Director director = Director.Instance;
			string scene = director.CurrentScene == null ? "none" : director.CurrentScene.GetType().Name;
			Console.WriteLine("frame " + Frame + " " + scene + (director.IsPaused ? " paused" : ""));
			foreach (string line in Drawn)
			{
				Console.WriteLine(line);
			}
		}

		public static string Number(float value)
		{
			return value.ToString("0.##", CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The file on this machine for an SDK path; /Application/ is the folder the game runs from.
		/// </summary>
		public static string FilePath(string path)
		{
			string file = path.StartsWith("/Application/") ? Path.Combine(AppContext.BaseDirectory, path.Substring(13)) : path;
			if (!File.Exists(file))
			{
				throw new FileNotFoundException("no such file: " + path, path);
			}
			return file;
		}
	}
}

namespace Sce.PlayStation.Core.Input
{
	public enum TouchStatus
	{
		None,
		Down,
		Up,
		Move
	}

	/// <summary>
	/// X and Y run from -0.5 to 0.5 across the screen, from its top-left corner.
	/// </summary>
	public struct TouchData
	{
		public float X;
		public float Y;
		public TouchStatus Status;
	}

	public static class Touch
	{
		public static List<TouchData> GetData(int deviceIndex)
		{
			return Sce.PlayStation.Core.Environment.Device.Touches;
		}
	}
}
