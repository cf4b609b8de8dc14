/*
 * Routes game events to audio playback. AudioConfiguration is an asset holding music and sound
 * playables plus default play handlers, and AudioClipInfo holds per-clip settings edited in the
 * inspector. AudioController injects the handlers from the configuration in Awake and registers
 * for game events in Start. For each event it tests every playable's start and stop filters and
 * passes matches to the playable's own handler or the default one. A missing configuration sets a
 * flag that makes event handling do nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using Zenject;
using LanvaTia.App.Core.Event;
using LanvaTia.App.Core.Sound;


namespace LanvaTia.App.Core.Sound
{
    [System.Serializable]
    public class AudioClipInfo
    {
        public AudioClipType type;
        public AudioClip clip;
        /// <summary>
        /// Inspector sliders keep volume and pitch between 0 and 1, and both default to 1.
        /// </summary>
        [Range(0, 1)]
        public float volume = 1;
        [Range(0, 1)]
        public float pitch = 1;
        public float delay;
        public bool isLoop;
        public int loopTime = 1;
        public float delayPerLoop;
        public float pan = 1;
        public bool isPreload;
        public bool isStartFade;
        public float startFadeTime;
        public bool isEndFade;
        public float endFadeTime;
    }


    [CreateAssetMenu(fileName = "AudioConfiguration", menuName = "Audio/Audio Configuration")]
    public class AudioConfiguration : ScriptableObject
    {
        public List<MusicBackgroundPlayable> musicPlayables;
        public List<SoundEffectPlayable> soundPlayables;
        public AudioPlayHandler defaultSoundPlayHandler;
        public AudioPlayHandler defaultMusicPlayHander;

        [ContextMenu("FindAudio")]
        public void FindAudio(string audioName)
        {
            FindMusic(audioName);
            FindSound(audioName);
        }

        /// <summary>
        /// Scans every clip of every music playable and logs each one whose clip name equals
        /// audioName exactly, using a case-sensitive comparison; FindSound does the same over the
        /// sound playables.
        /// </summary>
        public void FindMusic(string audioName)
        {
            foreach (MusicBackgroundPlayable playable in musicPlayables)
            {
                foreach (AudioClipInfo clipInfo in playable.audioClipInfos)
                {
                    if (clipInfo.clip.name.Equals(audioName))
                    {
                        Debug.LogError("Music: " + playable.name + ": " + playable.name);
                    }
                }
            }
        }
        public void FindSound(string audioName)
        {
            foreach (SoundEffectPlayable playable in soundPlayables)
            {
                foreach (AudioClipInfo clipInfo in playable.audioClipInfos)
                {
                    if (clipInfo.clip.name.Equals(audioName))
                    {
                        Debug.LogError("Sound: " + playable.name + ": " + playable.name);
                    }
                }
            }
        }
    }


    public class AudioController : AbstractGameSystem, IGameEventHandler
    {
        #region Inject
        [Inject] GameEventManager _gameEvent = null;
        [Inject] AudioManager _audioManager = null;
        [Inject] DiContainer _diContainer = null;
        #endregion // Inject

        #region Configuration
        /// <summary>
        /// Must be assigned; without it CheckConfiguration flags an error and the controller
        /// ignores all events.
        /// </summary>
        [SerializeField] AudioConfiguration _audioConfiguration = null;

        /// <summary>
        /// Set by CheckConfiguration in Awake and checked at the start of every event.
        /// </summary>
        private bool _isConfigError = false;
        #endregion // Configuration
        /// <summary>
        /// The handlers come from the configuration asset rather than from the container, so their
        /// injected fields are filled here, and each playable's custom handler gets the same
        /// treatment. All of this is skipped when the configuration is missing.
        /// </summary>
        private void Awake()
        {
            if (CheckConfiguration())
                return;

            if (_audioConfiguration.defaultMusicPlayHander != null)
                _diContainer.Inject(_audioConfiguration.defaultMusicPlayHander);

            if (_audioConfiguration.defaultSoundPlayHandler != null)
                _diContainer.Inject(_audioConfiguration.defaultSoundPlayHandler);

            foreach (MusicBackgroundPlayable playable in _audioConfiguration.musicPlayables)
            {
                if(playable.customAudioPlayHandler != null)
                    _diContainer.Inject(playable.customAudioPlayHandler);
            }

            foreach (SoundEffectPlayable playable in _audioConfiguration.soundPlayables)
            {
                if (playable.customAudioPlayHandler != null)
                    _diContainer.Inject(playable.customAudioPlayHandler);
            }

        }
        /// <summary>
        /// Registers with the event manager even when the configuration is invalid; HandleEvent
        /// then returns at once.
        /// </summary>
        private void Start()
        {
            _gameEvent.AddListener(this);
        }

        /// <summary>
        /// Quit pauses all music and LoadApp resumes it, and those events still go on through the
        /// playable loops. Music playables are processed before sound playables. For each playable
        /// the start filter is checked before the stop filter, so one event can start and then stop
        /// the same playable. A match is skipped when neither a custom nor a default handler
        /// exists.
        /// </summary>
        void IGameEventHandler.HandleEvent(int eventId, object data)
        {
            if (_isConfigError)
                return;

            if (eventId == (int)SSAnalyticReportOutId.Quit)
            {
                _audioManager.PauseAllMusic();
            }
            else if (eventId == (int)SSAnalyticReportInId.LoadApp)
            {
                _audioManager.UnPauseAllMusic();
            }

            foreach (MusicBackgroundPlayable playable in _audioConfiguration.musicPlayables)
            {
                if (playable.filterEventToStart(eventId))
                {
                    AudioPlayHandler handler = GetPlayHandler(playable, _audioConfiguration.defaultMusicPlayHander);
                    if (handler != null) handler.handlePlay(playable, _audioManager, eventId, data);
                }

                if (playable.filterEventToStop(eventId))
                {
                    AudioPlayHandler handler = GetPlayHandler(playable, _audioConfiguration.defaultMusicPlayHander);
                    if (handler != null) handler.handleStop(playable, _audioManager, eventId, data);
                }
            }

            foreach (SoundEffectPlayable playable in _audioConfiguration.soundPlayables)
            {
                if (playable.filterEventToStart(eventId))
                {
                    AudioPlayHandler handler = GetPlayHandler(playable, _audioConfiguration.defaultSoundPlayHandler);
                    if (handler != null) handler.handlePlay(playable, _audioManager, eventId, data);
                }

                if (playable.filterEventToStop(eventId))
                {
                    AudioPlayHandler handler = GetPlayHandler(playable, _audioConfiguration.defaultSoundPlayHandler);
                    if (handler != null) handler.handleStop(playable, _audioManager, eventId, data);
                }
            }
        }

        /// <summary>
        /// A playable's own handler wins over the default; the result is null when both are
        /// missing.
        /// </summary>
        AudioPlayHandler GetPlayHandler(IAudioPlayable playable, AudioPlayHandler defaultHandler)
        {
            if (playable.customAudioPlayHandler != null)
            {
                return playable.customAudioPlayHandler;
            }
            else
            {
                return defaultHandler;
            }
        }
        /// <summary>
        /// Returns true only when the configuration is missing. Missing default handlers do not
        /// count as errors, since HandleEvent skips null handlers.
        /// </summary>
        private bool CheckConfiguration()
        {
            _isConfigError = false;
            if (_audioConfiguration == null)
            {
                _isConfigError = true;
            }

            if(_audioConfiguration != null && _audioConfiguration.defaultMusicPlayHander == null)
            {
            }
            if (_audioConfiguration != null && _audioConfiguration.defaultSoundPlayHandler == null)
            {
            }
            return _isConfigError;
        }
    }
}
