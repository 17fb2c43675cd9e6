/*
 * Pools energy pickups so they are reused rather than created during play. InitializeCache must
 * run first; it fills the static Cache with 64 unscheduled instances. GeneratePower takes one from
 * the front, resets its position, velocity and frame count, schedules its Tick and adds it to the
 * world. Any call to Die, including the one Tick makes past X = -30, puts the pickup back at the
 * front of Cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.Core;

namespace IRunner
{
    public class Power : GameEntity
    {
        /// <summary>
        /// Set only in InitializeCache, to a value from 0 to 63.
        /// </summary>
        public int index;
        public SpriteTile Sprite { get; set; }
        public static LinkedList<Power> Cache { get; set; }
        public static void InitializeCache()
        {
            Cache = new LinkedList<Power>();
            for (int i = 0; i < 64; i++)
            {
                Power p = new Power();
                p.index = i;
                // Pooled instances start unscheduled so they do not tick until GeneratePower
                // schedules them.
                p.UnscheduleAll();
                Cache.AddFirst(p);
            }
        }
        public Power()
        {
            Sprite = Support.SpriteFromFile("/Application/assets/enemy/s_power.png");
            this.AddChild(Sprite);
            
            
            base.CollisionDatas.Add(new EntityCollider.CollisionEntry
            {
                type = EntityCollider.CollisionEntityType.Enemy,
                owner = this,
                collider = Sprite,
                center = () => GameEntity.GetCollisionCenter(Sprite),
                radius = () => 10
            });
        }

        public override void Tick(float dt)
        {
            if (Game.STOP_MOVE) return;

            base.Tick(dt);

            this.Position += Velocity;

            if (this.Position.X < -30)
            {
                this.Die();
            }
        }
        
        public override void Die(Vector2? source = null, float damage = 0)
        {
            base.Die(source, damage);
            // The Contains check, a linear scan of the list, stops a pickup that dies twice from
            // being queued twice.
            if (!Cache.Contains(this))
            {
                Cache.AddFirst(this);
            }
        }
        
        public static void GeneratePower(Vector2 position)
        {
            // When the pool is empty the request is dropped silently, so a layout that needs more
            // than the free pickups shows fewer. If InitializeCache was never called, Cache is
            // null and this line throws.
            if (Cache.Count == 0) return;

            Power p = Cache.First.Value;
            Cache.RemoveFirst();

            p.Position = position;
            // Velocity is set here rather than in the constructor, so each reuse starts moving
            // left at MOVE_SPEED as read at that moment.
            p.Velocity = new Vector2(-Game.MOVE_SPEED, 0);
            p.FrameCount = 0;

            // Clearing old schedules first stops a reused pickup from having Tick registered
            // twice.
            Scheduler.Instance.UnscheduleAll(p);
            Scheduler.Instance.Schedule(p, p.Tick, 0, false, 0);
            Game.Instance.World.AddChild(p);
        }
    }
}
