/*
 * Lays out course segments of energy pickups, blocks, zombie walls and a sky road ahead of the
 * player. setRoadStartX is the entry point: on every second call it runs makeEnemy, which picks
 * one of five fixed layouts with a random draw weighted by Game.difficulty. Each layout places
 * items at roadStartX plus 30 times a slot index, so slots are 30 units apart, and ends by passing
 * a number to map.setCliffNumber. Energy items are taken from Power's pool, while blocks, walls
 * and the sky road are new objects added to Game.Instance.World.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace IRunner
{
    public class EnemyController : GameEntity
    {
        /// <summary>
        /// Left X of the next layout; only setRoadStartX changes it.
        /// </summary>
        private float roadStartX = 0;
        public int difficulty;
        // 主角跑到僵屍墙的y座标不变
        private const float EnemyWall_Y = 195;

        /// <summary>
        /// Counts setRoadStartX calls. Starting at 2, the first call takes it to 1 and spawns
        /// nothing; the second takes it to 0, spawns a layout and resets it to 2.
        /// </summary>
        public int EnemyCount = 2;
        /**
		 * 写这个方法用来控制关卡间距
		 * EnemyCount当作预设出关卡次数
		 * 每当出一关EnemyCount就会-1
		 * 当EnemyCount(出关次数)小于等于0时
		 * EnemyCount会回到预设值(2)并重置
		 */
		public void setRoadStartX(float roadStartX)
		{
			EnemyCount--;
			if(EnemyCount <= 0)
			{
				EnemyCount = 2; // 重置EnemyCount
				// Every branch calls makeEnemy, and makeEnemy does its own switch on the
				// difficulty.
				switch(Game.difficulty)
				{
					// 检查并执行难度，等级定义在Game.cs
					case (int)Game.HardMode.Hell:
						makeEnemy();
						break;
					case (int)Game.HardMode.Hard:
						makeEnemy();
						break;
					case (int)Game.HardMode.Easy:
						makeEnemy();
						break;
					default:
						makeEnemy();
						break;
				}
			}
			// roadStartX is stored after makeEnemy runs, so a layout spawned on this call is
			// placed at the value passed on the previous call.
			this.roadStartX = roadStartX;
		}
		
		/// <summary>
		/// A plain run of 40 energy items 20 above the original floor, at X offsets 0 to 1170, with
		/// no obstacles.
		/// </summary>
		public void enemy1()
		{
			/**
			 * 生成能量障碍
			 */
			for (int i = 0 ; i < 40 ; i++)
			{
				Power.GeneratePower(new Vector2(roadStartX + i * 30, Game.OriFloorHeight + 20));
			}
		}
		
		public void enemy2()
		{
			// powerOffsetY climbs 25 per slot for slots 9 to 16 (8 steps, up to OriFloorHeight +
			// 220). It holds for slots 17 and 18, then falls 25 per slot for slots 19 to 26, back
			// to OriFloorHeight + 20, so the pickups form an arc.
			float powerOffsetY = Game.OriFloorHeight + 20;
			for (int i = 0 ; i < 32 ; i++)
			{
				if(i <= 8)
				{
					Power.GeneratePower(new Vector2(roadStartX + i * 30, powerOffsetY));
				}
				else if(i > 8 && i <= 16)
				{
					// 让某段能量上升25
					powerOffsetY += 25;
					Power.GeneratePower(new Vector2(roadStartX + i * 30, powerOffsetY));
				}
				else if(i > 16 && i <= 18)
				{
					Power.GeneratePower(new Vector2(roadStartX + i * 30, powerOffsetY));
				}
				else if(i > 18 && i <= 26)
				{
					// 让某段能量下降25
					powerOffsetY -= 25;
					Power.GeneratePower(new Vector2(roadStartX + i * 30, powerOffsetY));
				}
				else
				{
					Power.GeneratePower(new Vector2(roadStartX + i * 30, powerOffsetY));
				}
				
				/**
				 * 生成障碍块
				 */
				if (i == 10)
				{
					// The block stands at slot 10 (offset 300), inside the rising arc; the wall
					// stands at slot 28 (offset 840), after the arc has come down.
					Game.Instance.World.AddChild(new Block{ Position = new Vector2(roadStartX + i*30, Game.OriFloorHeight) });
				}
				/**
				 * 生成僵尸墙
				 */
				else if(i == 28)
				{
					Game.Instance.World.AddChild(new EnemyWall{ Position = new Vector2(roadStartX + i*30, EnemyWall_Y)});
				}
			}
			// Runs once after the loop, so the cliff number is set only after all items are
			// placed.
			Game.Instance.map.setCliffNumber(6);
		}
		
		public void enemy3()
		{
			// Uses the same ground arc as enemy2 for slots 0 to 31; slots 32 to 37 and 43 to 63
			// get no pickups.
			float powerOffsetY = Game.OriFloorHeight + 20;
			for (int i = 0 ; i < 64 ; i++)
			{
				if(i <= 8)
				{
					Power.GeneratePower(new Vector2(roadStartX + i * 30, powerOffsetY));
				}
				else if(i > 8 && i <= 16)
				{
					// 让某段能量上升25
					powerOffsetY += 25;
					Power.GeneratePower(new Vector2(roadStartX + i * 30, powerOffsetY));
				}
				else if(i > 16 && i <= 18)
				{
					Power.GeneratePower(new Vector2(roadStartX + i * 30, powerOffsetY));
				}
				else if(i > 18 && i <= 26)
				{
					// 让某段能量下降25
					powerOffsetY -= 25;
					Power.GeneratePower(new Vector2(roadStartX + i * 30, powerOffsetY));
				}
				else if(i < 32)
				{
					Power.GeneratePower(new Vector2(roadStartX + i * 30, powerOffsetY));
				}
				else if( i >= 38 && i <= 42 )
				{
					/**
					 * 这里生成天空跑道上能量障碍
					 */
					Power.GeneratePower(new Vector2(roadStartX + i*30, Game.OriFloorHeight + 90));
				}
					
				/** 
				 * 生成障碍块
				 */
				if (i == 10)
				{
					Game.Instance.World.AddChild(
						new Block{
							Position = new Vector2(roadStartX + i*30, Game.OriFloorHeight)
						});
				}
				/**
				 * 生成僵尸墙
				 */
				else if(i == 28)
				{
					Game.Instance.World.AddChild(
						new EnemyWall{
							Position = new Vector2(roadStartX + i*30, EnemyWall_Y)
						});
				}
				else if(i == 16)
				{
					// Blocks stand at slots 10, 16 and 38. The one at 38 (offset 1140) is under
					// the first raised pickup; slots 38 to 42 sit at OriFloorHeight + 90.
					Game.Instance.World.AddChild(
						new Block{
							Position = new Vector2(roadStartX + i*30, Game.OriFloorHeight)
						});
				}
				else if( i == 38 )
				{
					Game.Instance.World.AddChild(
						new Block{
							Position = new Vector2(roadStartX + i*30, Game.OriFloorHeight)
						});
				}
			}
			Game.Instance.map.setCliffNumber(7);
		}
		
		public void enemy4()
		{
			// powerOffsetY never changes here. Ground pickups leave gaps at slots 3 to 5, 16 to 18
			// and 36 to 44, and slots 45 to 50 are raised to OriFloorHeight + 90 over the block at
			// slot 45.
			float powerOffsetY = Game.OriFloorHeight + 20;
			for (int i = 0 ; i < 64 ; i++)
			{
				if(i < 3)
				{
					Power.GeneratePower(new Vector2(roadStartX + i * 30, powerOffsetY));
				}
				else if(i > 5 && i < 16)
				{
					Power.GeneratePower(new Vector2(roadStartX + i * 30, powerOffsetY));
				}
				else if(i > 18 && i < 36)
				{
					Power.GeneratePower(new Vector2(roadStartX + i * 30, powerOffsetY));
				}
				else if( i >= 45 && i <= 50 )
				{
					Power.GeneratePower(new Vector2(roadStartX + i*30, Game.OriFloorHeight + 90));
				}
				else if( i > 50)
				{
					Power.GeneratePower(new Vector2(roadStartX + i * 30, powerOffsetY));
				}
					
				/** 
				 * 生成障碍块
				 */
				if (i == 4)
				{
					Game.Instance.World.AddChild(
						new Block{
							Position = new Vector2(roadStartX + i*30, Game.OriFloorHeight)
						});
				}
				else if(i == 16)
				{
					Game.Instance.World.AddChild(
						new Block{
							Position = new Vector2(roadStartX + i*30, Game.OriFloorHeight)
						});
				}
				/**
				 * 生成僵尸墙
				 */
				else if(i == 24)
				{
					// Walls at slots 24 and 30 are only 180 apart and fall inside the ground
					// pickup run of slots 19 to 35. A third wall at slot 63 closes the layout.
					Game.Instance.World.AddChild(
						new EnemyWall{
							Position = new Vector2(roadStartX + i*30, EnemyWall_Y)
						});
				}
				else if( i == 30 )
				{
					Game.Instance.World.AddChild(
						new EnemyWall{
							Position = new Vector2(roadStartX + i*30, EnemyWall_Y)
						});
				}
				else if( i == 45 )
				{
					Game.Instance.World.AddChild(
						new Block{
							Position = new Vector2(roadStartX + i*30, Game.OriFloorHeight)
						});
				}
				else if( i == 63 )
				{
					Game.Instance.World.AddChild(
						new EnemyWall{
							Position = new Vector2(roadStartX + i*30, EnemyWall_Y)
						});
				}
			}
			Game.Instance.map.setCliffNumber(6);
		}
		
		public void enemy5()
		{
			// The ground gaps at slots 3 to 6, 24 to 26 and 44 to 46 hold the blocks at 4, 24 and
			// 44. The walls at slots 14 and 34 sit inside pickup runs.
			float powerOffsetY = Game.OriFloorHeight + 20;
			for (int i = 0 ; i < 64 ; i++)
			{
				if(i < 3)
				{
					Power.GeneratePower(new Vector2(roadStartX + i * 30, powerOffsetY));
				}
				else if(i > 6 && i < 24)
				{
					Power.GeneratePower(new Vector2(roadStartX + i * 30, powerOffsetY));
				}
				else if(i > 26 && i < 44)
				{
					Power.GeneratePower(new Vector2(roadStartX + i * 30, powerOffsetY));
				}
				else if(i > 46 && i < 50)
				{
					Power.GeneratePower(new Vector2(roadStartX + i * 30, powerOffsetY));
				}
				else if( i >= 50 && i <=54)
				{
					// Rising 25 per slot from slot 50 to 54 puts pickups at OriFloorHeight + 45 up
					// to + 145. Slots 55 to 59 stay at + 145, and slots 60 to 63 get none.
					powerOffsetY += 25;
					Power.GeneratePower(new Vector2(roadStartX + i * 30, powerOffsetY));
				}
				else if( i > 54 && i < 60)
				{
					Power.GeneratePower(new Vector2(roadStartX + i * 30, powerOffsetY));
				}
				/**
				 * 生成障碍块
				 */
				if (i == 4)
				{
					Game.Instance.World.AddChild(
						new Block{
							Position = new Vector2(roadStartX + i*30, Game.OriFloorHeight)
						});
				}
				/**
				 * 生成僵尸墙
				 */
				else if(i == 14)
				{
					Game.Instance.World.AddChild(
						new EnemyWall{
							Position = new Vector2(roadStartX + i*30, EnemyWall_Y)
						});
				}
				else if(i == 24)
				{
					Game.Instance.World.AddChild(
						new Block{
							Position = new Vector2(roadStartX + i*30, Game.OriFloorHeight)
						});
				}
				else if( i == 34 )
				{
					Game.Instance.World.AddChild(
						new EnemyWall{
							Position = new Vector2(roadStartX + i*30, EnemyWall_Y)
						});
				}
				else if( i == 44 )
				{
					Game.Instance.World.AddChild(
						new Block{
							Position = new Vector2(roadStartX + i*30, Game.OriFloorHeight)
						});
				}
				else if( i == 54 )
				{
					// The sky road at slot 54 (offset 1620) is placed 70 above the original floor,
					// lower than the top of the pickup climb.
					Game.Instance.World.AddChild(
						new SkyRoad{
							Position = new Vector2(roadStartX + i*30, Game.OriFloorHeight + 70)
						});
				}
				else if( i == 63 )
				{
					Game.Instance.World.AddChild(
						new EnemyWall{
							Position = new Vector2(roadStartX + i*30, EnemyWall_Y)
						});
				}
			}
				
			Game.Instance.map.setCliffNumber(-1);
		}
		
		public void makeEnemy()
		{
			// One draw chooses the layout through cumulative thresholds, so each layout's share is
			// the gap between its bound and the one before it.
			float rand = Game.Instance.Random.NextFloat();

			switch (Game.difficulty) 
			{
			// For a draw spread evenly over 0 to 1, Hell gives enemy1 5%, enemy2 20%, enemy3 30%,
			// enemy4 30% and enemy5 15%. For example, rand 0.6 is above 0.55 and at most 0.85, so
			// it gives enemy4.
			case (int)Game.HardMode.Hell:           
				if (rand <= 0.05f)
				{
					enemy1();
				}
				else if (rand <= 0.25f)
				{
					enemy2();
				}
				else if (rand <= 0.55f)
				{
					enemy3();
				}
				else if (rand <= 0.85f)
				{
					enemy4();
				}
				else
				{
					enemy5();
				}
				break;
			// Hard and every other difficulty use the same thresholds: 10%, 30%, 30%, 20% and 10%
			// for enemy1 to enemy5. For example, rand 0.35 is above 0.1 and at most 0.4, so it
			// gives enemy2.
			case (int)Game.HardMode.Hard:
				if (rand <= 0.1f)
				{
					enemy1();
				}
				else if (rand <= 0.4f)
				{
					enemy2();
				}
				else if (rand <= 0.7f)
				{
					enemy3();
				}
				else if (rand <= 0.9f)
				{
					enemy4();
				}
				else
				{
					enemy5();
				}
				break;
			default:
				if (rand <= 0.1f)
				{
					enemy1();
				}
				else if (rand <= 0.4f)
				{
					enemy2();
				}
				else if (rand <= 0.7f)
				{
					enemy3();
				}
				else if (rand <= 0.9f)
				{
					enemy4();
				}
				else
				{
					enemy5();
				}
				break;
			}
		}
        /// <summary>
        /// Only forwards to GameEntity.Tick; the controller does not move itself.
        /// </summary>
        public override void Tick(float dt)
        {
            base.Tick(dt);
        }
    }
}
