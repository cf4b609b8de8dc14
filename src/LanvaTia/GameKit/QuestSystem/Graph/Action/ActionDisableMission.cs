/*
 * Quest graph action that, on entry, disables every mission named in missionName through the
 * injected MissionManager and then finishes in the same call, so the graph moves on without
 * waiting. RunAsDebug runs the same path.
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
    [CreateActionMenu("Action/Mission/Disable mission", "Disable mission")]
    [ActionInfo("Disable the mission by name so that it can't be generated into side mission tab")]
    public class ActionDisableMission : GraphBaseAction
    {
        #region --- DATA ---
        [Inject]
        protected GameData _gameData;
     
        [Inject]
        protected MissionManager _mission;

        /// <summary>
        /// Names are passed one by one in list order; an empty list disables nothing and the action
        /// still finishes.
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
                _mission.DisableMissionByName(name);
            }
            this.Finish();
        }
        #endregion
    }
}
