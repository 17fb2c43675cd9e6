/*
 * Builds a raised platform that scrolls left like the other obstacles, chooses its image from
 * Game.difficulty and carries three small Enemy collision circles along its length. While its X is
 * from 80 to 200 it raises Game.FloorHeight to its own height. On the tick it leaves that range
 * toward the left, it restores OriFloorHeight.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace IRunner
{
    public class SkyRoad : GameEntity
    {
        public SpriteTile Sprite { get; set; }
        
        public SkyRoad()
        {
            // Unmatched difficulty values fall back to the level-one image, as in EnemyWall.
            switch(Game.difficulty)
			{
				case (int)Game.HardMode.Easy:
					Sprite = Support.SpriteFromFile("/Application/assets/enemy/lv1_skyroad.png");
					break;
				case (int)Game.HardMode.Hard:
					Sprite = Support.SpriteFromFile("/Application/assets/enemy/lv2_skyroad.png");
					break;
				case (int)Game.HardMode.Hell:
					Sprite = Support.SpriteFromFile("/Application/assets/enemy/lv3_skyroad.png");
					break;
				default:
					Sprite = Support.SpriteFromFile("/Application/assets/enemy/lv1_skyroad.png");
					break;
			}
            this.AddChild(Sprite);
            
            this.Velocity = new Vector2(-Game.MOVE_SPEED, 0);
            // The three circles have radius 12 and sit at offsets (10, 10), (70, 10) and (140, 10)
            // from Position.
            base.CollisionDatas.Add(new EntityCollider.CollisionEntry
            {
                type = EntityCollider.CollisionEntityType.Enemy,
                owner = this,
                collider = Sprite,
                center = () => new Vector2(Position.X + 10, Position.Y + 10),
                radius = () => 12 
            });
            base.CollisionDatas.Add(new EntityCollider.CollisionEntry
            {
                type = EntityCollider.CollisionEntityType.Enemy,
                owner = this,
                collider = Sprite,
                center = () => new Vector2(Position.X + 70, Position.Y + 10),
                radius = () => 12 
            });
            base.CollisionDatas.Add(new EntityCollider.CollisionEntry
            {
                type = EntityCollider.CollisionEntityType.Enemy,
                owner = this,
                collider = Sprite,
                center = () => new Vector2(Position.X + 140, Position.Y + 10),
                radius = () => 12 
            });
        }

        public override void Tick(float dt)
        {
            if (Game.STOP_MOVE) return;

            base.Tick(dt);

            this.Position += Velocity;
            // While X is between 80 and 200, Game.FloorHeight is set to Y + 18. It is reset to
            // OriFloorHeight only on the tick the sky road moves out past 80, so a sky road outside
            // the range leaves another one's platform alone.
            if(Position.X >= 80 && Position.X <= 200 )
            {                
                // For example, a platform at Y = 200 sets FloorHeight to 218.
                Game.FloorHeight = Position.Y + 18;
            }
            else if(Position.X < 80 && Position.X - Velocity.X >= 80)
            {                
                // Position.X - Velocity.X is the X before this tick's move. For example, with
                // MOVE_SPEED 5, moving from 82 to 77 takes this branch once; the next tick, from
                // 77 to 72, does not.
                Game.FloorHeight = Game.OriFloorHeight;
            }
            if (this.Position.X < -150)
            {
                // Removal waits until X drops below -150, long after the floor reset at X = 80.
                this.Die();
            }
        }
    }
}
