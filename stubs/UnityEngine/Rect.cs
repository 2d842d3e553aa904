// Stand-in for Unity's Rect: x, y, width and height with the derived edges; not the engine.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Rect : IEquatable<Rect>
	{
		private float rx;
		private float ry;
		private float rw;
		private float rh;

		public Rect(float x, float y, float width, float height)
		{
			rx = x;
			ry = y;
			rw = width;
			rh = height;
		}

		public Rect(Vector2 position, Vector2 size)
		{
			rx = position.x;
			ry = position.y;
			rw = size.x;
			rh = size.y;
		}

		public float x
		{
			get
			{
				return rx;
			}
			set
			{
				rx = value;
			}
		}

		public float y
		{
			get
			{
				return ry;
			}
			set
			{
				ry = value;
			}
		}

		public float width
		{
			get
			{
				return rw;
			}
			set
			{
				rw = value;
			}
		}

		public float height
		{
			get
			{
				return rh;
			}
			set
			{
				rh = value;
			}
		}

		public float xMin
		{
			get
			{
				return rx;
			}
		}

		public float yMin
		{
			get
			{
				return ry;
			}
		}

		public float xMax
		{
			get
			{
				return rx + rw;
			}
		}

		public float yMax
		{
			get
			{
				return ry + rh;
			}
		}

		public Vector2 position
		{
			get
			{
				return new Vector2(rx, ry);
			}
		}

		public Vector2 size
		{
			get
			{
				return new Vector2(rw, rh);
			}
		}

		public Vector2 center
		{
			get
			{
				return new Vector2(rx + rw / 2f, ry + rh / 2f);
			}
		}

		public bool Contains(Vector2 point)
		{
			return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
		}

		public bool Contains(Vector3 point)
		{
			return Contains(new Vector2(point.x, point.y));
		}

		public static bool operator ==(Rect a, Rect b)
		{
			return a.rx == b.rx && a.ry == b.ry && a.rw == b.rw && a.rh == b.rh;
		}

		public static bool operator !=(Rect a, Rect b)
		{
			return !(a == b);
		}

		public bool Equals(Rect other)
		{
			return this == other;
		}

		public override bool Equals(object other)
		{
			return other is Rect && Equals((Rect)other);
		}

		public override int GetHashCode()
		{
			return rx.GetHashCode() ^ (rw.GetHashCode() << 2) ^ (ry.GetHashCode() >> 2) ^ (rh.GetHashCode() >> 1);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", rx, ry, rw, rh);
		}
	}
}
