/*
 * Builds a zombie wall obstacle whose image depends on Game.difficulty. It slides left by a fixed
 * step each tick and removes itself once X drops below -200. Collision is one Enemy circle of
 * radius 50, centred at offset (55, 50) from Position.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace IRunner
{
	/**
	 * 僵尸墙类
		 */
    public class EnemyWall : GameEntity
    {
		/**
		 * 属性Sprite, SpriteTile类型
		 * @field Sprite的asset路径下的图片为僵尸墙
		 */
		public SpriteTile Sprite { get; set; }
		
        public EnemyWall()
        {
            // Easy and any unmatched difficulty value both use the level-one wall image.
            switch(Game.difficulty)
			{
				case (int)Game.HardMode.Easy:
					Sprite = Support.SpriteFromFile("/Application/assets/enemy/lv1_wall.png");
					break;
				case (int)Game.HardMode.Hard:
					Sprite = Support.SpriteFromFile("/Application/assets/enemy/lv2_wall.png");
					break;
				case (int)Game.HardMode.Hell:
					Sprite = Support.SpriteFromFile("/Application/assets/enemy/lv3_wall.png");
					break;
				default:
					Sprite = Support.SpriteFromFile("/Application/assets/enemy/lv1_wall.png");
					break;
			}
            this.AddChild(Sprite);
            /**
			 * 定义Velocity
			 * @field Velocity的 X属性在游戏中代表横坐标
			 * 负数为移动方向; 正数为与之相反的方向; 
			 * Y属性为0时代表僵尸墙只做水平移动 
			 */
            this.Velocity = new Vector2(-Game.MOVE_SPEED, 0);
			
			
			/**
			 * @class CollisionEntry
			 * CollisionEntry 描述碰撞体的数据
			 */
            base.CollisionDatas.Add(new EntityCollider.CollisionEntry
            {
				/**
				 * type为碰撞体的类型
				 */
                type = EntityCollider.CollisionEntityType.Enemy,
				/**
				 * owner为碰撞体所属的实体
				 */
                owner = this,
				/**
				 * 成员变量Sprite为SpriteTile类
				 */
                collider = Sprite,
				/**
				 * center为碰撞中心，相对僵尸墙位置偏移
				 */
                center = () => new Vector2(Position.X + 55, Position.Y + 50),
				/**
				 * 表示僵尸墙的碰撞半径
				 */
                radius = () => 50
            });
        }

		/**
		 * 重写父类的Tick方法
		 * this.Position为僵尸墙父类GameEntity中的Position成员
		 */
        public override void Tick(float dt)
        {
			/**
			 * 全局变量判断是否停止移动 
			 * true时为不动状态
			 */
            if (Game.STOP_MOVE) return;

            // Nothing runs while Game.STOP_MOVE is set, not even base.Tick. Otherwise the whole
            // Velocity is added each tick, regardless of dt.
            base.Tick(dt);

            this.Position += Velocity;

			/**
			 * 达到界外死亡 X < -200
			 */
			if (this.Position.X < -200)
            {
                // The -200 limit lets the wall travel much further off screen than a block (-40)
                // before it is removed.
                this.Die();
            }
        }
    }
}
