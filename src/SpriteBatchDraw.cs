using System.Collections.Generic;
using Sce.PlayStation.HighLevel.GameEngine2D;

namespace IRunner
{
	public partial class SpriteBatch
	{
		/// <summary>
		/// Draws the one sprite once for each item, at the item's position, tile and flip.
		/// </summary>
		public void DrawList(List<SpriteItem> items, SpriteTile sprite)
		{
			foreach (SpriteItem item in items)
			{
				sprite.Position = item.position;
				sprite.TileIndex2D = item.tile;
				sprite.FlipU = item.flip_u;
				sprite.Draw();
			}
		}
	}
}
