/*
 * Pop-up entity for in-game notices that plays a sound and shows a sprite at (500, 250), both
 * picked by message type.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace IRunner
{
	public class MessageDisplay : GameEntity
	{

		private SpriteTile sprite;
		
		public MessageDisplay(UI.MessageType type)
		{
			switch( type ){
			case UI.MessageType.AddLife:
				Support.SoundSystem .Instance .Play("bonus_live.wav");
				sprite = Support.SpriteFromFile( "/Application/assets/UI/life_add.png");
				break;
			case UI.MessageType.SpeedUp:
				Support.SoundSystem .Instance .Play("speed_up.wav");
				sprite = Support.SpriteFromFile( "/Application/assets/UI/speed_up.png");
				break;			
			// Any MessageType value not listed above falls back to the add-life sound and image.
			default:
				Support.SoundSystem .Instance .Play("bonus_live.wav");
				sprite = Support.SpriteFromFile( "/Application/assets/UI/life_add.png");
				break;
			}
			AddChild(sprite);
			Position = new Vector2(500,250);
		}
	}
}
