// Part of the stand-in for the game engine: vectors, rotations, rectangles, colours, math helpers and random numbers.
using System;
using System.Globalization;

namespace UnityEngine
{
	[Serializable]
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }
		public static Vector2 one { get { return new Vector2(1f, 1f); } }
		public static Vector2 up { get { return new Vector2(0f, 1f); } }
		public static Vector2 down { get { return new Vector2(0f, -1f); } }
		public static Vector2 left { get { return new Vector2(-1f, 0f); } }
		public static Vector2 right { get { return new Vector2(1f, 0f); } }

		public float sqrMagnitude { get { return this.x * this.x + this.y * this.y; } }
		public float magnitude { get { return (float)Math.Sqrt(this.sqrMagnitude); } }
		public Vector2 normalized { get { Vector2 v = this; v.Normalize(); return v; } }
		public void Normalize() { float m = this.magnitude; this = m > 1e-5f ? this / m : zero; }

		public static float Dot(Vector2 a, Vector2 b) { return a.x * b.x + a.y * b.y; }
		public static Vector2 Reflect(Vector2 inDirection, Vector2 inNormal) { return inDirection - 2f * Dot(inNormal, inDirection) * inNormal; }

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator -(Vector2 a) { return new Vector2(-a.x, -a.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator *(float d, Vector2 a) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
		public static bool operator ==(Vector2 a, Vector2 b) { return (a - b).sqrMagnitude < 1e-10f; }
		public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

		public override bool Equals(object other) { return other is Vector2 && this.x.Equals(((Vector2)other).x) && this.y.Equals(((Vector2)other).y); }
		public override int GetHashCode() { return this.x.GetHashCode() ^ (this.y.GetHashCode() << 2); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", this.x + 0f, this.y + 0f); }
	}

	[Serializable]
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3(float x, float y) : this(x, y, 0f) { }

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }
		public static Vector3 left { get { return new Vector3(-1f, 0f, 0f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }

		public float sqrMagnitude { get { return this.x * this.x + this.y * this.y + this.z * this.z; } }
		public float magnitude { get { return (float)Math.Sqrt(this.sqrMagnitude); } }
		public Vector3 normalized { get { Vector3 v = this; v.Normalize(); return v; } }
		public void Normalize() { float m = this.magnitude; this = m > 1e-5f ? this / m : zero; }


		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-10f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

		public override bool Equals(object other) { return other is Vector3 && ((Vector3)other).x.Equals(this.x) && ((Vector3)other).y.Equals(this.y) && ((Vector3)other).z.Equals(this.z); }
		public override int GetHashCode() { return this.x.GetHashCode() ^ (this.y.GetHashCode() << 2) ^ (this.z.GetHashCode() >> 2); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", this.x + 0f, this.y + 0f, this.z + 0f); }
	}

	[Serializable]
	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		public Vector3 eulerAngles
		{
			get
			{
				double ex = Math.Asin(Math.Max(-1.0, Math.Min(1.0, 2.0 * (this.w * this.x - this.y * this.z))));
				double ey = Math.Atan2(2.0 * (this.x * this.z + this.w * this.y), 1.0 - 2.0 * (this.x * this.x + this.y * this.y));
				double ez = Math.Atan2(2.0 * (this.x * this.y + this.w * this.z), 1.0 - 2.0 * (this.x * this.x + this.z * this.z));
				return new Vector3(Mathf.Repeat((float)(ex * 180.0 / Math.PI), 360f), Mathf.Repeat((float)(ey * 180.0 / Math.PI), 360f), Mathf.Repeat((float)(ez * 180.0 / Math.PI), 360f));
			}
		}
	}

	[Serializable]
	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	[Serializable]
	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public Color(float r, float g, float b) : this(r, g, b, 1f) { }

		public static Color white { get { return new Color(1f, 1f, 1f); } }
		public static Color black { get { return new Color(0f, 0f, 0f); } }
		public static Color red { get { return new Color(1f, 0f, 0f); } }
		public static Color green { get { return new Color(0f, 1f, 0f); } }
		public static Color blue { get { return new Color(0f, 0f, 1f); } }
		public static Color yellow { get { return new Color(1f, 0.92156863f, 0.015686275f); } }

		/// <summary>
		/// Compares every channel exactly, whereas Unity compares colours as vectors within a small
		/// tolerance, so nearly equal colours count as different here.
		/// </summary>
		public static bool operator ==(Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
		public static bool operator !=(Color x, Color y) { return !(x == y); }
		public override bool Equals(object other) { return other is Color && this == (Color)other; }
		public override int GetHashCode() { return this.r.GetHashCode() ^ (this.g.GetHashCode() << 2) ^ (this.b.GetHashCode() >> 2) ^ (this.a.GetHashCode() >> 1); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", this.r, this.g, this.b, this.a); }
	}

	public static class ColorUtility
	{
		// Reads "#RRGGBB" and "#RRGGBBAA".
		public static bool TryParseHtmlString(string htmlString, out Color color)
		{
			color = new Color();
			string hex = htmlString != null && htmlString.StartsWith("#") ? htmlString.Substring(1) : string.Empty;
			uint v;
			// Only the six- and eight-digit forms pass, whereas Unity also accepts the short
			// "#RGB" and "#RGBA" forms and colour names such as "red", all of which give false
			// here.
			if ((hex.Length != 6 && hex.Length != 8) || !uint.TryParse(hex.Length == 6 ? hex + "FF" : hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out v))
			{
				return false;
			}
			color = new Color((v >> 24) / 255f, ((v >> 16) & 255) / 255f, ((v >> 8) & 255) / 255f, (v & 255) / 255f);
			return true;
		}
	}

	public static class Mathf
	{
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }
		public static float Repeat(float t, float length) { return t - (float)Math.Floor(t / length) * length; }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
	}

	// Seeded by Engine.Reset, so runs repeat.
	public static class Random
	{
		private static System.Random generator = new System.Random(1);

		public static void InitState(int seed) { generator = new System.Random(seed); }
		/// <summary>
		/// NextDouble stays below 1, so 1 itself never comes, whereas Unity's value can return both
		/// 0 and 1.
		/// </summary>
		public static float value { get { return (float)generator.NextDouble(); } }

		// The maximum is left out.
		public static int Range(int min, int max) { return min >= max ? min : generator.Next(min, max); }
		/// <summary>
		/// The maximum comes only through float rounding, whereas Unity's float Range includes both
		/// ends.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
	}
}
