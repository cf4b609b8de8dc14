// Stand-in for UnityEngine.UI.Text and UnityEngine.TextGenerator (Unity UI, headless): text is held, and measured
// with a simple estimate (glyphs half the font size wide, lines 1.2 font sizes high, wrapped at spaces).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum HorizontalWrapMode { Wrap, Overflow }

	public struct TextGenerationSettings
	{
		public int fontSize;
		public float lineSpacing;
		public float scaleFactor;
		public HorizontalWrapMode horizontalOverflow;
		public Vector2 generationExtents;
	}

	/// <summary>
	/// Unity's UILineInfo also carries each line's height, top and leading; here only the start
	/// index is kept.
	/// </summary>
	public struct UILineInfo
	{
		public int startCharIdx;
	}

	public sealed class TextGenerator
	{
		readonly List<UILineInfo> m_Lines = new List<UILineInfo>();

		public IList<UILineInfo> lines => m_Lines;

		/// <summary>
		/// Unity returns false when generation fails, for instance without a font; this always
		/// reports success.
		/// </summary>
		public bool Populate(string str, TextGenerationSettings settings)
		{
			m_Lines.Clear();
			foreach (int start in Layout(str ?? "", settings, null)) m_Lines.Add(new UILineInfo { startCharIdx = start });
			return true;
		}

		public float GetPreferredWidth(string str, TextGenerationSettings settings)
		{
			var widths = new List<float>();
			Layout(str ?? "", settings, widths);
			float max = 0f;
			foreach (var w in widths) max = Mathf.Max(max, w);
			return max;
		}

		public float GetPreferredHeight(string str, TextGenerationSettings settings) =>
			string.IsNullOrEmpty(str) ? 0f : Layout(str, settings, null).Count * LineHeight(settings);

		static float PixelSize(TextGenerationSettings s) => (s.fontSize > 0 ? s.fontSize : 14) * (s.scaleFactor > 0 ? s.scaleFactor : 1f);
		static float LineHeight(TextGenerationSettings s) => PixelSize(s) * 1.2f * (s.lineSpacing > 0 ? s.lineSpacing : 1f);

		// Start index of every line; widths (if given) receives each line's width without its trailing spaces.
		static List<int> Layout(string s, TextGenerationSettings st, List<float> widths)
		{
			float advance = PixelSize(st) * 0.5f;
			float limit = st.horizontalOverflow == HorizontalWrapMode.Wrap && st.generationExtents.x > 0
				? st.generationExtents.x * (st.scaleFactor > 0 ? st.scaleFactor : 1f) : float.MaxValue;
			var starts = new List<int> { 0 };
			float x = 0f, inked = 0f;
			void Break(int at)
			{
				widths?.Add(inked);
				starts.Add(at);
				x = inked = 0f;
			}
			int i = 0;
			while (i < s.Length)
			{
				if (s[i] == '\n') { Break(i + 1); i++; continue; }
				if (s[i] == ' ') { x += advance; i++; continue; }
				int end = i;
				while (end < s.Length && s[end] != ' ' && s[end] != '\n') end++;
				float word = (end - i) * advance;
				if (x > 0f && x + word > limit) Break(i);
				for (int k = i; k < end; k++)
				{
					if (x > 0f && x + advance > limit) Break(k);
					x += advance;
					inked = x;
				}
				i = end;
			}
			widths?.Add(inked);
			return starts;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : MaskableGraphic
	{
		[SerializeField] protected string m_Text = "";
		[SerializeField] int m_FontSize = 14;
		[SerializeField] float m_LineSpacing = 1f;
		[SerializeField] TextAnchor m_Alignment;
		[SerializeField] HorizontalWrapMode m_HorizontalOverflow;
		TextGenerator m_LayoutGenerator;

		public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
		public TextAnchor alignment { get => m_Alignment; set => m_Alignment = value; }
		public TextGenerator cachedTextGeneratorForLayout => m_LayoutGenerator ??= new TextGenerator();

		public TextGenerationSettings GetGenerationSettings(Vector2 extents)
		{
			var c = canvas;
			return new TextGenerationSettings
			{
				fontSize = m_FontSize, lineSpacing = m_LineSpacing, horizontalOverflow = m_HorizontalOverflow,
				scaleFactor = c != null ? c.scaleFactor : 1f, generationExtents = extents,
			};
		}
	}
}
