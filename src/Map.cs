using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.GameEngine2D;


namespace IRunner
{
    public class Map:Node
    {
        private List<SpriteTile> roadList;
        public float roadWidth;
        public float roadHeight;
        private int cliffNumber;
        private int enemyStartRate;
        private int currentEnemyStartRate;

        /// <summary>
        /// Ten road tiles side by side from x 0, with no gap at the start.
        /// </summary>
        public Map()
        {
            roadList = new List<SpriteTile>();
            for(int i=0;i<10;i++)
            {
                SpriteTile road = Support.SpriteFromFile("/Application/assets/map/road.png");
                roadWidth = road.TextureInfo.TextureSizef.X;
                roadHeight = road.TextureInfo.TextureSizef.Y;
                road.Position = new Vector2(roadWidth*i, 0);
                roadList.Add(road);
                AddChild(road);
            }
            cliffNumber = -1;
            Scheduler.Instance.Schedule(this, Tick, 0, false);
        }

        public void setEnemyStartRate(int enemyStartRate)
        {
            this.enemyStartRate = enemyStartRate;
            currentEnemyStartRate = enemyStartRate;
        }
        /// <summary>
        /// Indices past the last tile become roadList.Count, which no tile index matches, so no gap
        /// is made.
        /// </summary>
        public void setCliffNumber(int number)
        {
            if(number>roadList.Count - 1){number = roadList.Count;}
            cliffNumber = number;
        }
        public void updateCliffNumber()
        {
            
        }
        
        public void Tick(float dt)
        {
            if(Game.STOP_MOVE){
                return;
            }
            // Children are rebuilt each tick so the cliff tile can be left out of the drawn road.
            RemoveAllChildren(true); 
            for(int i=0;i<roadList.Count;i++)
            {
                SpriteTile road = roadList[i];
                road.Position -= new Vector2(Game.MOVE_SPEED, 0);
                // Tiles leaving the left edge move ten tile widths right, keeping any overshoot, so
                // the list is expected to hold ten tiles in a loop.
                if (road.Position.X <= -roadWidth)
                {
                    road.Position += new Vector2(roadWidth*10, 0);
                    
                    if(i==0)
                    {
                        // Tile 0 wrapping marks where the new road segment starts for enemy
                        // placement.
                        Game.Instance.enemyController.setRoadStartX(road.Position.X);
                    }
                }
            
                // The gap tile is not drawn; -1 means no gap.
                if(cliffNumber!= -1 && i==cliffNumber)
                {
                    // While the gap spans x 80–215 around the player, the floor is removed so the
                    // player falls. Elsewhere only the floor it removed is put back, so a sky road's
                    // raised floor stays.
                    if((road.Position.X >= 80) && (road.Position.X <= 215))
                    {
                        Game.FloorHeight = 0;//设置地面高度
                    }else if(Game.FloorHeight == 0)
                    {
                        Game.FloorHeight = Game.OriFloorHeight;
                    }
                    
                }
                else
                {
                    AddChild(road);        
                }
                
            }            

        }
    }
}
