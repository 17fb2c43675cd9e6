/*
 * Loses every life by waiting out long stretches, then checks the game-over screen and its
 * continue and restart taps. It also checks the count shown on game over and that pickups still in
 * the world return to Power's pool. Script tests read dumps; the in-process tests call the UI and
 * game methods directly.
 */
using System.Linq;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Xunit;

namespace IRunner.Tests
{
	public class GameOverTests
	{
		/// <summary>
		/// 2400 frames with no input is long enough for hazards to take every life.
		/// </summary>
		const string LoseAll = "wait 2400\ndump\n";
		/// <summary>
		/// Taps continue at 350 354, then dumps two consecutive frames so the road's per-frame step
		/// can be measured.
		/// </summary>
		const string Continue = "tap 350 354\nwait 2\ndump\nwait 1\ndump\n";

		[Fact]
		public void ContinueAfterGameOverKeepsTheLevelThreeTimesInARow()
		{
			string output = Play.Run(Play.Level(1) + LoseAll + Continue + LoseAll + Continue + LoseAll + Continue
				+ string.Concat(Enumerable.Repeat("wait 50\ndump\n", 12)));
			Assert.Contains("music stop\nsound /Application/assets/sound/game_over.wav", output);
			var dumps = Play.Dumps(output);
			// Each of the three cycles yields three dumps: game over, the first run frame, and the
			// frame after it.
			for (int i = 0; i < 9; i += 3)
			{
				Assert.EndsWith(" GameOverScene", dumps[i][0]);
				Assert.Contains(dumps[i], line => System.Text.RegularExpressions.Regex.IsMatch(line, "^label \"[0-9]+\" 440,164$"));
				Assert.EndsWith(" Scene", dumps[i + 1][0]);
				// Two life sprites, a count of 0 and an 8.8 step show that continue restores the
				// lives, clears the count and keeps level 1.
				Assert.Equal(2, dumps[i + 1].Count(line => line.StartsWith("sprite /Application/assets/UI/life.png")));
				Assert.Contains("label \"0\" 80,84", dumps[i + 1]);
				Assert.Equal(Play.X(dumps[i + 1], "road.png").Select(x => x - 8.8f), Play.X(dumps[i + 2], "road.png"), (a, b) => System.Math.Abs(a - b) < 0.01f);
			}
			// The twelve dumps, 50 frames apart, after the last continue must still show level 1
			// pickups and lv2 walls.
			var last = dumps.Skip(9).SelectMany(dump => dump).ToList();
			Assert.Contains(last, line => line.StartsWith("sprite /Application/assets/enemy/s_power.png"));
			Assert.Contains(last, line => line.StartsWith("sprite /Application/assets/enemy/lv2_wall.png"));
		}

		[Fact]
		public void RestartOpensTheDifficultyScreenAndANewRunMoves()
		{
			// The tap at 630 354 is restart, which opens the difficulty screen. The first
			// difficulty button then starts a run that steps 8 per frame.
			var dumps = Play.Dumps(Play.Run(Play.Level(1) + LoseAll + "tap 630 354\nwait 2\ndump\ntap 480 174\nwait 2\ndump\nwait 1\ndump\n"));
			Assert.EndsWith(" GameOverScene", dumps[0][0]);
			Assert.EndsWith(" DifficultyScene", dumps[1][0]);
			Assert.Equal(Play.X(dumps[2], "road.png").Select(x => x - 8), Play.X(dumps[3], "road.png"));
		}

		[Fact]
		public void ThirdLossEndsTheRunShowingItsCount()
		{
			// Seven pickups are counted, then lives go 2 to 1 to 0. The third loss switches to
			// GameOverScene at once, with no frame passing, and the label "7" appears on the next
			// frame.
			Game game = Play.StartRun(1);
			for (int i = 0; i < 7; i++)
				game.ui.addPowerCount();
			game.ui.minusLife();
			game.ui.minusLife();
			Assert.Equal(Game.GameState.Gaming, game.gameState);
			game.ui.minusLife();
			Assert.IsType<GameOverScene>(Director.Instance.CurrentScene);
			Play.Frames(1);
			Assert.Contains("label \"7\" 440,164", Play.Dump());
		}

		[Fact]
		public void PickupsStillOutGoBackToThePoolForTheNextRun()
		{
			// enemy1 takes 40 pickups from the pool of 64, leaving 24. Ending the run and starting
			// another returns those 40, restoring 64.
			Game game = Play.StartRun(1);
			game.enemyController.setRoadStartX(1000);
			game.enemyController.enemy1();
			Assert.Equal(24, Power.Cache.Count);
			game.gameOver(0);
			game.startGame(-1);
			Assert.Equal(64, Power.Cache.Count);
		}
	}
}
