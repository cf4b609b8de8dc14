using UnityEngine;
using Zenject;
using LanvaTia.App.Core;
using LanvaTia.App.Core.Data;
using Adventures.Cutscene.Config;

namespace Adventures.Cutscene
{
    /// <summary>
    /// Queues cutscenes in the profile until the cutscene dialog (CutsceneController) plays them;
    /// IsPlaying is set by whoever opens that dialog and cleared when it is done.
    /// </summary>
    public class CutsceneManager : AbstractGameSystem
    {
        [Inject] private GameData _gameData;

        public bool IsPlaying { get; set; }

        public bool HasCachedCutScene
        {
            get { return Cached.cutscenes.Count > 0; }
        }

        private CutsceneCached Cached
        {
            get { return _gameData.GetProfileData<CutsceneCached>(); }
        }

        /// <summary>
        /// Queues the story of StoryConfig with this id; an unknown id queues nothing.
        /// </summary>
        public void AddCutScene(string storyName)
        {
            CutsceneConfiguration story = _gameData.GetGlobalData<StoryConfig>().stories.Find(x => x.id == storyName);
            if (story == null)
            {
                Debug.LogWarning("Cutscene: no story " + storyName);
                return;
            }
            AddCutScene(story);
        }

        public void AddCutScene(CutsceneConfiguration configuration)
        {
            Cached.cutscenes.Add(configuration);
            _gameData.SaveProfileData();
        }

        /// <summary>
        /// The next cutscene to play, or null.
        /// </summary>
        public CutsceneConfiguration PeekCutScene()
        {
            return HasCachedCutScene ? Cached.cutscenes[0] : null;
        }

        /// <summary>
        /// Drops the cutscene that has been played.
        /// </summary>
        public void DequeueCutScene()
        {
            if (HasCachedCutScene)
            {
                Cached.cutscenes.RemoveAt(0);
                _gameData.SaveProfileData();
            }
        }

        public void Clear()
        {
            Cached.cutscenes.Clear();
            _gameData.SaveProfileData();
        }
    }
}
