/*
 * Checks a run's motion and its hazards. This covers the road's scroll and wrap, patterns that
 * reach the runner, and pickups counting. It also covers knockbacks from blocks and gaps, each
 * ending with the runner back at 200,132, plus the speed-up at 50 pickups and the extra life at
 * 120.
 */
using System.Linq;
using Sce.PlayStation.Core;
using Xunit;

namespace IRunner.Tests
{
	public class RunTests
	{
		[Fact]
		public void RoadScrollsEightPixelsAFrameAndWrapsToTheRight()
		{
			// Dumps 4 frames apart show 10 tiles each 4×8=32 further left. After 40 more frames
			// some tile has wrapped past 960.
			var dumps = Play.Dumps(Play.Run(Play.Level(0) + "wait 3\ndump\nwait 4\ndump\nwait 40\ndump\n"));
			float[] before = Play.X(dumps[0], "road.png");
			Assert.Equal(10, before.Length);
			Assert.Equal(before.Select(x => x - 32), Play.X(dumps[1], "road.png"));
			Assert.Contains(Play.X(dumps[2], "road.png"), x => x > 960);
			// At 8.8 per frame, after 300 frames every tile stays a multiple of 120 from the
			// first, within 0.1.
			Play.StartRun(1);
			Play.Frames(300);
			float[] faster = Play.X(Play.Dump(), "road.png");
			Assert.All(faster, x => Assert.InRange(System.Math.IEEERemainder(x - faster[0], 120), -0.1, 0.1));
		}

		[Fact]
		public void PickupsBlocksAndWallsComeAndTheRunnerRunsIntoThem()
		{
			// Twenty dumps 60 frames apart with no input; die.wav shows the runner hit something.
			string output = Play.Run(Play.Level(0) + string.Concat(Enumerable.Repeat("wait 60\ndump\n", 20)));
			var lines = Play.Dumps(output).SelectMany(dump => dump).ToList();
			Assert.Contains(lines, line => line.StartsWith("sprite /Application/assets/enemy/s_power.png"));
			Assert.Contains(lines, line => line.StartsWith("sprite /Application/assets/enemy/block"));
			Assert.Contains(lines, line => line.StartsWith("sprite /Application/assets/enemy/lv1_wall.png"));
			Assert.Contains("sound /Application/assets/sound/die.wav", output);
		}

		[Fact]
		public void PickupsRaiseTheCountAndFillTheEnergyBar()
		{
			Game game = Play.StartRun(0);
			// With the road start at 300, three pickups are reached within 12 frames, and the
			// energy bar is then 7.5 wide.
			game.enemyController.setRoadStartX(300);
			game.enemyController.enemy1();
			Play.Frames(12);
			Assert.Equal(3, game.ui.powerCount);
			var dump = Play.Dump();
			Assert.Contains("label \"3\" 80,84", dump);
			Assert.Contains("sprite /Application/assets/UI/energy.png 300,34 7.5x20", dump);
		}

		[Fact]
		public void BlockKnocksTheRunnerOffAndItComesBack()
		{
			Game game = Play.StartRun(0);
			// Within 10 frames the block plays die.wav and shows life1. After 60 more, the runner
			// is pushed left of PLAYER_POSITION_X. After 100 more, it is Normal at 200,132,
			// invincible, with 1 life.
			game.World.AddChild(new Block { Position = new Vector2(300, Game.OriFloorHeight) });
			Play.Frames(10);
			Assert.Contains("sound /Application/assets/sound/die.wav", Play.Output.ToString());
			Assert.Contains(Play.Dump(), line => line.StartsWith("sprite /Application/assets/UI/life1.png"));
			Play.Frames(60);
			Assert.True(game.Player.Position.X < Game.PLAYER_POSITION_X);
			Play.Frames(100);
			Assert.Equal(Player.PLAYER_STATE.Normal, game.Player.state);
			Assert.Equal(new Vector2(200, 132), game.Player.Position);
			Assert.True(game.Player.InvincibleTime > 0);
			Assert.Equal(1, game.ui.life);
		}

		[Fact]
		public void GapDropsTheRunnerAndCostsALife()
		{
			Game game = Play.StartRun(0);
			// Within 20 frames the runner is in flee with 1 life. With the gap number changed to
			// 5, 180 frames later it is back at 200,132.
			game.map.setCliffNumber(2);
			Play.Frames(20);
			Assert.Equal(Player.PLAYER_STATE.flee, game.Player.state);
			Assert.Equal(1, game.ui.life);
			Assert.Contains("sound /Application/assets/sound/die.wav", Play.Output.ToString());
			game.map.setCliffNumber(5);
			Play.Frames(180);
			Assert.Equal(Player.PLAYER_STATE.Normal, game.Player.state);
			Assert.Equal(new Vector2(200, 132), game.Player.Position);
		}

		[Fact]
		public void FiftyPickupsSpeedTheRoadUp()
		{
			Game game = Play.StartRun(0);
			// The sound plays as the 50th count is added, before any frame; the step then rises
			// from 8 to 8.4.
			for (int i = 0; i < 50; i++)
				game.ui.addPowerCount();
			Assert.Contains("sound /Application/assets/sound/speed_up.wav", Play.Output.ToString());
			Play.Frames(1);
			var before = Play.Dump();
			Assert.Contains(before, line => line.StartsWith("sprite /Application/assets/UI/speed_up.png"));
			Assert.Equal(Play.X(before, "road.png").Select(x => x - 8.4f), Play.X(Play.Dump(), "road.png"), (a, b) => System.Math.Abs(a - b) < 0.01f);
		}

		[Fact]
		public void HundredTwentyPickupsGiveALifeBackAndEmptyTheBar()
		{
			Game game = Play.StartRun(0);
			// After one life is lost, 119 pickups keep 1 life. The 120th restores 2 and empties
			// the bar, and 120 more do not go past 2.
			game.ui.minusLife();
			for (int i = 0; i < 119; i++)
				game.ui.addPowerCount();
			Assert.Equal(1, game.ui.life);
			game.ui.addPowerCount();
			Assert.Contains("sound /Application/assets/sound/bonus_live.wav", Play.Output.ToString());
			Play.Frames(1);
			var dump = Play.Dump();
			Assert.Contains(dump, line => line.StartsWith("sprite /Application/assets/UI/life_add.png"));
			Assert.Equal(2, dump.Count(line => line.StartsWith("sprite /Application/assets/UI/life.png")));
			Assert.Contains("sprite /Application/assets/UI/energy.png 300,34 0x20", dump);
			for (int i = 0; i < 120; i++)
				game.ui.addPowerCount();
			Assert.Equal(2, game.ui.life);
		}
	}
}
