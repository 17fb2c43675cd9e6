/*
 * Collects collision shapes each frame in one list per entity type and tests every entry against
 * each entry of a different type as overlapping circles. Entries are registered with Add, then
 * Collide runs the pairwise test, calls CollideTo and CollideFrom on the owners of each
 * overlapping pair, and finally empties every list. Entries must therefore be added again before
 * each Collide. Center and radius are read through delegates at test time, so they reflect
 * positions at that moment.
 */
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.Core.Imaging;
using UtilDebug = Sce.PlayStation.Core.Debug;
using Vector2 = Sce.PlayStation.Core.Vector2;

namespace IRunner
{
    public class EntityCollider
    {
        public enum CollisionEntityType
        {
            Player,
            Enemy
        }

        public delegate Vector2 GetCenterDelegate();
        public delegate float GetRadiusDelegate();

        public struct CollisionEntry
        {
            public CollisionEntityType type;
            public GameEntity owner;
            public Node collider;
            public GetCenterDelegate center;
            public GetRadiusDelegate radius;
        }

        /// <summary>
        /// One inner list per CollisionEntityType, indexed by the enum's integer value. The
        /// constructor creates exactly two, matching Player = 0 and Enemy = 1; an enum member
        /// without its own list would make Add index out of range.
        /// </summary>
        private List<List<CollisionEntry>> typed_entries;

        public EntityCollider()
        {
            typed_entries = new List<List<CollisionEntry>>();
            typed_entries.Add(new List<CollisionEntry>());
            typed_entries.Add(new List<CollisionEntry>());
        }

        public void Add(CollisionEntityType type, GameEntity owner, Node collider, GetCenterDelegate center, GetRadiusDelegate radius)
        {
            var entry = new CollisionEntry()
            {
                type = type,
                owner = owner,
                collider = collider,
                center = center,
                radius = radius
            };
            // The type's integer value selects the list, so a Player entry goes to index 0 and an
            // Enemy entry to index 1.
            typed_entries[(int)type].Add(entry);
        }

        public void Add(CollisionEntry entry)
        {
            typed_entries[(int)entry.type].Add(entry);
        }

    	/// <summary>
    	/// Every ordered pair of distinct lists is visited, so with two types an overlap is found
    	/// twice. Player-versus-Enemy calls player.CollideTo(enemy) and enemy.CollideFrom(player);
    	/// Enemy-versus-Player then calls enemy.CollideTo(player) and player.CollideFrom(enemy).
    	/// </summary>
    	public void Collide()
    	{
            foreach (var entries in typed_entries)
            {
                foreach (var other_entries in typed_entries)
                {
                    // Reference comparison that skips testing a list against itself, so entries of
                    // the same type never collide.
                    if (other_entries == entries)
                        continue;
                    for (var i = 0; i < entries.Count; ++i)
                    {
                        var col0 = entries[i];
                        var owner0 = col0.owner;
                        var collider0 = col0.collider;
                        var center0 = col0.center();
                        var radius0 = col0.radius();

                        for (var j = 0; j < other_entries.Count; ++j)
                        {
                            var col1 = other_entries[j];
                            var owner1 = col1.owner;
                            var collider1 = col1.collider;
                            // An owner registered under both types is never tested against itself.
                            if (owner0 == owner1)
                                continue;
                            var center1 = col1.center();
                            var radius1 = col1.radius();

                            var maxdist = radius0 + radius1;

                            // Squared distance is compared with the squared radius sum, so no
                            // square root is needed. For radii 10 and 20, centers 25 apart give
                            // 625 < 900 and collide; centers exactly 30 apart give 900, which is
                            // not less, so touching circles do not collide.
                            var dist = (center1 - center0).LengthSquared();

                            if (dist < (maxdist*maxdist))
                            {
                                owner0.CollideTo(owner1 , collider1);
                                owner1.CollideFrom(owner0, collider0);
                            }
                        }
                    }
                }
            }
            // The lists are emptied after every pass, so nothing carries over to the next frame.
            Clear();
    	}

        public void Clear()
        {
            foreach(var entries in typed_entries)
                entries.Clear();
        }
    }
}
