using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace IRunner
{
	/// <summary>
	/// Continue passes -1 to startGame; restart returns to difficulty selection.
	/// </summary>
	public class GameOverScene : Scene
	{
		private static Action continueRising;
		private static Action restart;
		
		private static void showContinueRisingAndPlusBank()
		{
			Game.Instance.startGame(-1);
		}
		
		private static void showRestart()
		{
			Game.Instance.selectDifficulty();
		}
	}

}
