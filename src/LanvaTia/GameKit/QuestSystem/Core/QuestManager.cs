/*
 * Connects the quest data to the graph state machines. After the asset bundles finish loading,
 * Initialize rebuilds the FSM manager and quest database from the global QuestConfig, reads the
 * profile's QuestInventory, and reruns every active quest graph plus the auto graph. Save goes the
 * other way: it exports the graph state models back into the inventory, and it runs on profile
 * switch, pause and destroy. The query methods map inventory entries to QuestModel objects through
 * the database.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;
using LanvaTia.App.Core;
using LanvaTia.App.Core.Data;
using LanvaTia.GameKit.QuestSystem.Core.Model;
using LanvaTia.GameKit.QuestSystem.Graph;
using LanvaTia.GameKit.QuestSystem.Model;

namespace LanvaTia.GameKit.QuestSystem.Core 
{
    public class QuestManager : AbstractGameSystem
    {
        [Inject] private GraphFSMManager _fsmManager;
        [Inject] private GameData        _gameData;
        [Inject] private DiContainer     _diContainer;
        [Inject] private LanvaTia.App.Core.AssetManagement.AssetManager _assetManager;

        public QuestInventory  questInventory;

        /// <summary>
        /// Initialize fills this from QuestConfig, and the public field and the Database property
        /// expose the same instance.
        /// </summary>
        public QuestDatabase _questDB = new QuestDatabase();
        
        #region Properties
        public QuestDatabase Database => _questDB;
        #endregion

        #region UNITI_EVENT
        void Start()
        {
            _gameData.OnPrepareSwitchProfileData += OnSwitchProfile;
            // The quest graphs live in an asset bundle: they start once the boot has loaded the bundles, after the profile.
            _assetManager.OnLoadFromLocalDone += isSuccess => Initialize();
        }
        
        void OnSwitchProfile()
        {
            // Writes the current graph progress into the inventory before the profile data is
            // switched.
            Save();
        }
        
        #endregion
        
        #region FUNCTIONS

        public void Initialize()
        {
            QuestConfig questConfig = _gameData.GetGlobalData<QuestConfig>();
            
            // Cleanup comes before Initialize so that a repeated call starts from a fresh state
            // machine set. The database is cleared before it is refilled for the same reason, so
            // quests are not added twice.
            _fsmManager.Cleanup();
            _fsmManager.Initialize(questConfig);
            
            Database.ClearCollection();
            Database.AddCollection(questConfig.quest);
            
            // Until this assignment Save returns early, because questInventory is still null.
            questInventory = _gameData.GetProfileData<QuestInventory>();
            
            UpdateGraph();
        }

        public void UpdateGraph()
        {
            // Each saved active quest goes to RunGraph, then the auto graph runs, and the profile
            // is saved once at the end.
            foreach (var actQuest in questInventory.ActiveQuests)
            {
                _fsmManager.RunGraph(actQuest);
            }
            
            //Auto graph
            _fsmManager.RunAutoGraph();
            
            _gameData.SaveProfileData();
        }

        void OnDestroy()
        {
            Save();
        }

        void OnApplicationPause(bool pauseStatus)
        {
            if(pauseStatus)
                Save();
        }

        public void Save()
        {
            // Catches calls that arrive before Initialize, such as a pause or destroy before the
            // bundles have loaded.
            if (questInventory == null)
                return;
            
            var temp = _fsmManager.ExportSaveModel();

            // Each exported graph model goes to the inventory through AddActiveQuest, and one
            // profile save follows.
            foreach (var graph in temp)
            {
                questInventory.AddActiveQuest(graph);
            }
            
            _gameData.SaveProfileData();
        }

        public void ActiveQuest(string questId)
        {
            QuestModel quest = _questDB.GetQuestWithId(questId);
            // An unknown id starts no graph, but the profile is still saved.
            if (quest != null)
            {
                _fsmManager.RunGraph(quest.GraphId, questId);
            }
            
            _gameData.SaveProfileData();
        }

        public void TrackActiveQuest()
        {
            // Reuses the pause path with true, so this performs a Save.
            OnApplicationPause(true);
        }

        public void CompleteQuest(string questId)
        {
            questInventory.CompleteQuest(questId);
            
            _gameData.SaveProfileData();
        }

        public bool CheckQuestComplete(string questId)
        {
            // The answer comes only from the inventory; the database is not consulted.
            return questInventory.CheckCompleteQuest(questId);
        }

        public void AbandonQuest(string questId)
        {
            questInventory.AbandonQuest(questId);
            
            _gameData.SaveProfileData();
        }

        public List<QuestModel> GetActiveQuest()
        {
            List<QuestModel> result = new List<QuestModel>();
            
            foreach (QuestSaveModel actQuest in questInventory.ActiveQuests)
            {
                // Ids missing from the database are left out.
                var quest = _questDB.GetQuestWithId(actQuest.QuestId);
                if (quest != null)
                {
                    result.Add(quest);
                }
            }

            return result;
        }

        public List<QuestModel> GetCompletedQuest()
        {
            List<QuestModel> result = new List<QuestModel>();

            // As in GetActiveQuest, ids missing from the database are skipped, so the result can
            // be shorter than the completed list.
            foreach (var comQuest in questInventory.CompletedQuest)
            {
                var quest = _questDB.GetQuestWithId(comQuest.QuestId);
                if (quest != null)
                {
                    result.Add(quest);
                }
            }
            
            return result;
        }

        public List<QuestModel> GetAbandonedQuest()
        {
            List<QuestModel> result = new List<QuestModel>();
            
            foreach (var abaQuest in questInventory.AbandonedQuest)
            {
                var quest = _questDB.GetQuestWithId(abaQuest.QuestId);
                if (quest != null)
                {
                    result.Add(quest);
                }
            }
            
            return result;
        }

        public List<QuestModel> GetAllQuest()
        {
            // Returns a new list of the database's items, whatever the inventory holds.
            return _questDB.GetListItemDetail.ToList();
        }

        #endregion
    }
}
