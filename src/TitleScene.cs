/*
 * Title scene that, on entering, adds a centred tap prompt near the bottom, two half-scaled title
 * images, and a start button whose tap hands control to the game's difficulty selection.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace IRunner
{
	public class TitleScene : Scene
	{
        public override void OnEnter()
        {
            base.OnEnter();
			Label labelTap = new Label();
			labelTap.Color = new Vector4(1.0f,1.0f,1.0f,1);
			labelTap.FontMap = Game.Instance.FontMap;
			labelTap.Text = "Tap here";
            // The centre anchor makes (240, 40) the middle of the text rather than its corner.
            labelTap.AnchorPoint = new Vector2(0.5f,0.5f);
			labelTap.Position = new Vector2(240f, 40f);
			AddChild(labelTap);

            SpriteTile spriteTile1 =  Support.SpriteFromFile("/Application/data/title3.png");
            spriteTile1.Position = new Vector2(200,470);
            spriteTile1.Size = new Vector2(900,467);
            // Scale halves the drawn size, so 900 by 467 shows as 450 by about 234.
            spriteTile1.Scale = new Vector2(0.5f,0.5f);
            this.AddChild(spriteTile1);

            // The second image sits to the right, at (600, 330), drawn at 530 by 100.
            SpriteTile spriteTile2 = Support.SpriteFromFile("/Application/data/title11.png");
            spriteTile2.Position = new Vector2(600,330);
            spriteTile2.Size = new Vector2(1060,200);
            spriteTile2.Scale = new Vector2(0.5f,0.5f);
            this.AddChild(spriteTile2);

            // The start action is passed as pressAction, so selectDifficulty runs once per tap,
            // when the finger is lifted on the button.
            TextureButton startGameButton = new TextureButton("/Application/data/play_normal.png","/Application/data/title8.png",new Action(delegate() {
			    Game.Instance.selectDifficulty();
			 }),null,null);
      // Same scale and position as the first title image, so the button covers that picture.
      startGameButton.setScale(new Vector2(0.5f,0.5f));
      startGameButton.setPosition(new Vector2(200,470));
      this.AddChild(startGameButton);
        }
	}
}
