/*
 * Drives runs from touch scripts and from in-process frames to check jumping, sliding, the wall
 * hazard and the pause menu. Script tests start a run with Play.Level, then read frame dumps and
 * sound lines from the game's output. The wall test instead adds a wall to game.World, sets
 * PlayerInput directly and counts lives.
 */
using System.Linq;
using Sce.PlayStation.Core;
using Xunit;

namespace IRunner.Tests
{
	public class ControlTests
	{
		/// <summary>
		/// Picks the only sprite line whose path contains "/player/", takes its third
		/// space-separated field "x,y" and parses the part after the comma.
		/// </summary>
		static float PlayerY(System.Collections.Generic.List<string> dump)
		{
			return float.Parse(dump.Single(line => line.Contains("/player/")).Split(' ')[2].Split(',')[1]);
		}

		[Fact]
		public void JumpThenJumpAgainInTheAirButNotAThirdTime()
		{
			// The first tap leaves the runner above 312 after 3 frames. The next two taps come
			// while it is still airborne, and 60 frames later it has landed back at 312.
			string output = Play.Run(Play.Level(0) + "wait 20\ntap 880 480\nwait 3\ndump\ntap 880 480\ntap 880 480\nwait 60\ndump\n");
			var dumps = Play.Dumps(output);
			Assert.True(PlayerY(dumps[0]) < 312);
			Assert.Equal(312, PlayerY(dumps[1]));
			// Sound lines are kept in output order, so an exact two-element match means the third
			// tap played no jump sound.
			var sounds = output.Split('\n').Where(line => line.StartsWith("sound") && line.Contains("/jump")).ToArray();
			Assert.Equal(new[] { "sound /Application/assets/sound/jump1.wav", "sound /Application/assets/sound/jump2.wav" }, sounds);
		}

		[Fact]
		public void HoldingSlideShowsTheSlideUntilLifted()
		{
			// The press at 80 480 is held for 5 frames before the first dump, and the second dump
			// comes 2 frames after the lift.
			string output = Play.Run(Play.Level(0) + "wait 20\ndown 80 480\nwait 5\ndump\nup\nwait 2\ndump\n");
			var dumps = Play.Dumps(output);
			Assert.Contains("sound /Application/assets/sound/slide.wav", output);
			Assert.Contains(dumps[0], line => line.StartsWith("sprite /Application/assets/player/slide.png"));
			Assert.DoesNotContain(dumps[0], line => line.StartsWith("sprite /Application/assets/player/player.png"));
			Assert.Contains(dumps[1], line => line.StartsWith("sprite /Application/assets/player/player.png"));
		}

		[Fact]
		public void WallPassesOverASlidingRunnerButKnocksAStandingOne()
		{
			// The same wall at x 400 is run once while sliding and once while standing; lives
			// start at 2, so 2 means the wall passed over and 1 means it knocked the runner.
			foreach (bool sliding in new[] { true, false })
			{
				Game game = Play.StartRun(0);
				game.World.AddChild(new EnemyWall { Position = new Vector2(400, 195) });
				// Set directly rather than by touch, so the slide is held for all 60 frames.
				PlayerInput.DownSlideButton = sliding;
				Play.Frames(60);
				Assert.Equal(sliding ? 2 : 1, game.ui.life);
			}
		}

		[Fact]
		public void PauseStopsTheRunAndResumeGoesOn()
		{
			// The tap at 35 35 pauses. The tap at 430 360 falls inside the 返回游戏 button (230,320,
			// 400x80), which resumes the run.
			var dumps = Play.Dumps(Play.Run(Play.Level(0) + "wait 10\ntap 35 35\nwait 2\ndump\nwait 10\ndump\ntap 430 360\nwait 1\ndump\n"));
			Assert.EndsWith(" Scene paused", dumps[0][0]);
			Assert.Contains(dumps[0], line => line.StartsWith("widget ImageBox /Application/assets/UI/exit_table.png 205,135"));
			Assert.Contains("widget Button \"回主菜单\" 230,220 400x80", dumps[0]);
			Assert.Contains("widget Button \"返回游戏\" 230,320 400x80", dumps[0]);
			// Equal road x across 10 paused frames shows the scroll stopped.
			Assert.Equal(Play.X(dumps[0], "road.png"), Play.X(dumps[1], "road.png"));
			Assert.EndsWith(" Scene", dumps[2][0]);
			Assert.DoesNotContain(dumps[2], line => line.StartsWith("widget"));
			// One frame after resuming, every tile moves 8 left again.
			Assert.Equal(Play.X(dumps[1], "road.png").Select(x => x - 8), Play.X(dumps[2], "road.png"));
		}

		[Fact]
		public void PauseMenuReturnsToTheDifficultyScreen()
		{
			// The tap at 430 260 falls inside 回主菜单 (230,220, 400x80). The tap at 480 174 then
			// picks the first difficulty, and that new run scrolls 8 per frame.
			var dumps = Play.Dumps(Play.Run(Play.Level(0) + "wait 10\ntap 35 35\nwait 2\ntap 430 260\nwait 2\ndump\ntap 480 174\nwait 2\ndump\nwait 1\ndump\n"));
			Assert.EndsWith(" DifficultyScene", dumps[0][0]);
			Assert.EndsWith(" Scene", dumps[1][0]);
			Assert.Equal(Play.X(dumps[1], "road.png").Select(x => x - 8), Play.X(dumps[2], "road.png"));
		}
	}
}
