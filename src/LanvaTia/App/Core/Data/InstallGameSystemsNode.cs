using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Hearts.InGame;
using Jalnodor.Libraries.DarkMatter.Nucleus.Hive;
using Zenject;

namespace LanvaTia.App.Core.Data
{
    /// <summary>
    /// Responsible for setting up all the game systems from scratch
    /// </summary>
    [System.Serializable]
    [CreateAssetMenu(fileName = "InstallGameSystemsNode", menuName = "Managers/Bootstrapping/GameSystems")]
    internal class InstallGameSystemsNode : HiveDrone
    {

        /// <summary>
        /// Bound by the earlier installation step; these fields must be resolvable when the node is
        /// injected.
        /// </summary>
        [Inject]
        private Logger m_Logger;

        [Inject]
        private DiContainer m_DIContainer;

        [Inject]
        private GameSystemManager m_GameSystemManager;

        [SerializeField]
        private List<GameObject> m_GameSystemPrefabs = new List<GameObject>();

        [NonSerialized]
        private float m_Progress;

        /// <summary>
        /// Used to track /expose the completion process to inspectors
        /// </summary>
        public override float processProgress
        {
            get 
            { 
                return m_Progress; 
            }
        }

        /// <summary>
        /// happens per node and automatically collates its own completion status
        /// </summary>
        /// <param name="isReboot"></param>
        /// <returns></returns>
        public override IEnumerator ProcessNode(bool isReboot)
        {
            // On reboot the systems from the first boot are kept, so no duplicates are
            // instantiated or bound.
            if (isReboot) yield break;

            List<AbstractGameSystem> newSystems = new List<AbstractGameSystem>();

            for (int i = 0; i < m_GameSystemPrefabs.Count; i++ )
            {
                GameObject tInst = (GameObject)GameObject.Instantiate(m_GameSystemPrefabs[i]);
                AbstractGameSystem[] tSystems = tInst.GetComponentsInChildren<AbstractGameSystem>();
                for (int tSysIndex = 0; tSysIndex < tSystems.Length; tSysIndex++)
                {
                    newSystems.Add(tSystems[tSysIndex]);
                }
                // Parenting under the manager keeps the systems alive and grouped with the
                // manager's own children.
                tInst.transform.SetParent(m_GameSystemManager.transform);
            }

            // All systems are bound before any is injected, so a system can depend on another
            // created later in the same list.
            for (int i = 0; i < newSystems.Count; i++)
            {
                m_GameSystemManager.RegisterGameSystem(newSystems[i]);
                //bind the core managers first
                m_DIContainer.Bind(newSystems[i].GetType()).FromInstance(newSystems[i]);
            }

            // Performace is reduced if we do a for loop and mix the for loop with injection
            for (int i = 0; i < newSystems.Count; i++)
            {
                m_DIContainer.Inject(newSystems[i]);
            }

            // Progress jumps straight from 0 to 1; there is no partial reporting per prefab.
            m_Progress = 1f;

            yield return null;
        }

    }
}
