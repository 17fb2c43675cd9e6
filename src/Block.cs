/*
 * Builds an obstacle that picks one of five block images at random, moves left by a fixed step
 * each tick and removes itself once past the left edge. Its one circular collision entry is tagged
 * Enemy and follows the sprite's collision center, so a spawner only needs to set Position before
 * adding it to the world.
 */
using System;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.Core;

namespace IRunner
{
	/**
		 * 创建障碍实体类，继承父类GameEntity
		 */
    public class Block : GameEntity
    {
		/** 
			 * 声明 SpriteTile 类实例化的Sprite对象 
			 */
        private SpriteTile Sprite;
		
        public Block()
        {
			// 用case给障碍块随机赋上不同的样式
            switch ((int)(Game.Instance.Random.NextFloat() * 5))
            {
                case 0:                    
                    Sprite = Support.SpriteFromFile("/Application/assets/enemy/block1.png");
                    break;
                case 1:                    
                    Sprite = Support.SpriteFromFile("/Application/assets/enemy/block2.png");
                    break;
                case 2:                    
                    Sprite = Support.SpriteFromFile("/Application/assets/enemy/block3.png");
                    break;
                case 3:                    
                    Sprite = Support.SpriteFromFile("/Application/assets/enemy/block4.png");
                    break;
                case 4:                    
                    Sprite = Support.SpriteFromFile("/Application/assets/enemy/block5.png");
                    break;
                default:                    
                    Sprite = Support.SpriteFromFile("/Application/assets/enemy/block1.png");
                    break;
            }
            // Sprite has to be assigned before the collision entry below, which reads it as
            // collider when the entry is built.
            this.AddChild(Sprite);
			/**
			 * Velocity 对象中Vector2 类，
			 * Vector2 中属性 X在游戏中代表横坐标，负为移动方向，正为另一方向；
			 * 属性 Y为0则代表障碍只做水平移动
			 */
            this.Velocity = new Vector2(-Game.MOVE_SPEED, 0);
			
            base.CollisionDatas.Add(new EntityCollider.CollisionEntry
            {
				/** 
				 * type 为碰撞体的类型
				 */
                type = EntityCollider.CollisionEntityType.Enemy,
				/** 
				 * owner 为发出碰撞的实体对象
				 * this 为当前发出碰撞的实例对象
				 */
                owner = this,
				/** 
				 * collider 为碰撞体
				 * Sprite 对象为SpriteTile类的对象
				 */
                collider = Sprite,
                center = () => GameEntity.GetCollisionCenter(Sprite),
                radius = () => 30 
            });
        }

        public override void Tick(float dt)
        {
			// STOP_MOVE 为Game类的静态标志，为true时停止移动并返回
            if (Game.STOP_MOVE) return;

            // The early return above skips base.Tick as well. The move below adds the whole
            // Velocity each tick without scaling by dt, so speed is measured in units per tick.
            base.Tick(dt);
			
			// 改变障碍块的坐标
            this.Position += Velocity;

			/**
			 * 如果X坐标小于-40（超出屏幕）
			 * 那么被Die方法杀死；
			 */
            if (this.Position.X < -40)
            {
                // With Velocity (-MOVE_SPEED, 0), this runs on the first tick that X drops below
                // -40.
                this.Die();
            }
        }
    }
}
