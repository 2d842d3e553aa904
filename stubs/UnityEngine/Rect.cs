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
