// Stand-in for the SDK's Sce.PlayStation.HighLevel.UI: one scene of widgets in the toolkit's own
// top-left pixel coordinates. Render records one line for each button and image box, and
// a button fires when a touch is lifted inside it.
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;

namespace Sce.PlayStation.HighLevel.UI
{
	public static class UISystem
	{
		static Scene scene;

		public static void Initialize(GraphicsContext context)
		{
			scene = null;
		}

		public static void SetScene(Scene newScene, object transition)
		{
			// transition is ignored and the new scene is shown at once; the SDK can animate the
			// change with it.
			scene = newScene;
		}

		public static void Update(List<TouchData> data)
		{
			foreach (TouchData touch in data)
			{
				if (touch.Status != TouchStatus.Up || scene == null)
				{
					continue;
				}
				// Only the point where the touch is lifted counts, not where it went down. The
				// SDK's button fires only for a touch that was pressed on it and then released on
				// it.
				Button button = scene.RootWidget.Hit((touch.X + 0.5f) * Device.ScreenWidth, (touch.Y + 0.5f) * Device.ScreenHeight);
				if (button != null)
				{
					button.Fire();
				}
			}
		}

		public static void Render()
		{
			if (scene != null)
			{
				scene.RootWidget.Render(0, 0);
			}
		}
	}

	public class Scene
	{
		public Widget RootWidget { get; private set; }

		public Scene()
		{
			RootWidget = new Panel();
		}
	}

	public class Widget
	{
		public float X { get; private set; }
		public float Y { get; private set; }
		public float Width { get; private set; }
		public float Height { get; private set; }
		public List<Widget> Children = new List<Widget>();

		public void SetSize(float width, float height)
		{
			Width = width;
			Height = height;
		}

		public void SetPosition(float x, float y)
		{
			X = x;
			Y = y;
		}

		public void AddChildLast(Widget child)
		{
			Children.Add(child);
		}

		public void RemoveChild(Widget child)
		{
			Children.Remove(child);
		}

		/// <summary>
		/// The topmost button under a point given in the parent's coordinates.
		/// </summary>
		internal virtual Button Hit(float x, float y)
		{
			for (int i = Children.Count - 1; i >= 0; i--)
			{
				Button button = Children[i].Hit(x - X, y - Y);
				if (button != null)
				{
					return button;
				}
			}
			return null;
		}

		internal void Render(float x, float y)
		{
			string line = Describe();
			if (line != null)
			{
				Device.Drawn.Add("widget " + GetType().Name + " " + line + " " + Device.Number(x + X) + "," + Device.Number(y + Y) + " " + Device.Number(Width) + "x" + Device.Number(Height));
			}
			foreach (Widget child in Children.ToArray())
			{
				child.Render(x + X, y + Y);
			}
		}

		internal virtual string Describe()
		{
			return null;
		}
	}

	public class Panel : Widget
	{
	}

	public class ImageAsset
	{
		public Texture2D Texture { get; private set; }

		public ImageAsset(Texture2D texture)
		{
			Texture = texture;
		}
	}

	public class ImageBox : Widget
	{
		public ImageAsset Image;

		internal override string Describe()
		{
			return Image.Texture.FileName;
		}
	}

	public class Button : Widget
	{
		public string Text;
		public UIFont TextFont;
		public UIColor BackgroundFilterColor;
		public event EventHandler ButtonAction;

		internal override Button Hit(float x, float y)
		{
			return x >= X && x <= X + Width && y >= Y && y <= Y + Height ? this : null;
		}

		internal void Fire()
		{
			if (ButtonAction != null)
			{
				ButtonAction(this, EventArgs.Empty);
			}
		}

		internal override string Describe()
		{
			return "\"" + Text + "\"";
		}
	}

	public class UIFont
	{
		Font font;

		public UIFont(string fileName, int size, FontStyle style)
		{
			font = new Font(fileName, size, style);
		}

		public Font GetFont()
		{
			return font;
		}
	}

	public struct UIColor
	{
		public float R;
		public float G;
		public float B;
		public float A;

		public UIColor(float r, float g, float b, float a)
		{
			R = r;
			G = g;
			B = b;
			A = a;
		}
	}
}
