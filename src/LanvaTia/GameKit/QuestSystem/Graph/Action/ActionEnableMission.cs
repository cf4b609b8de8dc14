/*
 * Quest graph action that, on entry, enables every mission named in missionName through the
 * injected MissionManager, then finishes in the same call. It mirrors the disable-mission action,
 * which walks the same kind of name list.
 */
using Framework.Graph.Visualize.Core;
using System.Collections.Generic;
using UnityEngine;
using LanvaTia.App.Core.Data;
using LanvaTia.GameKit.Achievement.Mission;
using Zenject;

namespace LanvaTia.GameKit.QuestSystem.Graph.Action
{
    [System.Serializable]
    [CreateActionMenu("Action/Mission/Enable mission", "Enable mission")]
    [ActionInfo("Enable the mission by name so that it can be generated into side mission tab")]
    public class ActionEnableMission : GraphBaseAction
    {
        #region --- DATA ---
        [Inject]
        protected GameData _gameData;
   
        [Inject]
        protected MissionManager _mission;

        /// <summary>
        /// Each name is handed to EnableMissionByName in list order; with an empty list nothing is
        /// enabled and the action simply finishes.
        /// </summary>
        public List<string> missionName = new List<string>();
        #endregion
        #region --- Public Method ---
        public override void RunAsDebug()
        {
            this.OnEnter();
        }

        public override void OnEnter()
        {
            base.OnEnter();
            foreach (var name in missionName)
            {
                _mission.EnableMissionByName(name);
            }
            this.Finish();
        }
        #endregion
    }
}
