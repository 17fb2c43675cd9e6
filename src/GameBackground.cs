using Sce.PlayStation.HighLevel.GameEngine2D;

namespace IRunner
{
	public partial class Game
	{
		/// <summary>
		/// The levels, numbered as startGame takes them.
		/// </summary>
		public enum HardMode
		{
			Easy, Hard, Hell
		}

		private void initBackAndForeground()
		{
			SpriteTile background = Support.SpriteFromFile("/Application/assets/map/background.png");
			Background.AddChild(background);
		}
	}
}
