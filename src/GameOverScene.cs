/*
 * Game-over screen that shows the count it is given as a text label. It offers two buttons:
 * continue, which resumes play through startGame(-1), and restart, which returns to difficulty
 * selection.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace IRunner
{
	public class GameOverScene : Scene
	{
		private static Action continueGame;
		private static Action restart;
		
		/// <summary>
		/// Shows the run's pickup count over a continue and a restart button.
		/// </summary>
		public GameOverScene(int count)
		{
			// The static fields are reassigned on every construction, and each instance points
			// them at the same static methods.
			continueGame = showContinue;
			restart = showRestart;
			
			Label countLabel = new Label();
			countLabel.FontMap = Game.Instance.FontMap;
			countLabel.Text = count.ToString();
			countLabel.Position = new Vector2(440, 380);
			AddChild(countLabel);
			
			TextureButton continueButton = new TextureButton("/Application/assets/UI/continue.png", "/Application/assets/UI/continue_press.png", continueGame, null, null);
			continueButton.setPosition(new Vector2(250, 150));
			AddChild(continueButton);
			
			TextureButton restartButton = new TextureButton("/Application/assets/UI/restart.png", "/Application/assets/UI/restart_press.png", restart, null, null);
			restartButton.setPosition(new Vector2(530, 150));
			AddChild(restartButton);
		}
		
		private static void showContinue()
		{
			// Passes -1 rather than one of the level indexes 0 to 2 that DifficultyScene uses.
			Game.Instance.startGame(-1);
		}
		
		private static void showRestart()
		{
			Game.Instance.selectDifficulty();
		}
	}

}
