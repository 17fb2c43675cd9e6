/*
 * Collects sprite placements per type and draws them from one node. Register queues a position,
 * tile and flip flag into the power or EnemyWall list. DrawBatch is hooked to the node's ad-hoc
 * draw and passes each list to DrawList with its matching tiled sprite. Sprites index 0 holds the
 * power image and index 1 the wall image, so the order of Adds in the constructor must match
 * DrawBatch.
 */
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace IRunner
{
	public partial class SpriteBatch : Node
	{
		public List<SpriteTile> Sprites = new List<SpriteTile>();
		public List<SpriteItem> power = new List<SpriteItem>();
		public List<SpriteItem> EnemyWall = new List<SpriteItem>();
		public enum SpriteBatchType {
			Power,
			EnemyWall
		}
		public struct SpriteItem {
			public Vector2 position;
			public Vector2i tile;
			public bool flip_u;
		}
		public SpriteBatch ()
		{
			PrecacheSprites();
			Sprites.Clear();
			Sprites.Add(Support.TiledSpriteFromFile ("/Application/assets/enemy/s_power.png", 1, 1));
			Sprites.Add(Support.TiledSpriteFromFile ("/Application/assets/enemy/lv1_wall.png", 1, 1));
			AdHocDraw += DrawBatch;
		}

		public void PrecacheSprites() {
			Support.PrecacheTiledSprite("/Application/assets/enemy/s_power.png", 1, 1);
		}
		
		/// <summary>
		/// For a type not covered by the switch this returns null, and Register then throws on Add.
		/// </summary>
		private List<SpriteItem> getListByType(Game.SpriteBatchType type) {
			List<SpriteItem> list = null;
			switch (type) {
			case Game.SpriteBatchType.Power:
				list = power;
				break;
			case Game.SpriteBatchType.EnemyWall:
				list = EnemyWall;
				break;
			}
			return list;
		}
		
		public void Register(Game.SpriteBatchType type, Vector2 position, Vector2i tile, bool flip_u) {
			List<SpriteItem> list = getListByType(type);
			
			list.Add (new SpriteItem () {
				position = position,
				tile = tile,
				flip_u = flip_u
			});
		}

		public void DrawBatch ()
		{
			DrawList(power, Sprites [0]);
			DrawList(EnemyWall, Sprites [1]);
		}
	}
}
