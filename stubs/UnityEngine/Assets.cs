// Stand-in for Unity's assets (Material, Shader, Mesh, Texture, Texture2D): plain holders of the
// values set on them; nothing is drawn; not the engine.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		public Texture mainTexture;
		public Shader shader;
		public Color color = Color.white;
		public Material()
		{
		}
	}

	public class Shader : Object
	{
		private static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

		/// <summary>
		/// The shader of that name (the same object for the same name).
		/// </summary>
		public static Shader Find(string name)
		{
			if (name is null)
			{
				return null;
			}
			lock (shaders)
			{
				Shader s;
				if (!shaders.TryGetValue(name, out s))
				{
					s = new Shader();
					s.name = name;
					shaders[name] = s;
				}
				return s;
			}
		}

		public static void WarmupAllShaders()
		{
		}
	}

	public class Mesh : Object
	{
	}

	public class Texture : Object
	{
		private int textureWidth;
		private int textureHeight;

		public virtual int width
		{
			get
			{
				return textureWidth;
			}
			set
			{
				textureWidth = value;
			}
		}

		public virtual int height
		{
			get
			{
				return textureHeight;
			}
			set
			{
				textureHeight = value;
			}
		}
	}

	public class Texture2D : Texture
	{
		private readonly Color[] pixels;
		private readonly int w;
		private readonly int h;

		public Texture2D(int width, int height)
		{
			w = System.Math.Max(0, width);
			h = System.Math.Max(0, height);
			pixels = new Color[w * h];
			base.width = w;
			base.height = h;
		}

		public override int width
		{
			get
			{
				return w;
			}
			set
			{
			}
		}

		public override int height
		{
			get
			{
				return h;
			}
			set
			{
			}
		}

		/// <summary>
		/// Coordinates outside the texture are clamped to its edge, so SetPixel(1, 1) on a 1x1
		/// texture sets its only pixel.
		/// </summary>
		public void SetPixel(int x, int y, Color color)
		{
			if (pixels.Length == 0)
			{
				return;
			}
			pixels[Index(x, y)] = color;
		}

		public void Apply()
		{
		}

		private int Index(int x, int y)
		{
			int cx = x < 0 ? 0 : (x >= w ? w - 1 : x);
			int cy = y < 0 ? 0 : (y >= h ? h - 1 : y);
			return cy * w + cx;
		}
	}
}
