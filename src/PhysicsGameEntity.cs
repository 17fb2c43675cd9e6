/*
 * Game entity carrying air and ground friction and an airborne time. Each tick runs the base tick
 * and then refreshes its transform.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;

namespace IRunner
{
    public class PhysicsGameEntity : GameEntity
    {
        public Vector2 AirFriction = Vector2.One;
        public Vector2 GroundFriction = Vector2.One;

        public float AirborneTime = 0.15f;
        
        public override void Tick(float dt)
        {
            base.Tick(dt);
            GetTransform();
        }
    }
}
