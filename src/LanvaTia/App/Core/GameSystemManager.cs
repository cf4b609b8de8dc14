/*
 * Holds the AbstractGameSystem list and passes every lifecycle event to each system in list order.
 * GameSystems is null until InstallBindings builds it from child components and binds each one
 * under its concrete type. RegisterGameSystem adds more systems after that, as
 * InstallGameSystemsNode does. Unity pause and resume are only forwarded after SystemSetupDone.
 */
using UnityEngine;
using System.Collections.Generic;
using Zenject;

namespace LanvaTia.App.Core
{
    /// <summary>
    /// A game system manager stores all of the individual systems contained within a given seen.
    /// The game will most likely have a global game system game object. However each scenario may have its own.
    /// </summary>
    public class GameSystemManager : MonoBehaviour
    {
        public List<AbstractGameSystem> GameSystems { get; private set; }

        private bool isSystemSetupDone = false;

        private void OnDestroy()
        {
            GameSystems.Clear();
        }

        public void InstallBindings(DiContainer container)
        {
            // Replaces any earlier list, so systems registered before this call are no longer
            // broadcast to.
            GameSystems = new List<AbstractGameSystem>(gameObject.GetComponentsInChildren<AbstractGameSystem>());

            GameSystems.ForEach(gameSystem =>
            {
                // Bound by runtime type, so injection requests for that concrete class get this
                // instance.
                container.Bind(gameSystem.GetType()).FromInstance(gameSystem);
            });
        }

        public void RegisterGameSystem(AbstractGameSystem system)
        {
            GameSystems.Add(system);
        }

        public void UnresgisterGameSystem(AbstractGameSystem system)
        {
            GameSystems.Remove(system);
        }

        public void SystemSetupDone()
        {
            isSystemSetupDone = true;
        }

        /// <summary>
        /// Unity passes true when the app pauses and false when it resumes. Before SystemSetupDone
        /// both are ignored.
        /// </summary>
        void OnApplicationPause(bool pauseStatus)
        {
            //only accessible after gamesystemmanager is set up
            if (isSystemSetupDone)
            {
                if (pauseStatus)
                {
                    OnAppPaused();
                }
                else
                {
                    OnAppResumed();
                }
            }
        }

        public void OnAppPaused()
        {
            // Order is child order from InstallBindings followed by registration order.
            GameSystems.ForEach(system =>
            {
                system.OnAppPaused();
            });
        }

        public void OnAppResumed()
        {
            GameSystems.ForEach(system =>
            {
                system.OnAppResumed();
            });
        }

        public void OnContextLoaded(Context aContext)
        {
            GameSystems.ForEach(system =>
            {
                system.OnContextLoaded(aContext);
            });
        }

        public void OnContextUnloaded(Context aContext)
        {
            GameSystems.ForEach(system =>
            {
                system.OnContextUnloaded(aContext);
            });
        }

        public void OnLevelLoaded(Level aLevel)
        {
            GameSystems.ForEach(system =>
            {
                system.OnLevelLoaded(aLevel);
            });
        }

        public void OnLevelReset(Level aLevel)
        {
            GameSystems.ForEach(system =>
            {
                system.OnLevelReset(aLevel);
            });
        }
    }
}
