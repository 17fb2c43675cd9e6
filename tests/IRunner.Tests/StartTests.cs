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
			Assert.Contains("label \"Tap here\" 240,504", dump);
			Assert.StartsWith("music /Application/assets/sound/title_bg.mp3", output);
		}

		[Fact]
		public void StartButtonOpensTheDifficultyScreen()
		{
			var dumps = Play.Dumps(Play.Run("wait 2\ntap 220 60\nwait 2\ndump\n"));
			Assert.StartsWith("frame 6 DifficultyScene", dumps[0][0]);
		}
	}
}
