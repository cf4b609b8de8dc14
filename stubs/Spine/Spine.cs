// Stand-in for Spine and Spine.Unity (spine-runtimes), headless: nothing is drawn; a non-looping animation
// completes on the next frame (raising TrackEntry.Complete), a looping one never completes.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Spine
{
	public class Animation
	{
		public Animation(string name) { Name = name; }
		public string Name { get; }
	}

	public class TrackEntry
	{
		internal int frame;
		internal bool completed;

		public Animation Animation { get; internal set; }
		public bool Loop { get; internal set; }
		public int TrackIndex { get; internal set; }
		public event AnimationState.TrackEntryDelegate Complete;

		internal void RaiseComplete() => Complete?.Invoke(this);
	}

	public class AnimationState
	{
		public delegate void TrackEntryDelegate(TrackEntry trackEntry);

		readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

		/// <summary>
		/// This stub accepts any name and only stores it, while Spine's SetAnimation throws an
		/// ArgumentException for a name the skeleton data lacks.
		/// </summary>
		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			var entry = new TrackEntry { Animation = new Animation(animationName), Loop = loop, TrackIndex = trackIndex, frame = Time.frameCount };
			tracks[trackIndex] = entry;
			return entry;
		}

		public TrackEntry GetCurrent(int trackIndex) => tracks.TryGetValue(trackIndex, out var e) ? e : null;
		internal void ClearTracks() => tracks.Clear();

		// Called each frame by the skeleton component.
		internal void Update()
		{
			foreach (var e in new List<TrackEntry>(tracks.Values))
			{
				// Looping entries are skipped, so here they never raise Complete. Spine raises
				// Complete at the end of each loop.
				if (e.Loop || e.completed || e.frame >= Time.frameCount) continue;
				e.completed = true;
				e.RaiseComplete();
			}
		}
	}
}

namespace Spine.Unity
{
	public class AtlasAsset : ScriptableObject
	{
		public Material[] materials;
	}

	public class SkeletonDataAsset : ScriptableObject
	{
		public AtlasAsset[] atlasAssets;
	}

	public class SkeletonGraphic : MaskableGraphic
	{
		public SkeletonDataAsset skeletonDataAsset;
		public string startingAnimation;
		public bool startingLoop;
		[System.NonSerialized] Spine.AnimationState state;

		public SkeletonDataAsset SkeletonDataAsset => skeletonDataAsset;
		public Spine.AnimationState AnimationState
		{
			get
			{
				if (state == null) Initialize(true);
				return state;
			}
		}

		public void Clear() => state = null;
		// A new state starts playing startingAnimation on track 0.
		public void Initialize(bool overwrite)
		{
			if (!overwrite && state != null) return;
			state = new Spine.AnimationState();
			if (!string.IsNullOrEmpty(startingAnimation)) state.SetAnimation(0, startingAnimation, startingLoop);
		}

		void Update() => state?.Update();
	}

	public class SkeletonAnimation : MonoBehaviour
	{
		[System.NonSerialized] Spine.AnimationState m_State;

		public Spine.AnimationState state => m_State ??= new Spine.AnimationState();

		public void ClearState() => m_State?.ClearTracks();

		void Update() => m_State?.Update();
	}
}
