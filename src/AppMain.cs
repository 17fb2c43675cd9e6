/*
 * Boots the engine and runs an endless frame loop. The 2D director and the UI system share one
 * graphics context. The single Game instance is created before the title scene is shown. Each
 * frame updates and draws the scene, the game and the UI, then swaps buffers.
 */
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.HighLevel.UI;
using IRunner;

namespace IRunner
{
	public class AppMain
	{
		public static GraphicsContext context;
		
		public static void Main (string[] args)
		{
			context = new GraphicsContext();
			Director.Initialize(1024, 400, context);
			UISystem.Initialize(context);
			
			Game.Instance = new Game();
			Game game = Game.Instance;
			
			// プリキャッシュ初期化
			Power.InitializeCache();
			
			game.jumpTitleScene();
			
			while(true) {
				SystemEvents.CheckEvents();
				Director.Instance.GL.SetBlendMode(BlendMode.Normal);
				
				Director.Instance.Update();
				Director.Instance.Render();
				List<TouchData> data = Touch.GetData(0);
				UISystem.Update(data);
				game.FrameUpdate();
				// UI renders after the director's scene so it is drawn on top of it.
				UISystem.Render();
				
				Director.Instance.GL.Context.SwapBuffers();
				Director.Instance.PostSwap();
			}
		}
	}
}
