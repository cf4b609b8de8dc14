// Stand-in for UnityEngine.Rect and Hash128 (Unity engine): plain value types.
using System;
using System.Globalization;

namespace UnityEngine
{
	[Serializable]
	public struct Rect
	{
		float m_XMin, m_YMin, m_Width, m_Height;

		public Rect(float x, float y, float width, float height) { m_XMin = x; m_YMin = y; m_Width = width; m_Height = height; }

		public float x { get => m_XMin; set => m_XMin = value; }
		public float y { get => m_YMin; set => m_YMin = value; }
		public float width { get => m_Width; set => m_Width = value; }
		public float height { get => m_Height; set => m_Height = value; }
		public Vector2 size => new Vector2(m_Width, m_Height);
		/// <summary>
		/// xMin, yMin, xMax and yMax are read-only here, unlike Unity, where setting one of them
		/// moves that edge and resizes the rect.
		/// </summary>
		public float xMin => m_XMin;
		public float yMin => m_YMin;
		public float xMax => m_XMin + m_Width;
		public float yMax => m_YMin + m_Height;

		public bool Contains(Vector2 point) => point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
	}

	public struct Hash128 : IEquatable<Hash128>
	{
		readonly ulong m_U0, m_U1;
		public Hash128(ulong u0, ulong u1) { m_U0 = u0; m_U1 = u1; }

		public bool isValid => m_U0 != 0 || m_U1 != 0;
		public static Hash128 Parse(string hashString)
		{
			hashString = (hashString ?? "").PadRight(32, '0');
			ulong.TryParse(hashString.Substring(0, 16), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out ulong u0);
			ulong.TryParse(hashString.Substring(16, 16), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out ulong u1);
			return new Hash128(u0, u1);
		}
		public bool Equals(Hash128 o) => m_U0 == o.m_U0 && m_U1 == o.m_U1;
		public override bool Equals(object o) => o is Hash128 h && Equals(h);
		public override int GetHashCode() => HashCode.Combine(m_U0, m_U1);
	}
}
