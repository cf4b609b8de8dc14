// Stand-in for Unity's renderers, colliders, particle systems, audio and text mesh components (Unity engine, headless):
// they keep the values set on them; nothing is drawn, simulated or heard.
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material m_Material;

		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
		public Material material
		{
			// The getter returns the material that was set, with no per-renderer copy as Unity
			// makes, so changes to it reach every renderer that holds it.
			get => m_Material ??= new Material { name = "Default-Material" };
			set => m_Material = value;
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class MeshRenderer : Renderer { }

	public class ParticleSystemRenderer : Renderer { }

	public sealed class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }
		public Mesh mesh
		{
			// Returns sharedMesh itself, not a per-filter copy as Unity's mesh getter does.
			get => sharedMesh ??= new Mesh();
			set => sharedMesh = value;
		}
	}

	public class TextMesh : Component
	{
		public Color color { get; set; } = Color.white;
	}

	public class Skybox : Behaviour
	{
		public Material material { get; set; }
	}

	public class Collider : Component { }

	public class Collider2D : Behaviour { }

	public sealed class AudioListener : Behaviour { }

	public sealed class AudioSource : Behaviour
	{
		float m_StartTime;
		bool m_Playing, m_Paused;
		float m_PausedAt;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }

		float Elapsed => m_Paused ? m_PausedAt : Time.unscaledTime - m_StartTime;
		float Length => clip != null ? clip.length : 0f;

		public bool isPlaying => m_Playing && !m_Paused && (loop || Elapsed < Length);
		public float time
		{
			get => !m_Playing ? 0f : loop && Length > 0f ? Elapsed % Length : System.Math.Min(Elapsed, Length);
			set { if (m_Paused) m_PausedAt = value; else m_StartTime = Time.unscaledTime - value; }
		}

		public void Play() { m_Playing = true; m_Paused = false; m_StartTime = Time.unscaledTime; }
		public void Stop() { m_Playing = false; m_Paused = false; }
		public void Pause() { if (m_Playing && !m_Paused) { m_PausedAt = Elapsed; m_Paused = true; } }
		public void UnPause() { if (m_Paused) { m_Paused = false; m_StartTime = Time.unscaledTime - m_PausedAt; } }
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }
	}

	public sealed class ParticleSystem : Component
	{
		bool m_EmissionEnabled = true;
		MinMaxCurve m_Rate = new MinMaxCurve(10f);

		public EmissionModule emission => new EmissionModule(this);

		// Modules are views that write straight through to their particle system, as in Unity.
		public struct EmissionModule
		{
			readonly ParticleSystem m_System;
			internal EmissionModule(ParticleSystem system) { m_System = system; }

			public bool enabled { get => m_System.m_EmissionEnabled; set => m_System.m_EmissionEnabled = value; }
			public MinMaxCurve rate { get => m_System.m_Rate; set => m_System.m_Rate = value; }
		}

		public struct MinMaxCurve
		{
			public MinMaxCurve(float constant) { constantMax = constant; }

			public float constantMax { get; set; }
		}
	}
}
