// Stand-in for TextMesh Pro (TMPro), headless: text components hold their text; sizes are estimated
// (glyphs half the font size wide, lines 1.2 font sizes high, wrapped at spaces).
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
	public enum TextAlignmentOptions
	{
		TopLeft = 257, Top = 258, TopRight = 260,
		Left = 513, Center = 514, Right = 516,
		BottomLeft = 1025, Bottom = 1026, BottomRight = 1028
	}

	public class TMP_FontAsset : ScriptableObject { }

	public abstract class TMP_Text : MaskableGraphic
	{
		[SerializeField] protected string m_text = "";
		[SerializeField] protected TMP_FontAsset m_fontAsset;
		[SerializeField] protected float m_fontSize = 36f;
		[SerializeField] protected TextAlignmentOptions m_textAlignment = TextAlignmentOptions.TopLeft;
		[SerializeField] protected bool m_enableWordWrapping = true;
		[SerializeField] protected Color32 m_outlineColor = new Color32(0, 0, 0, 255);

		public virtual string text { get => m_text; set => m_text = value ?? ""; }
		public TMP_FontAsset font { get => m_fontAsset; set => m_fontAsset = value; }
		public float fontSize { get => m_fontSize; set => m_fontSize = value; }
		public TextAlignmentOptions alignment { get => m_textAlignment; set => m_textAlignment = value; }
		public Color32 outlineColor { get => m_outlineColor; set => m_outlineColor = value; }
		public float alpha { get => color.a; set { var c = color; c.a = value; color = c; } }

		/// <summary>
		/// The body is empty here. TextMesh Pro rebuilds the text mesh, which its GetRenderedValues
		/// then reads, but this stub measures again on every call.
		/// </summary>
		public void ForceMeshUpdate() { }

		public Vector2 GetRenderedValues()
		{
			var rt = rectTransform;
			return Measure(m_text, rt != null ? rt.rect.width : 0f);
		}

		public Vector2 GetPreferredValues(string text, float width, float height) => Measure(text, width);

		// width <= 0: no wrapping.
		Vector2 Measure(string s, float width)
		{
			// This drops any text between < and >, whereas TextMesh Pro removes only tags it
			// recognises and shows others as text.
			s = Regex.Replace(s ?? "", "<[^>]*>", "");
			if (s.Length == 0) return Vector2.zero;
			float glyph = m_fontSize * 0.5f, widest = 0f;
			int lines = 0;
			bool wrap = m_enableWordWrapping && width > 0f;
			foreach (var paragraph in s.Split('\n'))
			{
				lines++;
				float x = 0f;
				foreach (var word in Regex.Split(paragraph, @"(?<= )"))
				{
					float w = word.Length * glyph, ink = word.TrimEnd(' ').Length * glyph;
					if (wrap && x > 0f && x + ink > width) { lines++; x = 0f; }
					widest = Mathf.Max(widest, x + ink);
					x += w;
				}
			}
			return new Vector2(widest, lines * m_fontSize * 1.2f);
		}
	}

	public class TextMeshProUGUI : TMP_Text { }

	public class TextMeshPro : TMP_Text
	{
		[SerializeField] int m_sortingOrder;

		public int sortingOrder { get => m_sortingOrder; set => m_sortingOrder = value; }
	}
}
