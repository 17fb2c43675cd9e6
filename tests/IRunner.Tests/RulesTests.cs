/*
 * Tests game rules in-process, with the random source fixed where it matters. Covered are the arc
 * pattern's layout, pattern choice by level and random value, and when patterns are built. So are
 * the Power pool's limit, collider distances, gaps and sky roads under the runner, and
 * invincibility. Most tests call the enemy controller, map or Power directly and inspect
 * game.World.
 */
using System;
using System.Linq;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Xunit;

namespace IRunner.Tests
{
	public class RulesTests
	{
		/// <summary>
		/// Returns one fixed value from NextDouble so makeEnemy always takes the same branch.
		/// </summary>
		class FixedRandom : Random
		{
			double value;
			public FixedRandom(double value) { this.value = value; }
			public override double NextDouble() { return value; }
		}

		/// <summary>
		/// Counts how often the collider reports a hit to this owner.
		/// </summary>
		class Probe : GameEntity
		{
			public int hits;
			public override void CollideFrom(GameEntity owner, Node collider) { hits++; }
		}

		[Fact]
		public void ArcPatternPlacesPickupsBlockAndWall()
		{
			Game game = Play.StartRun(0);
			game.enemyController.setRoadStartX(1000);
			game.enemyController.enemy2();
			// Sorting by x lets indexes follow the arc. With the road start at 1000, the block
			// sits 300 and the wall 840 beyond it.
			var powers = game.World.Children.OfType<Power>().OrderBy(p => p.Position.X).ToList();
			Assert.Equal(32, powers.Count);
			Assert.Equal(new Vector2(1000, 152), powers[0].Position);
			Assert.Equal(new Vector2(1270, 177), powers[9].Position);
			Assert.Equal(new Vector2(1480, 352), powers[16].Position);
			Assert.Equal(new Vector2(1780, 152), powers[26].Position);
			Assert.Equal(new Vector2(1300, 132), game.World.Children.OfType<Block>().Single().Position);
			Assert.Equal(new Vector2(1840, 195), game.World.Children.OfType<EnemyWall>().Single().Position);
		}

		[Fact]
		public void PatternChoiceFollowsTheLevel()
		{
			Game game = Play.StartRun(0);
			// At level 0, 0.87 yields no sky road, but Hell yields one. After clearing, 0.07 in
			// Hell yields a block, and at Easy the same value adds no second block.
			game.Random = new FixedRandom(0.87);
			game.enemyController.makeEnemy();
			Assert.Empty(game.World.Children.OfType<SkyRoad>());
			Game.difficulty = (int)Game.HardMode.Hell;
			game.enemyController.makeEnemy();
			Assert.Single(game.World.Children.OfType<SkyRoad>());
			game.World.RemoveAllChildren(true);
			game.Random = new FixedRandom(0.07);
			game.enemyController.makeEnemy();
			Assert.Single(game.World.Children.OfType<Block>());
			Game.difficulty = (int)Game.HardMode.Easy;
			game.enemyController.makeEnemy();
			Assert.Single(game.World.Children.OfType<Block>());
		}

		[Fact]
		public void PatternIsBuiltEverySecondRoadStartFromThePreviousOne()
		{
			Game game = Play.StartRun(0);
			game.Random = new FixedRandom(0.05);
			// The first road start builds nothing. The second builds a pattern whose leftmost
			// child is at the previous start, 500, and 40 children remain after the third call.
			game.enemyController.setRoadStartX(500);
			Assert.Empty(game.World.Children);
			game.enemyController.setRoadStartX(900);
			Assert.Equal(500, game.World.Children.Min(child => child.Position.X));
			game.enemyController.setRoadStartX(900);
			Assert.Equal(40, game.World.Children.Count);
		}

