// Stand-in for UnityEngine.Color, Color32 and ColorUtility (Unity engine): real colour values and conversions.
using System;
using System.Globalization;

namespace UnityEngine
{
	[Serializable]
	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white => new Color(1f, 1f, 1f, 1f);
		public static Color black => new Color(0f, 0f, 0f, 1f);
		public static Color red => new Color(1f, 0f, 0f, 1f);
		public static Color green => new Color(0f, 1f, 0f, 1f);
		public static Color yellow => new Color(1f, 0.921568632f, 0.015686275f, 1f);

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
	}

	[Serializable]
	public struct Color32
	{
		public byte r, g, b, a;

		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		static byte ToByte(float f) => (byte)Math.Round(Math.Clamp(f, 0f, 1f) * 255f);
		public static implicit operator Color32(Color c) => new Color32(ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a));
		public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
	}

	public static class ColorUtility
	{
		static readonly (string name, string hex)[] s_Names =
		{
			("red", "FF0000"), ("cyan", "00FFFF"), ("blue", "0000FF"), ("darkblue", "0000A0"), ("lightblue", "ADD8E6"),
			("purple", "800080"), ("yellow", "FFFF00"), ("lime", "00FF00"), ("fuchsia", "FF00FF"), ("white", "FFFFFF"),
			("silver", "C0C0C0"), ("grey", "808080"), ("black", "000000"), ("orange", "FFA500"), ("brown", "A52A2A"),
			("maroon", "800000"), ("green", "008000"), ("olive", "808000"), ("navy", "000080"), ("teal", "008080"),
			("aqua", "00FFFF"), ("magenta", "FF00FF"),
		};

		// Accepts "#RGB", "#RGBA", "#RRGGBB", "#RRGGBBAA" and the common colour names.
		public static bool TryParseHtmlString(string htmlString, out Color color)
		{
			color = new Color(0f, 0f, 0f, 0f);
			if (string.IsNullOrEmpty(htmlString)) return false;
			string hex = null;
			if (htmlString[0] == '#') hex = htmlString.Substring(1);
			else
				foreach (var (name, value) in s_Names)
					if (string.Equals(name, htmlString, StringComparison.OrdinalIgnoreCase)) hex = value;
			if (hex == null) return false;
			if (hex.Length == 3 || hex.Length == 4)
			{
				var sb = new System.Text.StringBuilder();
				foreach (var ch in hex) sb.Append(ch).Append(ch);
				hex = sb.ToString();
			}
			if (hex.Length == 6) hex += "FF";
			if (hex.Length != 8 || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint v)) return false;
			color = new Color32((byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v);
			return true;
		}
	}
}
