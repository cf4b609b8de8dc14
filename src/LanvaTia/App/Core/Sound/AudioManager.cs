namespace LanvaTia.App.Core.Sound
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;
	using Zenject;
	using LanvaTia.App.Core.Data;

	/// <summary>
	/// Game system that plays music on one AudioSource per clip type (a clip, or a playlist that
	/// repeats), fading each type's level, and sound effects on sources of their own. The music and
	/// sound switches follow GameSettingData once the saves are loaded.
	/// </summary>
	public class AudioManager : AbstractGameSystem
	{
		[Inject]
		private GameData _gameData;

		private readonly Dictionary<AudioClipType, AudioSource> _musicSources = new Dictionary<AudioClipType, AudioSource>();
		/// <summary>
		/// Fade level (0..1) of each type; the source plays at music volume times this level.
		/// </summary>
		private readonly Dictionary<AudioClipType, float> _levels = new Dictionary<AudioClipType, float>();
		/// <summary>
		/// Raising a type's number ends the fade or playlist running for it.
		/// </summary>
		private readonly Dictionary<AudioClipType, int> _fadeIds = new Dictionary<AudioClipType, int>();
		private readonly Dictionary<AudioClipType, int> _playlistIds = new Dictionary<AudioClipType, int>();
		private readonly Dictionary<AudioClipType, int> _startFrames = new Dictionary<AudioClipType, int>();
		private readonly List<AudioSource> _soundSources = new List<AudioSource>();

		private float _musicVolume = 1f;
		private bool _musicEnable = true;
		private bool _soundEnable = true;
		private bool _isMusicPaused;

		private void Start()
		{
			_gameData.OnGlobalDataLoaded += ApplySettings;
		}

		private void OnDestroy()
		{
			_gameData.OnGlobalDataLoaded -= ApplySettings;
		}

		private void ApplySettings()
		{
			var setting = _gameData.GetGlobalData<GameSettingData>();
			SetMusicEnable(setting.musicEnable);
			SetSoundEnable(setting.soundEnable);
		}

		#region Music
		public void PlayMusic(AudioClipType type, AudioClip clip, bool loop)
		{
			Next(_playlistIds, type);
			StartMusic(type);
			Play(type, clip, loop);
		}

		/// <summary>
		/// Plays the clips one after another, over and over, until the type is stopped or given
		/// other music.
		/// </summary>
		public void PlayMusic(AudioClipType type, List<AudioClip> playlist)
		{
			StartMusic(type);
			StartCoroutine(PlayList(type, Next(_playlistIds, type), playlist));
		}

		public void StopMusic(AudioClipType type)
		{
			Next(_playlistIds, type);
			Next(_fadeIds, type);
			AudioSource source;
			if (_musicSources.TryGetValue(type, out source))
			{
				source.Stop();
				source.clip = null;
			}
		}

		public AudioClip GetCurrentMusicClip(AudioClipType type)
		{
			AudioSource source;
			return _musicSources.TryGetValue(type, out source) ? source.clip : null;
		}

		/// <summary>
		/// Music started this frame fades in from silence; music already playing fades back from
		/// its current level.
		/// </summary>
		public void FadeIn(AudioClipType type, float time)
		{
			int startFrame;
			float from = _startFrames.TryGetValue(type, out startFrame) && startFrame == Time.frameCount ? 0f : Level(type);
			StartCoroutine(Fade(type, Next(_fadeIds, type), from, 1f, time, null));
		}

		/// <summary>
		/// Fades the type down to rate (0 is silence) and then calls onDone.
		/// </summary>
		public void FadeOut(AudioClipType type, float rate, float time, Action onDone)
		{
			StartCoroutine(Fade(type, Next(_fadeIds, type), Level(type), rate, time, onDone));
		}

		public void SetMusicVolume(float volume)
		{
			_musicVolume = volume;
			foreach (var type in _musicSources.Keys)
			{
				ApplyLevel(type);
			}
		}

		public void SetMusicEnable(bool enable)
		{
			_musicEnable = enable;
			foreach (var source in _musicSources.Values)
			{
				source.mute = !enable;
			}
		}

		public void PauseAllMusic()
		{
			_isMusicPaused = true;
			foreach (var source in _musicSources.Values)
			{
				source.Pause();
			}
		}

		public void UnPauseAllMusic()
		{
			_isMusicPaused = false;
			foreach (var source in _musicSources.Values)
			{
				source.UnPause();
			}
		}

		private void StartMusic(AudioClipType type)
		{
			Next(_fadeIds, type);
			_startFrames[type] = Time.frameCount;
			_levels[type] = 1f;
		}

		private void Play(AudioClipType type, AudioClip clip, bool loop)
		{
			AudioSource source;
			if (!_musicSources.TryGetValue(type, out source))
			{
				source = gameObject.AddComponent<AudioSource>();
				_musicSources[type] = source;
			}
			source.clip = clip;
			source.loop = loop;
			source.mute = !_musicEnable;
			ApplyLevel(type);
			source.Play();
		}

		private IEnumerator PlayList(AudioClipType type, int id, List<AudioClip> playlist)
		{
			while (playlist.Count > 0)
			{
				foreach (var clip in playlist)
				{
					Play(type, clip, false);
					do
					{
						yield return null;
						if (_playlistIds[type] != id)
							yield break;
					}
					while (_isMusicPaused || _musicSources[type].isPlaying);
				}
			}
		}

		private IEnumerator Fade(AudioClipType type, int id, float from, float to, float time, Action onDone)
		{
			for (float t = 0f; t < time; t += Time.unscaledDeltaTime)
			{
				SetLevel(type, Mathf.Lerp(from, to, t / time));
				yield return null;
				if (_fadeIds[type] != id)
					yield break;
			}
			SetLevel(type, to);
			if (onDone != null)
				onDone();
		}

		private float Level(AudioClipType type)
		{
			float level;
			return _levels.TryGetValue(type, out level) ? level : 1f;
		}

		private void SetLevel(AudioClipType type, float level)
		{
			_levels[type] = level;
			ApplyLevel(type);
		}

		private void ApplyLevel(AudioClipType type)
		{
			AudioSource source;
			if (_musicSources.TryGetValue(type, out source))
				source.volume = _musicVolume * Level(type);
		}

		private static int Next(Dictionary<AudioClipType, int> ids, AudioClipType type)
		{
			int id;
			ids.TryGetValue(type, out id);
			return ids[type] = id + 1;
		}
		#endregion

		#region Sound
		public void PlaySound(AudioClip clip, Action onEnd)
		{
			StartCoroutine(PlaySound(clip, 1f, 0f, 1, 0f, onEnd));
		}

		/// <summary>
		/// Plays the clip at its volume after its delay, loopTime times with delayPerLoop between,
		/// then calls onEnd. With sound switched off it plays muted, so onEnd still comes on time.
		/// </summary>
		public void PlaySound(AudioClipInfo info, Action onEnd)
		{
			StartCoroutine(PlaySound(info.clip, info.volume, info.delay, info.loopTime, info.delayPerLoop, onEnd));
		}

		public void SetSoundEnable(bool enable)
		{
			_soundEnable = enable;
			foreach (var source in _soundSources)
			{
				source.mute = !enable;
			}
		}

		private IEnumerator PlaySound(AudioClip clip, float volume, float delay, int loopTime, float delayPerLoop, Action onEnd)
		{
			// A source is free while it holds no clip.
			var source = _soundSources.Find(s => s.clip == null);
			if (source == null)
			{
				source = gameObject.AddComponent<AudioSource>();
				_soundSources.Add(source);
			}
			source.clip = clip;
			source.volume = volume;
			source.mute = !_soundEnable;

			if (delay > 0f)
				yield return new WaitForSeconds(delay);

			for (int i = 0; i < loopTime; i++)
			{
				if (i > 0 && delayPerLoop > 0f)
					yield return new WaitForSeconds(delayPerLoop);
				source.Play();
				yield return new WaitWhile(() => source.isPlaying);
			}

			source.clip = null;
			if (onEnd != null)
				onEnd();
		}
		#endregion
	}
}
