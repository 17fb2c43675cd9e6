/*
 * Checks that the difficulty screen draws three UI sprites and that each of its three buttons
 * starts a run. Those runs scroll the road 8, 8.8 and 9.6 pixels a frame, and the third run
 * eventually shows a lv3 wall.
 */
using System.Linq;
using Xunit;

namespace IRunner.Tests
{
	public class DifficultyTests
	{
		[Fact]
		public void EachButtonStartsARunAtItsSpeed()
		{
			var dumps = Play.Dumps(Play.Run("wait 2\ntap 220 60\nwait 2\ndump\n"));
			Assert.Equal(3, dumps[0].Count(line => line.StartsWith("sprite /Application/assets/UI/")));
			float[] speeds = { 8f, 8.8f, 9.6f };
			for (int level = 0; level < 3; level++)
			{
				// Twenty more dumps, 40 frames apart, give the hardest level time to place a lv3
				// wall.
				string output = Play.Run(Play.Level(level) + "wait 5\ndump\nwait 1\ndump\n" + string.Concat(Enumerable.Repeat("wait 40\ndump\n", 20)));
				// Everything before the first frame line must end with the title music line, so
				// the run keeps that music.
				Assert.EndsWith("music /Application/assets/sound/title_bg.mp3\n", output.Substring(0, output.IndexOf("frame ")));
				dumps = Play.Dumps(output);
				Assert.Equal("frame 13 Scene", dumps[0][0]);
				float[] before = Play.X(dumps[0], "road.png");
				float[] after = Play.X(dumps[1], "road.png");
				Assert.Equal(before.Select(x => x - speeds[level]), after, (a, b) => System.Math.Abs(a - b) < 0.01f);
				if (level == 2)
					Assert.Contains(dumps.SelectMany(dump => dump), line => line.Contains("/enemy/lv3_wall.png"));
			}
		}
	}
}
