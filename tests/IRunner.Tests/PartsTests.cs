/*
 * Exercises single parts in-process: the logo scene's timing, Button firing and textures,
 * SpriteBatch draw order, and a physics entity's ticks and collisions. Each test first calls
 * Play.Start or Play.StartRun, so Director, UISystem and Game.Instance exist before any part is
 * built.
 */
using System;
using System.Linq;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Xunit;

namespace IRunner.Tests
{
	public class PartsTests
	{
		/// <summary>
		/// Counts CollideFrom calls, so the test can see one hit per frame.
		/// </summary>
		class Physics : PhysicsGameEntity
		{
			public int hits;
			public override void CollideFrom(GameEntity owner, Node collider) { hits++; }
		}

		/// <summary>
		/// A press and its lift take separate frames because buttons act on the lift.
		/// </summary>
		static void Tap(int x, int y)
		{
			Play.Frames(1, "down " + x + " " + y);
			Play.Frames(1, "up");
		}

		[Fact]
		public void LogoShowsThenGivesWayToTheTitle()
		{
			Game game = Play.Start();
			game.jumpLogoScene();
			Play.Frames(30);
			// Logo by frame 30, declar by about frame 1330 with the scene unchanged, and
			// TitleScene about 250 frames later.
			Assert.Contains(Play.Dump(), line => line.StartsWith("sprite /Application/assets/UI/logo.png"));
			Assert.IsType<LogoScene>(Director.Instance.CurrentScene);
			Play.Frames(1300);
			Assert.Contains(Play.Dump(), line => line.StartsWith("sprite /Application/assets/UI/declar.png"));
			Assert.IsType<LogoScene>(Director.Instance.CurrentScene);
			Play.Frames(250);
			Assert.IsType<TitleScene>(Director.Instance.CurrentScene);
		}

		[Fact]
		public void ButtonsFireOnlyWhenLiftedInsideTheirBounds()
		{
			Game game = Play.Start();
			int fired = 0;
			// The text button gets no position; of the two corner taps exactly one fires it.
			Button text = new Button(game.FontMap) { Action = () => fired++ };
			Tap(0, 544);
			Tap(5, 539);
			Assert.Equal(1, fired);
			TextureInfo normal = new TextureInfo("/Application/assets/UI/continue.png");
			TextureInfo press = new TextureInfo("/Application/assets/UI/continue_press.png");
			Button textured = new Button(normal, press, () => fired += 10);
			// Clearing the text button's action keeps later taps from adding to fired. Of the lift
			// at 50 500 and the tap at 300 500, only one fires the textured button, giving 1 + 10
			// = 11.
			text.Action = null;
			Play.Frames(1, "down 50 500");
			Assert.Same(press, textured.Background.TextureInfo);
			Play.Frames(1, "up");
			Tap(300, 500);
			Assert.Equal(11, fired);
		}

		[Fact]
		public void SpriteBatchDrawsEveryPickupThenEveryWall()
		{
			Play.Start();
			SpriteBatch batch = new SpriteBatch();
			// The wall is registered first, yet both powers draw before it, in registration order.
			// In each line the dumped y equals 544 minus y minus height: 544-100-20=424 and
			// 544-200-100=244.
			batch.Register(Game.SpriteBatchType.EnemyWall, new Vector2(300, 200), new Vector2i(0, 0), false);
			batch.Register(Game.SpriteBatchType.Power, new Vector2(100, 100), new Vector2i(0, 0), false);
			batch.Register(Game.SpriteBatchType.Power, new Vector2(130, 100), new Vector2i(0, 0), true);
			Director.Instance.CurrentScene.AddChild(batch);
			Play.Frames(1);
			// Skips the scene's own sprites up to the first pickup.
			var drawn = Play.Dump().SkipWhile(line => !line.Contains("s_power")).ToList();
			Assert.Equal(new[] {
				"sprite /Application/assets/enemy/s_power.png 100,424 20x20",
				"sprite /Application/assets/enemy/s_power.png 130,424 20x20",
				"sprite /Application/assets/enemy/lv1_wall.png 300,244 110x100" }, drawn.Take(3));
		}

		[Fact]
		public void PhysicsEntityTicksAndRegistersItsColliders()
		{
			Play.StartRun(0);
			Physics entity = new Physics();
			// The entity is never added to the world, yet after three frames both FrameCount and
			// hits are 3.
			entity.CollisionDatas.Add(new EntityCollider.CollisionEntry {
				type = EntityCollider.CollisionEntityType.Enemy, owner = entity, collider = entity,
				center = () => new Vector2(240, 300), radius = () => 80 });
			Play.Frames(3);
			Assert.Equal(3, entity.FrameCount);
			Assert.Equal(3, entity.hits);
		}
	}
}
