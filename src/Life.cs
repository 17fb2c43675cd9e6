/*
 * Life indicator node that places two sprites at fixed screen spots and picks life.png or
 * life1.png for each from the life count passed in. The count is not stored, so showing a
 * different count takes a new Life node.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace IRunner {
	public class Life : Node
    {
		private SpriteTile sprite1;
		private SpriteTile sprite2;
		
		public Life( int life)
		{
			Vector2 p1 = new Vector2( 700, 480);
			Vector2 p2 = new Vector2( 750, 480);
			
			switch( life ){
			case 2:
				sprite1 = Support.SpriteFromFile( "/Application/assets/UI/life.png");
				sprite2 = Support.SpriteFromFile( "/Application/assets/UI/life.png");
				break;
			case 1:
				sprite1 = Support.SpriteFromFile( "/Application/assets/UI/life.png");
				sprite2 = Support.SpriteFromFile( "/Application/assets/UI/life1.png");
				break;
			// Zero, a negative value or anything above 2 shows two life1.png sprites.
			default:
				sprite1 = Support.SpriteFromFile( "/Application/assets/UI/life1.png");
				sprite2 = Support.SpriteFromFile( "/Application/assets/UI/life1.png");
				break;
			}
			
			sprite1 .Position = p1;
			sprite2 .Position = p2;
			
			AddChild( sprite1);
			AddChild( sprite2);
		}
	}
}
