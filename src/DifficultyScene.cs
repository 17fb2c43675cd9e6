using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace IRunner
{
	/// <summary>
	/// Difficulty picker; startGame receives 0, 1 or 2 for the three choices.
	/// </summary>
	public class DifficultyScene : Scene
	{
		private static Action easy;
		private static Action hard;
		private static Action crazy;
		
		private static void showEasy()
		{
			Game.Instance.startGame(0);
		}
		
		private static void showNormal()
		{
			Game.Instance.startGame(1);
		}
		
		private static void showHard()
		{
			Game.Instance.startGame(2);
		}
	}
}
