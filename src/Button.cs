/*
 * Builds tappable buttons on top of a Label. Each constructor creates a background SpriteUV and
 * schedules a per-frame function that polls the first touch point. That function fires Action when
 * a touch is released inside the button's bounds, and it keeps the background's position and quad
 * matched to those bounds. The font-map form tints the label cyan while pressed. The texture form
 * swaps between a normal and a pressed texture and takes its size from the normal texture.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace IRunner
{
	public class Button : Label
	{
		public SpriteUV Background ;
		public Action Action;
		private static int count = 0;
		private float width ;
		private float height ;
		
		public override bool GetlContentLocalBounds(ref Bounds2 bounds)
		{
			bounds = GetlContentLocalBounds();
			return true;
		}
		
		/// <summary>
		/// The minimum corner is Position and the maximum is Position plus width and height, so a
		/// 100 by 40 button at (10, 20) spans (10, 20) to (110, 60).
		/// </summary>
		public Bounds2 GetlContentLocalBounds ()
		{	
			//边界盒
			return new Bounds2(Position, new Vector2 ( Position.X + width ,Position.Y + height));
		}
		
		public Button (FontMap fontmap)
		{
			count++;
			
			Color = Colors .White ;
			BlendMode = BlendMode.Normal ;
			
			FontMap = fontmap ;

            //背景板 
			Background = new SpriteUV (); 
			Background.BlendMode = BlendMode.None;
			Background.TextureInfo = Director.Instance.GL.WhiteTextureInfo;
			

            DSchedulerFunc func = (dt) =>
				{	
					Color = Input2.Touch00.Down && IsWorldPointInsideContentLocalBounds(GetTouchPos(0)) ? Colors .Cyan :Colors.White ;	
					if (Input2.Touch00.Release && IsWorldPointInsideContentLocalBounds(GetTouchPos(0))) {
						if (Action != null)
							Action();
					}
				
                    // A lerp factor of 0.3 gives one fixed colour, 30% of the way from Grey30
                    // toward LightBlue, on every frame.
                    Background.Color = Sce.PlayStation.HighLevel.GameEngine2D.Base.Math.Lerp(Colors.Grey30, Colors.LightBlue, 0.3f);
					Background.Position = Position;
					Background.Quad = new TRS(GetlContentLocalBounds()); 
				};
            Schedule(func);
		}
		
		public Button (TextureInfo normal, TextureInfo press, Action action)
		{
			count++;		
			Color = Colors .White ;
			BlendMode = BlendMode.Normal ;
			// The hit box uses the normal texture's pixel size, including while the pressed
			// texture is shown.
			width = normal.Texture.Width;
			height = normal.Texture.Height;
			Action = action;
			

			//背景板 
			Background = new SpriteUV(); 
			Background.BlendMode = BlendMode.None;
			Background.TextureInfo = normal;

            DSchedulerFunc func = (dt) =>
			{
				// The pressed texture shows while touched inside and goes back to normal on any release.
				if (Input2.Touch00.Down && IsWorldPointInsideContentLocalBounds(GetTouchPos(0))) {		
					Background.TextureInfo = press;
				}
				
				if (Input2.Touch00.Release && IsWorldPointInsideContentLocalBounds(GetTouchPos(0))) {
					if (Action != null)
						Action();
				}
				
				if (Input2.Touch00.Release) {
					Background.TextureInfo = normal;
				}
				
				Background.Position = Position;
				Background.Quad = new TRS(GetlContentLocalBounds());
			};
			Schedule(func);
		}
	}
}
