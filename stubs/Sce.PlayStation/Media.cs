// Stand-in for the SDK's graphics context, textures, fonts and audio: textures read their size
// from the PNG file, fonts and sounds only check that their file is there, and playing prints.
using System;
using System.IO;
using Sce.PlayStation.Core.Environment;

namespace Sce.PlayStation.Core.Graphics
{
	public class GraphicsContext
	{
		public void SwapBuffers()
		{
		}
	}

	public class Texture2D
	{
		public string FileName { get; private set; }
		public int Width { get; private set; }
		public int Height { get; private set; }

		public Texture2D(string fileName, bool mipmap)
		{
			// Only the width and height are read, from the first 24 bytes, and mipmap is ignored;
			// the SDK's Texture2D loads the whole image.
			byte[] header = new byte[24];
			using (FileStream stream = File.OpenRead(Device.FilePath(fileName)))
			{
				stream.ReadExactly(header, 0, 24);
			}
			FileName = fileName;
			Width = header[16] << 24 | header[17] << 16 | header[18] << 8 | header[19];
			Height = header[20] << 24 | header[21] << 16 | header[22] << 8 | header[23];
		}

		internal Texture2D(int width, int height)
		{
			Width = width;
			Height = height;
		}
	}
}

namespace Sce.PlayStation.Core.Imaging
{
	public enum FontStyle
	{
		Regular,
		Bold
	}

	public class Font
	{
		public Font(string fileName, int size, FontStyle style)
		{
			Device.FilePath(fileName);
		}
	}
}

namespace Sce.PlayStation.Core.Audio
{
	public class Sound
	{
		string fileName;

		public Sound(string fileName)
		{
			Device.FilePath(fileName);
			this.fileName = fileName;
		}

		public SoundPlayer CreatePlayer()
		{
			return new SoundPlayer(fileName);
		}
	}

	public class SoundPlayer
	{
		string fileName;

		internal SoundPlayer(string fileName)
		{
			this.fileName = fileName;
		}

		public void Play()
		{
			Console.WriteLine("sound " + fileName);
		}
	}

	public class Bgm
	{
		string fileName;

		public Bgm(string fileName)
		{
			Device.FilePath(fileName);
			this.fileName = fileName;
		}

		public BgmPlayer CreatePlayer()
		{
			return new BgmPlayer(fileName);
		}
	}

	public class BgmPlayer
	{
		string fileName;

		/// <summary>
		/// Loop is stored but does nothing here, since Play only prints a line. In the SDK a
		/// looping player starts the music again when it ends.
		/// </summary>
		public bool Loop { get; set; }

		internal BgmPlayer(string fileName)
		{
			this.fileName = fileName;
		}

		public void Play()
		{
			Console.WriteLine("music " + fileName);
		}

		public void Stop()
		{
			Console.WriteLine("music stop");
		}
	}
}
