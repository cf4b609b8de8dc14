using UnityEngine;

namespace LanvaTia.App.Core
{
    /// <summary>
    /// Encapsulates a sub-system of the entire game. This means the actual code for the sub-system game logic will inherit from this class.
    /// </summary>
    public class AbstractGameSystem : MonoBehaviour
    {
        public virtual void OnLevelLoaded(Level aLevel)
        {
        }

        public virtual void OnLevelReset(Level aLevel)
        {
        }

        public virtual void OnContextLoaded(Context aContext)
        {

        }
        public virtual void OnContextUnloaded(Context aContext)
        {

        }
        public virtual void OnAppPaused()
        {

        }
        public virtual void OnAppResumed()
        {

        }
    }
}
