using UnityEngine;
using Zenject;


namespace LanvaTia.App.Core
{
    /// <summary>
    /// A "level" is a unity term for a scene. It may be inaccurate to say that each level is a scene as it can be comprised of multiple scenes however
    /// it is easier to think of it as such. Each level has the ability to be loaded and unloaded to transition between other scenic worlds. The level
    /// file is also the main hub that allows all child objects within it to communicate to each other. It also provides hooks for items that are injected
    /// via Zenject through the use of the DiContainer. Thus all meta class should be injected weather its individual meta class injections, or from other
    /// game systems, or components that are injected into the container. If you find a problem where your class cannot find a reference make sure its injected
    /// into the container first. ONLY 1 instance should ever exist at any given time.
    /// </summary>
    public class Level : MonoBehaviour
    {
        /// <summary>
        /// Injected through Zenject, so the level must be in a scene whose container can resolve
        /// LevelManager.
        /// </summary>
        [Inject]
        [SerializeField]
        private LevelManager m_LevelManager;

        private void Start()
        {
            // Notifying on Start means the level manager learns of the level only after all Awake
            // calls in the scene have run.
            m_LevelManager.LevelLoaded(this);
        }

        private void Update()
        {

        }
    }
}
