/*
 * Touch button node that a scheduler callback, registered in its constructor, polls every frame.
 * Tick checks whether the first touch lies inside the sprite and swaps between the normal and
 * pressed textures. It fires optional callbacks: down while held, press on touch start or on lift
 * depending on checkPress, and release on lift. Lifting outside the button only restores the
 * normal texture.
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

namespace IRunner{
  public class TextureButton :Node{
     private SpriteTile sprite;
     private TextureInfo normalTexture;
     private TextureInfo pressTexture;
     private Action pressAction;
     private Action downAction;
     private Action releaseAction;
     private bool playMusic = true;
     /// <summary>
     /// When true, press fires as the touch begins, and lifting inside plays no sound and fires
     /// neither press nor release.
     /// </summary>
     public bool checkPress = false;
     public TextureButton(string normal, string press,Action pressAction,Action downAction, Action releaseAction){
        this.pressAction = pressAction;
        this.downAction = downAction;
        this.releaseAction = releaseAction;
        sprite = Support.SpriteFromFile(normal);
        this.normalTexture = new TextureInfo(normal);
        this.pressTexture = new TextureInfo(press);
        this.AddChild(sprite);
        Scheduler.Instance.Schedule(this,Tick,0,false,0);
     }
     public void setPlayMusic(bool isPlay){
        this.playMusic = isPlay;
     }
     /// <summary>
     /// Scale and position go to the inner sprite, not to this node.
     /// </summary>
     public void setScale(Vector2 scale){
        this.sprite.Scale = scale;
     }
     public void setPosition(Vector2 position){
        this.sprite.Position = position;
     }
     public void Tick(float dt)
	{
        if(Input2.Touch00.Down&&this.sprite.IsWorldPointInsideContentLocalBounds(GetTouchPos(0, false))){
            this.sprite.TextureInfo = this.pressTexture;
            // Runs on every frame the touch stays down inside the bounds, not once.
            if(null != this.downAction)
              this.downAction();
        }
        if(checkPress&&Input2.Touch00.Press&&this.sprite.IsWorldPointInsideContentLocalBounds(GetTouchPos(0, false))){
            if(null != this.pressAction)
              this.pressAction();
        }
        if(!checkPress&&Input2.Touch00.Release&&this.sprite.IsWorldPointInsideContentLocalBounds(GetTouchPos(0, false))){
            if(playMusic){
              Support.SoundSystem.Instance.Play("button_click.wav");
            }
            this.sprite.TextureInfo = this.normalTexture;
            // Press runs before release on the same lift.
            if(null != this.pressAction)
              this.pressAction();
            if(null != this.releaseAction)
              this.releaseAction();

        }else if(Input2.Touch00.Release){
            this.sprite.TextureInfo = this.normalTexture;
        }
	}
  }
}
