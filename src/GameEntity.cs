using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace IRunner
{
	/// <summary>
	/// Base of everything that takes part in a run. Its Tick is scheduled when it is created and
	/// registers its colliders for the frame; it moves nothing, each subclass moves itself by
	/// Velocity.
	/// </summary>
	public class GameEntity : Node
	{
		public List<EntityCollider.CollisionEntry> CollisionDatas = new List<EntityCollider.CollisionEntry>();
		public Vector2 Velocity;
		public int FrameCount;
		public float InvincibleTime;

		public GameEntity()
		{
			Scheduler.Instance.Schedule(this, Tick, 0, false);
		}

		public virtual void Tick(float dt)
		{
			FrameCount++;
			InvincibleTime = FMath.Max(InvincibleTime - dt, 0);
			foreach (EntityCollider.CollisionEntry entry in CollisionDatas)
			{
				Game.Instance.Collider.Add(entry);
			}
		}

		public virtual void CollideTo(GameEntity owner, Node collider)
		{
		}

		public virtual void CollideFrom(GameEntity owner, Node collider)
		{
		}

		/// <summary>
		/// Takes the entity out of its parent and stops its schedules; a second call does nothing.
		/// </summary>
		public virtual void Die(Vector2? source = null, float damage = 0)
		{
			if (Parent != null)
			{
				Parent.RemoveChild(this, true);
			}
		}

		public static Vector2 GetCollisionCenter(Node node)
		{
			Bounds2 bounds = new Bounds2();
			node.GetlContentLocalBounds(ref bounds);
			return node.LocalToWorld(bounds.Center);
		}
	}
}
