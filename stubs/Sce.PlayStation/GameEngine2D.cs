// Stand-in for the SDK's Sce.PlayStation.HighLevel.GameEngine2D: a scene tree, a scheduler for
// functions and actions, and a renderer that records one line for each sprite and label drawn.
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace Sce.PlayStation.HighLevel.GameEngine2D
{
	public delegate void DSchedulerFunc(float dt);

	public delegate float DTween(float x);

	public class GraphicsContextAlpha
	{
		public GraphicsContext Context { get; internal set; }
		public TextureInfo WhiteTextureInfo { get; internal set; }

		public void SetBlendMode(BlendMode mode)
		{
		}
	}

	public class Director
	{
		public static Director Instance { get; private set; }

		public GraphicsContextAlpha GL { get; private set; }
		public Scene CurrentScene { get; private set; }
		public bool IsPaused { get; private set; }

		/// <summary>
		/// Starts a new director with an empty scheduler.
		/// </summary>
		public static void Initialize(int spritesCapacity, int drawHelpersCapacity, GraphicsContext context)
		{
			Scheduler.Instance = new Scheduler();
			Instance = new Director();
			Instance.GL = new GraphicsContextAlpha { Context = context, WhiteTextureInfo = new TextureInfo(new Texture2D(1, 1), new Vector2i(1, 1)) };
		}

		public void RunWithScene(Scene scene, bool manualLoop)
		{
			ReplaceScene(scene);
		}

		/// <summary>
		/// The scene runs at once; a transition hands over to its next scene at once.
		/// </summary>
		public void ReplaceScene(Scene scene)
		{
			// A cross-fade is skipped: its next scene takes over in the same call, and Duration
			// and Tween are ignored. The SDK fades from the old scene to the new one over
			// Duration.
			TransitionCrossFade transition = scene as TransitionCrossFade;
			if (transition != null)
			{
				scene = transition.NextScene;
			}
			Scene old = CurrentScene;
			CurrentScene = scene;
			if (old != null)
			{
				old.OnExit();
			}
			scene.OnEnter();
		}

		public void Pause()
		{
			IsPaused = true;
		}

		public void Resume()
		{
			IsPaused = false;
		}

		public void Update()
		{
			Input2.Update(Touch.GetData(0));
			if (!IsPaused)
			{
				Scheduler.Instance.Update(1.0f / 60);
			}
		}

		public void Render()
		{
			Device.Drawn.Clear();
			if (CurrentScene != null)
			{
				CurrentScene.Visit();
			}
		}

		public void PostSwap()
		{
		}
	}

	/// <summary>
	/// Runs scheduled functions and actions each frame in the order they came. What is scheduled or
	/// removed while it runs takes effect safely: new entries start on the next frame.
	/// </summary>
	public class Scheduler
	{
		class Entry
		{
			public Node Target;
			public DSchedulerFunc Func;
			public ActionBase Action;
			public bool Paused;
			public bool Removed;
		}

		public static Scheduler Instance { get; internal set; }

		List<Entry> entries = new List<Entry>();

		public void Schedule(Node target, DSchedulerFunc func, float interval, bool paused, int priority = 0)
		{
			// interval and priority are ignored, so each function runs every unpaused frame in the
			// order it was scheduled. The SDK calls a function once per interval and orders
			// entries by priority.
			entries.Add(new Entry { Target = target, Func = func, Paused = paused });
		}

		public void UnscheduleAll(Node target)
		{
			Remove(target, false);
		}

		internal void RunAction(Node target, ActionBase action)
		{
			entries.Add(new Entry { Target = target, Action = action });
		}

		internal void StopActions(Node target)
		{
			Remove(target, true);
		}

		void Remove(Node target, bool actions)
		{
			foreach (Entry entry in entries)
			{
				if (entry.Target == target && (entry.Action != null) == actions)
				{
					entry.Removed = true;
					if (actions)
					{
						entry.Action.Stop();
					}
				}
			}
			entries.RemoveAll(entry => entry.Removed);
		}

		internal void SetPaused(Node target, bool paused)
		{
			foreach (Entry entry in entries)
			{
				if (entry.Target == target)
				{
					entry.Paused = paused;
				}
			}
		}

		internal void Update(float dt)
		{
			foreach (Entry entry in entries.ToArray())
			{
				if (entry.Removed || entry.Paused)
				{
					continue;
				}
				if (entry.Action == null)
				{
					entry.Func(dt);
				}
				else
				{
					entry.Action.Update(dt);
					entry.Removed = !entry.Action.IsRunning;
				}
			}
			entries.RemoveAll(entry => entry.Removed);
		}
	}

	public class Node
	{
		public Vector2 Position;
		public Vector2 Scale = Vector2.One;
		public Vector2 Pivot;
		public bool Visible = true;
		public List<Node> Children = new List<Node>();
		public event Action AdHocDraw;

		public Node Parent { get; private set; }
		public bool IsRunning { get; private set; }

		public void AddChild(Node child)
		{
			child.Parent = this;
			Children.Add(child);
			if (IsRunning)
			{
				child.OnEnter();
			}
		}

		public void RemoveChild(Node child, bool doCleanup)
		{
			if (!Children.Remove(child))
			{
				return;
			}
			if (child.IsRunning)
			{
				child.OnExit();
			}
			if (doCleanup)
			{
				child.Cleanup();
			}
			child.Parent = null;
		}

		public void RemoveAllChildren(bool doCleanup)
		{
			foreach (Node child in Children.ToArray())
			{
				RemoveChild(child, doCleanup);
			}
		}

		/// <summary>
		/// Stops this node's and all its children's schedules and actions.
		/// </summary>
		public void Cleanup()
		{
			UnscheduleAll();
			StopAllActions();
			foreach (Node child in Children.ToArray())
			{
				child.Cleanup();
			}
		}

		public void Schedule(DSchedulerFunc func, int priority = 0)
		{
			Scheduler.Instance.Schedule(this, func, 0, false, priority);
		}

		public void UnscheduleAll()
		{
			Scheduler.Instance.UnscheduleAll(this);
		}

		public void RunAction(ActionBase action)
		{
			action.Target = this;
			action.Run();
			Scheduler.Instance.RunAction(this, action);
		}

		public void StopAllActions()
		{
			Scheduler.Instance.StopActions(this);
		}

		public virtual void OnEnter()
		{
			IsRunning = true;
			Scheduler.Instance.SetPaused(this, false);
			foreach (Node child in Children.ToArray())
			{
				child.OnEnter();
			}
		}

		public virtual void OnExit()
		{
			foreach (Node child in Children.ToArray())
			{
				child.OnExit();
			}
			Scheduler.Instance.SetPaused(this, true);
			IsRunning = false;
		}

		public Matrix3 GetTransform()
		{
			// Pivot takes no part here, unlike the SDK's Node, which also rotates and scales about
			// its Pivot.
			return new Matrix3 { Scale = Scale, Translation = Position };
		}

		Matrix3 GetWorldTransform()
		{
			Matrix3 transform = GetTransform();
			for (Node node = Parent; node != null; node = node.Parent)
			{
				transform = node.GetTransform().Multiply(transform);
			}
			return transform;
		}

		public Vector2 LocalToWorld(Vector2 local)
		{
			return GetWorldTransform().TransformPoint(local);
		}

		public Vector2 WorldToLocal(Vector2 world)
		{
			return GetWorldTransform().InverseTransformPoint(world);
		}

		public virtual bool GetlContentLocalBounds(ref Bounds2 bounds)
		{
			return false;
		}

		public bool IsWorldPointInsideContentLocalBounds(Vector2 world)
		{
			Bounds2 bounds = new Bounds2();
			return GetlContentLocalBounds(ref bounds) && bounds.IsInside(WorldToLocal(world));
		}

		/// <summary>
		/// The touch in the running scene camera's world units.
		/// </summary>
		public Vector2 GetTouchPos(int nth = 0, bool prev = false)
		{
			return Director.Instance.CurrentScene.Camera.NormalizedToWorld(Input2.Touch00.Pos);
		}

		public virtual void Draw()
		{
		}

		internal void Visit()
		{
			if (!Visible)
			{
				return;
			}
			Draw();
			if (AdHocDraw != null)
			{
				AdHocDraw();
			}
			foreach (Node child in Children.ToArray())
			{
				child.Visit();
			}
		}

		/// <summary>
		/// A local point as screen pixels from the top-left corner.
		/// </summary>
		internal Vector2 LocalToScreen(Vector2 local)
		{
			return Director.Instance.CurrentScene.Camera.WorldToScreen(LocalToWorld(local));
		}
	}

	public class Scene : Node
	{
		bool disposeOnExit;

		public Camera2D Camera { get; private set; }

		public Scene()
		{
			Camera = new Camera2D();
		}

		public void RegisterDisposeOnExitRecursive()
		{
			disposeOnExit = true;
		}

		public override void OnExit()
		{
			base.OnExit();
			if (disposeOnExit)
			{
				Cleanup();
			}
		}
	}

	public class TransitionCrossFade : Scene
	{
		public Scene NextScene { get; private set; }
		public float Duration;
		public DTween Tween;

		public TransitionCrossFade(Scene nextScene)
		{
			NextScene = nextScene;
		}
	}

	public class Camera2D
	{
		Vector2 center = new Vector2(Device.ScreenWidth / 2, Device.ScreenHeight / 2);
		float height = Device.ScreenHeight;

		float Width
		{
			get { return height * Device.ScreenWidth / Device.ScreenHeight; }
		}

		public void SetViewFromHeightAndCenter(float height, Vector2 center)
		{
			this.height = height;
			this.center = center;
		}

		/// <summary>
		/// From -1..1 across the screen, y up, to world units.
		/// </summary>
		public Vector2 NormalizedToWorld(Vector2 point)
		{
			return center + point * new Vector2(Width / 2, height / 2);
		}

		internal Vector2 WorldToScreen(Vector2 world)
		{
			return new Vector2((world.X - center.X) / Width + 0.5f, (center.Y - world.Y) / height + 0.5f) * new Vector2(Device.ScreenWidth, Device.ScreenHeight);
		}
	}

	public static class Input2
	{
		public class TouchState
		{
			public bool Down;
			public bool Press;
			public bool Release;
			/// <summary>
			/// From -1..1 across the screen, y up.
			/// </summary>
			public Vector2 Pos;
		}

		public static TouchState Touch00 = new TouchState();

		internal static void Update(List<TouchData> data)
		{
			Touch00 = new TouchState();
			if (data.Count > 0)
			{
				Touch00.Down = data[0].Status == TouchStatus.Down || data[0].Status == TouchStatus.Move;
				Touch00.Press = data[0].Status == TouchStatus.Down;
				Touch00.Release = data[0].Status == TouchStatus.Up;
				Touch00.Pos = new Vector2(data[0].X * 2, -data[0].Y * 2);
			}
		}
	}

	public class TextureInfo
	{
		public Texture2D Texture { get; private set; }
		public Vector2i NumTiles { get; private set; }

		public TextureInfo(string fileName) : this(new Texture2D(fileName, false), new Vector2i(1, 1))
		{
		}

		public TextureInfo(Texture2D texture, Vector2i numTiles)
		{
			Texture = texture;
			NumTiles = numTiles;
		}

		public Vector2 TextureSizef
		{
			get { return new Vector2(Texture.Width, Texture.Height); }
		}

		public Vector2 TileSizeInPixelsf
		{
			get { return TextureSizef / new Vector2(NumTiles.X, NumTiles.Y); }
		}
	}

	public class FontMap
	{
		/// <summary>
		/// The font and charset size are ignored and no glyph texture is built. The SDK renders the
		/// characters into a texture that labels draw from.
		/// </summary>
		public FontMap(Font font, int charsetSize)
		{
		}
	}

	public class SpriteBase : Node
	{
		public TextureInfo TextureInfo;
		public TRS Quad;
		public Vector4 Color = Colors.White;
		public BlendMode BlendMode;
		public bool FlipU;

		public Vector2 Size
		{
			get { return Quad.S; }
			set { Quad.S = value; }
		}

		public override bool GetlContentLocalBounds(ref Bounds2 bounds)
		{
			bounds = new Bounds2(Quad.T, Quad.T + Quad.S);
			return true;
		}

		/// <summary>
		/// Records the quad's box in screen pixels: its top-left corner and its size.
		/// </summary>
		public override void Draw()
		{
			// Colour, blend mode, FlipU and tile index leave no trace in the recorded line; the
			// SDK draws the chosen tile with them.
			Vector2 a = LocalToScreen(Quad.T);
			Vector2 b = LocalToScreen(Quad.T + Quad.S);
			Device.Drawn.Add("sprite " + (TextureInfo.Texture.FileName ?? "white") + " " + Device.Number(System.Math.Min(a.X, b.X)) + "," + Device.Number(System.Math.Min(a.Y, b.Y))
				+ " " + Device.Number(System.Math.Abs(b.X - a.X)) + "x" + Device.Number(System.Math.Abs(b.Y - a.Y)));
		}
	}

	public class SpriteTile : SpriteBase
	{
		/// <summary>
		/// These are two separate fields here, and setting one leaves the other as it was. In the
		/// SDK both name the same tile, and setting either one moves the sprite to it.
		/// </summary>
		public int TileIndex1D;
		public Vector2i TileIndex2D;

		public SpriteTile(TextureInfo textureInfo)
		{
			TextureInfo = textureInfo;
		}
	}

	public class SpriteUV : SpriteBase
	{
	}

	public class Label : Node
	{
		public string Text;
		public FontMap FontMap;
		public Vector4 Color = Colors.White;
		public BlendMode BlendMode;
		public Vector2 AnchorPoint;

		public override void Draw()
		{
			Vector2 at = LocalToScreen(Vector2.Zero);
			Device.Drawn.Add("label \"" + Text + "\" " + Device.Number(at.X) + "," + Device.Number(at.Y));
		}
	}

	public class ActionBase
	{
		public Node Target { get; internal set; }
		public bool IsRunning { get; private set; }

		public virtual void Run()
		{
			IsRunning = true;
		}

		public virtual void Stop()
		{
			IsRunning = false;
		}

		public virtual void Update(float dt)
		{
		}
	}

	/// <summary>
	/// Finishes after its duration, then sets its end value.
	/// </summary>
	public class ActionWithDuration : ActionBase
	{
		public float Duration;
		float elapsed;

		public override void Run()
		{
			base.Run();
			elapsed = 0;
		}

		public override void Update(float dt)
		{
			// Nothing changes before the end: the end value is set in one step once Duration has
			// passed. The SDK's ScaleTo and TintTo move toward their end value on each frame.
			elapsed += dt;
			if (elapsed >= Duration)
			{
				Finish();
				Stop();
			}
		}

		protected virtual void Finish()
		{
		}
	}

	public class ScaleTo : ActionWithDuration
	{
		Vector2 scale;

		public ScaleTo(Vector2 scale, float duration)
		{
			this.scale = scale;
			Duration = duration;
		}

		protected override void Finish()
		{
			Target.Scale = scale;
		}
	}

	public class TintTo : ActionWithDuration
	{
		Vector4 color;

		public TintTo(Vector4 color, float duration)
		{
			this.color = color;
			Duration = duration;
		}

		protected override void Finish()
		{
			((SpriteBase)Target).Color = color;
		}
	}

	public class CallFunc : ActionBase
	{
		Action func;

		public CallFunc(Action func)
		{
			this.func = func;
		}

		public override void Run()
		{
			func();
		}
	}

	/// <summary>
	/// Runs its actions one after another on its own target.
	/// </summary>
	public class Sequence : ActionBase
	{
		List<ActionBase> actions = new List<ActionBase>();
		int index;

		public void Add(ActionBase action)
		{
			actions.Add(action);
		}

		public override void Run()
		{
			base.Run();
			index = 0;
			RunCurrent();
		}

		void RunCurrent()
		{
			for (; index < actions.Count; index++)
			{
				actions[index].Target = Target;
				actions[index].Run();
				if (actions[index].IsRunning)
				{
					return;
				}
			}
			Stop();
		}

		public override void Update(float dt)
		{
			actions[index].Update(dt);
			if (!actions[index].IsRunning)
			{
				index++;
				RunCurrent();
			}
		}
	}
}
