/*
 * Difficulty menu scene in which each of three texture buttons starts the game through
 * Game.Instance.startGame with a level index of 0, 1 or 2.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace IRunner
{
	public class DifficultyScene : Scene
	{
		private static Action easy;
		private static Action hard;
		private static Action crazy;
		
		/// <summary>
		/// One button for each level, stacked down the middle of the screen.
		/// </summary>
		public DifficultyScene()
		{
			easy = showEasy;
			hard = showNormal;
			crazy = showHard;
			
			string[] names = { "easy", "normal", "hard" };
			// The field hard holds showNormal and crazy holds showHard, so names[i] lines up with
			// actions[i]: "normal" starts level 1 and "hard" starts level 2.
			Action[] actions = { easy, hard, crazy };
			for (int i = 0; i < actions.Length; i++)
			{
				TextureButton button = new TextureButton("/Application/assets/UI/" + names[i] + ".png", "/Application/assets/UI/" + names[i] + "_press.png", actions[i], null, null);
				// Y steps down by 120 for each button, giving 330, 210 and 90 at a shared x of
				// 380.
				button.setPosition(new Vector2(380, 330 - i * 120));
				AddChild(button);
			}
		}
		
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