		[Fact]
		public void PowerPoolRunsOutAndTakesEachPickupBackOnce()
		{
			Game game = Play.StartRun(0);
			// The pool holds 64, so the 65th request places nothing. A second Die on the same
			// pickup neither re-pools it nor removes more, leaving 1 in the pool and 63 in the
			// world.
			for (int i = 0; i < 65; i++)
				Power.GeneratePower(new Vector2(i * 30, 152));
			Assert.Equal(64, game.World.Children.Count);
			Assert.Empty(Power.Cache);
			Power power = (Power)game.World.Children[0];
			power.Die();
			power.Die();
			Assert.Single(Power.Cache);
			Assert.Equal(63, game.World.Children.Count);
		}

		[Fact]
		public void ColliderHitsWithinTheRadiiOncePerPassAndNeverTheSameOwner()
		{
			Play.StartRun(0);
			EntityCollider collider = new EntityCollider();
			Probe runner = new Probe();
			Probe near = new Probe();
			Probe far = new Probe();
			// The runner is registered as Player and Enemy, but a pair with the same owner never
			// counts.
			collider.Add(EntityCollider.CollisionEntityType.Player, runner, runner, () => Vector2.Zero, () => 10);
			collider.Add(EntityCollider.CollisionEntityType.Enemy, runner, runner, () => Vector2.Zero, () => 10);
			// near at 29.9 is under 10+20 and hits, while far at exactly 30 does not. Even after
			// two Collide passes, each count stays 1.
			collider.Add(EntityCollider.CollisionEntityType.Enemy, near, near, () => new Vector2(29.9f, 0), () => 20);
			collider.Add(EntityCollider.CollisionEntityType.Enemy, far, far, () => new Vector2(30, 0), () => 20);
			collider.Collide();
			collider.Collide();
			Assert.Equal(1, runner.hits);
			Assert.Equal(1, near.hits);
			Assert.Equal(0, far.hits);
		}

		[Fact]
		public void GapRemovesTheFloorOnlyUnderTheRunner()
		{
			Game game = Play.StartRun(0);
			// A gap at number 12 leaves all 10 road tiles. At number 2, FloorHeight keeps
			// OriFloorHeight for one frame, then one tile is gone and the floor is 0.
			game.map.setCliffNumber(12);
			Play.Frames(1);
			Assert.Equal(10, Play.X(Play.Dump(), "road.png").Length);
			game.map.setCliffNumber(2);
			Play.Frames(1);
			Assert.Equal(Game.OriFloorHeight, Game.FloorHeight);
			Assert.Equal(9, Play.X(Play.Dump(), "road.png").Length);
			Assert.Equal(0, Game.FloorHeight);
		}

		[Fact]
		public void SkyRoadHoldsTheRunnerWhileUnderItThoughAnotherSkyRoadAndAGapAreOut()
		{
			Game game = Play.StartRun(0);
			game.map.setCliffNumber(6);
			// The runner is airborne just under a sky road at 192,202. After 12 frames it stands
			// at 220, the floor then, despite a second sky road and a gap being out; 3 frames
			// later the floor reverts.
			game.Player.Position = new Vector2(200, 240);
			game.Player.AirborneTime = 0.1f;
			game.World.AddChild(new SkyRoad { Position = new Vector2(192, 202) });
			game.World.AddChild(new SkyRoad { Position = new Vector2(1000, 202) });
			Play.Frames(12);
			Assert.Equal(220, Game.FloorHeight);
			Assert.Equal(220, game.Player.Position.Y);
			Play.Frames(3);
			Assert.Equal(Game.OriFloorHeight, Game.FloorHeight);
		}

		[Fact]
		public void InvincibleRunnerIgnoresHazards()
		{
			Game game = Play.StartRun(0);
			// A block in the runner's path costs nothing while InvincibleTime is set; lives stay
			// 2.
			game.Player.InvincibleTime = 1;
			game.World.AddChild(new Block { Position = new Vector2(250, Game.OriFloorHeight) });
			Play.Frames(10);
			Assert.Equal(2, game.ui.life);
		}
	}
}
