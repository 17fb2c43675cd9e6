/*
 * Opening logo scene in which one sprite runs a timed action sequence. The sequence holds the
 * logo, fades it out, swaps in a second image, fades that in, holds, and fades out again.
 * Meanwhile a scheduled Tick adds up elapsed time and hands over to the title scene once the total
 * passes 26 seconds.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace IRunner
{
	public class LogoScene : Scene
	{
		private SpriteTile logoSprite;
		private float time = 0;
		
		public LogoScene ()
		{
			initAction();
			// An interval of 0 runs Tick every frame, and false starts it unpaused.
			Scheduler.Instance.Schedule(this, Tick, 0f, false);		
		}
		
		private void initAction()
		{
			logoSprite = Support.SpriteFromFile("/Application/assets/UI/logo.png");
			logoSprite.Position = new Vector2(150,200);
			logoSprite .Pivot = new Vector2(0.5f, 0.5f);
			
			AddChild(logoSprite);
			
			TextureInfo declarTexture = new TextureInfo("/Application/assets/UI/declar.png");
			
			ScaleTo zoomTo = new ScaleTo(new Vector2(1f,1f), 18);		
			TintTo showLogo = new TintTo(Sce.PlayStation.HighLevel.GameEngine2D.Base.Math.SetAlpha(Colors.White,0), 2f);
			
			CallFunc changePng = new CallFunc(()=>	{
				logoSprite.TextureInfo = declarTexture;			
			});
			
			TintTo show = new TintTo(Sce.PlayStation.HighLevel.GameEngine2D.Base.Math.SetAlpha(Colors.White,1), 1.0f);
			ScaleTo zoomTo1 = new ScaleTo(new Vector2(1f,1f), 3);	
			TintTo hideLogo = new TintTo(Sce.PlayStation.HighLevel.GameEngine2D.Base.Math.SetAlpha(Colors.White,0), 2f);
			
			// The step durations 18 + 2 + 0 + 1 + 3 + 2 add up to 26 s, so changing any of them
			// means changing the threshold in Tick as well.
			Sequence sequence = new Sequence();			
			sequence.Add(zoomTo);
			sequence.Add(showLogo);
			sequence.Add(changePng);
			sequence.Add(show);
			sequence.Add(zoomTo1);
			sequence.Add(hideLogo);
			
			logoSprite.RunAction(sequence);
					
		}
		
		public void Tick(float dt)
		{
			time = time + dt;
			// The scene switches once the 26 s action sequence has run its course.
			if(time > 26){
				time = 0;
				logoSprite.StopAllActions();
				Game.Instance .jumpTitleScene();
			}
		}
	}
}
