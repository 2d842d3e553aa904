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
		public Vector2 mainTextureOffset = Vector2.zero;
		public Vector2 mainTextureScale = Vector2.one;
		public int renderQueue = 2000;

		private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Material()
		{
		}

		public Material(Material source)
		{
			if (!(source is null))
			{
				name = source.name;
				mainTexture = source.mainTexture;
				shader = source.shader;
				color = source.color;
				mainTextureOffset = source.mainTextureOffset;
				mainTextureScale = source.mainTextureScale;
				renderQueue = source.renderQueue;
				foreach (KeyValuePair<string, Color> pair in source.colors)
				{
					colors[pair.Key] = pair.Value;
				}
				foreach (KeyValuePair<string, float> pair in source.floats)
				{
					floats[pair.Key] = pair.Value;
				}
				foreach (KeyValuePair<string, Texture> pair in source.textures)
				{
					textures[pair.Key] = pair.Value;
				}
			}
		}

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public void SetColor(string propertyName, Color value)
		{
			if (propertyName == "_Color")
			{
				color = value;
			}
			colors[propertyName] = value;
		}

		public Color GetColor(string propertyName)
		{
			if (propertyName == "_Color")
			{
				return color;
			}
			Color c;
			return colors.TryGetValue(propertyName, out c) ? c : Color.clear;
		}

		public void SetFloat(string propertyName, float value)
		{
			floats[propertyName] = value;
		}

		public float GetFloat(string propertyName)
		{
			float f;
			return floats.TryGetValue(propertyName, out f) ? f : 0f;
		}

		public void SetTexture(string propertyName, Texture value)
		{
			if (propertyName == "_MainTex")
			{
				mainTexture = value;
			}
			textures[propertyName] = value;
		}

		public Texture GetTexture(string propertyName)
		{
			if (propertyName == "_MainTex")
			{
				return mainTexture;
			}
			Texture t;
			return textures.TryGetValue(propertyName, out t) ? t : null;
		}

		public bool HasProperty(string propertyName)
		{
			return propertyName == "_Color" || propertyName == "_MainTex" || colors.ContainsKey(propertyName) || floats.ContainsKey(propertyName) || textures.ContainsKey(propertyName);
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
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector2[] uv = new Vector2[0];

		public void Clear()
		{
			vertices = new Vector3[0];
			triangles = new int[0];
			uv = new Vector2[0];
		}

		public void RecalculateNormals()
		{
		}

		public void RecalculateBounds()
		{
		}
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

		public Color GetPixel(int x, int y)
		{
			return pixels.Length == 0 ? Color.clear : pixels[Index(x, y)];
		}

		public Color[] GetPixels()
		{
			return (Color[])pixels.Clone();
		}

		public void SetPixels(Color[] colors)
		{
			if (colors is null)
			{
				return;
			}
			System.Array.Copy(colors, pixels, System.Math.Min(colors.Length, pixels.Length));
		}

		public void Apply()
		{
		}

		public void Apply(bool updateMipmaps)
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
