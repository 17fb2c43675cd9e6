/*
 * HUD node holding the life and power counts with their displays, plus jump, slide and pause
 * buttons that only set PlayerInput flags or call the game's pause. addPowerCount, addLife and
 * minusLife change the counters, post MessageDisplay notices to the world and refresh the display.
 * Going below zero lives calls gameOver with the power count.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace IRunner
{
	public class UI : Node
	{
		public enum MessageType
		{
			AddLife,
			SpeedUp
		}
		public int life = 2;
		public int powerCount= 0;
        public Life lifeEntity;
        public Label countLabel;
		private FontMap _FontMap;
		public FontMap FontMap
		{
			get
			{
				return this._FontMap;
			}
			set
			{
				this._FontMap = value;
			}
		}
		public UI()
		{
			this.gameMode();
		}
		public void gameMode()
		{
			// Life resets to 2 here, but powerCount does not.
			life = 2;
			updateLifeDisplay();
			this.countLabel = new Label();
			this.countLabel.Color = Colors.Yellow;
			this.countLabel.FontMap = Game.Instance.FontMap;
			this.countLabel.Text = this.powerCount.ToString();
			this.countLabel.Position = new Vector2(80.0f, 460.0f);
			this.AddChild(this.countLabel);
			this.energyTable = new EnergyTable();
			this.AddChild(this.energyTable);
			
			TextureButton jumpButton = new TextureButton("/Application/assets/UI/jump.png", "/Application/assets/UI/jump_press.png", () => PlayerInput.TouchJumpButton = true, null, null);
			jumpButton.setPosition(new Vector2(820, 20));
			this.AddChild(jumpButton);
			// Slide is held, not tapped: the flag is set every frame while touched and cleared
			// only when lifted over the button.
			TextureButton slideButton = new TextureButton("/Application/assets/UI/slide.png", "/Application/assets/UI/slide_press.png", null, () => PlayerInput.DownSlideButton = true, () => PlayerInput.DownSlideButton = false);
			slideButton.setPosition(new Vector2(20, 20));
			this.AddChild(slideButton);
			TextureButton pauseButton = new TextureButton("/Application/assets/UI/pause.png", "/Application/assets/UI/pause_press.png", () => Game.Instance.pauseOrResume(), null, null);
			pauseButton.setPosition(new Vector2(10, 484));
			this.AddChild(pauseButton);
		}
		public void updateLifeDisplay()
		{
			if(null != lifeEntity)
			  this.RemoveChild(lifeEntity,true);
			lifeEntity = new Life(life);
			this.AddChild(lifeEntity);
		}
		private EnergyTable energyTable { get; set; }

		public void clearEnergy()
		{
			this.energyTable.clearEnergy();
		}

		public void addPowerCount()
		{
			this.powerCount++;
			// With the default config, every 50th item multiplies speed by 1.05, so 100 items
			// gives about 1.1025 times.
			if (this.powerCount % GameConfig.ADD_SPEED_COUNT == 0)
			{
				Game.Instance.World.AddChild(new MessageDisplay(MessageType.SpeedUp));
				Game.MOVE_SPEED *= 1.05f;
			}
			this.countLabel.Text = this.powerCount.ToString();
			this.energyTable.addEnergy();
		}

		public void addLife()
		{
          // The notice shows even when the cap below discards the extra life.
          Game.Instance.World.AddChild(new MessageDisplay(MessageType.AddLife));
		  this.life++;
		  if(this.life > 2)
			this.life = 2;
		  updateLifeDisplay();
		}

		public int minusLife()
		{
            Support.SoundSystem.Instance.Play("die.wav");
			this.life--;
			// Game over comes only below zero, so from 2 the third hit ends it; the negative count
			// is still displayed and returned.
			if (this.life < 0)
			{
				Game.Instance.gameOver(this.powerCount);
			}
			updateLifeDisplay();
			return this.life;
		}
	}
}
