// Stand-in for Unity's art assets (Sprite, Texture, Texture2D, RenderTexture, AudioClip, Material, Shader, Font, Mesh,
// AnimationClip, RuntimeAnimatorController): blank placeholders that keep the values set on them; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) { this.width = width; this.height = height; }

		// Pixels are not kept: the art is a placeholder.
		public void SetPixel(int x, int y, Color color) { }
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture GetTemporary(int width, int height) => new RenderTexture { width = width, height = height, name = "TempBuffer" };
		public static void ReleaseTemporary(RenderTexture temp) { }
	}

	public class Sprite : Object
	{
		public Rect rect { get; private set; }
		public float pixelsPerUnit { get; private set; } = 100f;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) =>
			new Sprite { rect = rect, pixelsPerUnit = pixelsPerUnit, name = "" };
	}

	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, int> s_Ids = new Dictionary<string, int>();

		public static int PropertyToID(string name)
		{
			lock (s_Ids)
			{
				if (!s_Ids.TryGetValue(name, out int id)) s_Ids[name] = id = s_Ids.Count + 1;
				return id;
			}
		}
	}

	public class Material : Object
	{
		// Replaced on every write, never changed in place, so a copy made by Instantiate stays independent.
		Dictionary<int, float> m_Floats = new Dictionary<int, float>();

		public Color color { get; set; } = Color.white;

		public void SetFloat(string name, float value) => SetFloat(Shader.PropertyToID(name), value);
		public void SetFloat(int nameID, float value) => m_Floats = new Dictionary<int, float>(m_Floats) { [nameID] = value };
		public float GetFloat(string name) => GetFloat(Shader.PropertyToID(name));
		public float GetFloat(int nameID) => m_Floats.TryGetValue(nameID, out var v) ? v : 0f;
	}

	public class Font : Object { }

	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
	}

	public class AnimationClip : Object
	{
		public float length { get; set; }
		public AnimationEvent[] events { get; set; } = new AnimationEvent[0];
	}

	public class RuntimeAnimatorController : Object
	{
		public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
	}
}
