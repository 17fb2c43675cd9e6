using System;
using System.Collections.Generic;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace IRunner
{
	/// <summary>
	/// Helpers shared by the game: sprites from files, tile animations, sound and music.
	/// </summary>
	public static class Support
	{
		private static Dictionary<string, TextureInfo> textures = new Dictionary<string, TextureInfo>();

		public static float NextFloat(this Random random)
		{
			return (float)random.NextDouble();
		}

		public static SpriteTile SpriteFromFile(string filename)
		{
			return TiledSpriteFromFile(filename, 1, 1);
		}

		/// <summary>
		/// A sprite showing one tile of a sheet of columns by rows tiles, sized to that tile.
		/// </summary>
		public static SpriteTile TiledSpriteFromFile(string filename, int columns, int rows)
		{
			TextureInfo info = PrecacheTiledSprite(filename, columns, rows);
			SpriteTile sprite = new SpriteTile(info);
			sprite.Quad.S = info.TileSizeInPixelsf;
			return sprite;
		}

		/// <summary>
		/// Loads a sheet once; later sprites of the same sheet share it.
		/// </summary>
		public static TextureInfo PrecacheTiledSprite(string filename, int columns, int rows)
		{
			string key = filename + "#" + columns + "x" + rows;
			if (!textures.ContainsKey(key))
			{
				textures[key] = new TextureInfo(new Texture2D(filename, false), new Vector2i(columns, rows));
			}
			return textures[key];
		}

		/// <summary>
		/// Shows the tiles from first up to end (not included) over duration seconds; without loop it
		/// stops on the last one.
		/// </summary>
		public class AnimationAction : ActionBase
		{
			private SpriteTile sprite;
			private int first;
			private int count;
			private float duration;
			private bool loop;
			private float time;

			public AnimationAction(SpriteTile sprite, int first, int end, float duration, bool loop)
			{
				this.sprite = sprite;
				this.first = first;
				this.count = end - first;
				this.duration = duration;
				this.loop = loop;
			}

			public void Reset()
			{
				time = 0;
				sprite.TileIndex1D = first;
			}

			public override void Update(float dt)
			{
				time += dt;
				int frame = (int)(time / duration * count);
				if (loop)
				{
					frame %= count;
				}
				else if (frame >= count)
				{
					frame = count - 1;
					Stop();
				}
				sprite.TileIndex1D = first + frame;
			}
		}

		public class SoundSystem
		{
			public static readonly SoundSystem Instance = new SoundSystem();

			public void Play(string filename)
			{
				new Sound("/Application/assets/sound/" + filename).CreatePlayer().Play();
			}
		}

		public class MusicSystem
		{
			public static readonly MusicSystem Instance = new MusicSystem();
			private BgmPlayer player;

			public void Play(string filename)
			{
				player = new Bgm("/Application/assets/sound/" + filename).CreatePlayer();
				player.Loop = true;
				player.Play();
			}

			public void StopAll()
			{
				if (player != null)
				{
					player.Stop();
				}
			}
		}
	}
}
