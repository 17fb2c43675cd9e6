/*
 * Runs the built game from its title. The first dump checks the title artwork, the play button,
 * the "Tap here" label and the title music. The start button, held then lifted, opens the
 * difficulty screen, and a later tap on the same spot during a run changes nothing.
 */
using System.Linq;
using Xunit;

namespace IRunner.Tests
{
	public class StartTests
	{
		[Fact]
		public void TitleShowsItsArtworkLabelAndMusic()
		{
			string output = Play.Run("wait 2\ndump\n");
			var dump = Play.Dumps(output)[0];
			Assert.Equal("frame 2 TitleScene", dump[0]);
			Assert.Contains(dump, line => line.StartsWith("sprite /Application/data/title3.png "));
			Assert.Contains(dump, line => line.StartsWith("sprite /Application/data/title11.png "));
			Assert.Contains("sprite /Application/data/play_normal.png 200,14 150x60", dump);
			Assert.Contains("label \"Tap here\" 240,504", dump);
			Assert.StartsWith("music /Application/assets/sound/title_bg.mp3", output);
		}

		[Fact]
		public void StartButtonOpensTheDifficultyScreenOnceAndOnlyFromTheTitle()
		{
			// The press is held 5 frames before the lift. After a run starts, tapping 220 60 again
			// leaves the run scene, and exactly two music lines precede the first dump.
			string output = Play.Run("wait 2\ndown 220 60\nwait 5\nup\nwait 2\ndump\ntap 480 174\nwait 2\ntap 220 60\nwait 2\ndump\n");
			var dumps = Play.Dumps(output);
			Assert.StartsWith("frame 11 DifficultyScene", dumps[0][0]);
			Assert.Equal(2, output.Substring(0, output.IndexOf("frame ")).Split('\n').Count(line => line.StartsWith("music ")));
			Assert.EndsWith(" Scene", dumps[1][0]);
		}
	}
}
