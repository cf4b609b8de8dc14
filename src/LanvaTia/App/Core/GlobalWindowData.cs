using UnityEngine;

namespace LanvaTia.App.Core
{
    /// <summary>
    /// Similar to the Level data but made for global UIWindows. These are separate because when they are present
    /// they need to load and maintain their loaded state even during level changes.
    /// </summary>
    [CreateAssetMenu(fileName = "aGlobalWindowData", menuName = "GlobalWindowData/Create GlobalWindowData", order = 1)]
    public class GlobalWindowData : SceneMetaData
    {
        [SerializeField]
        private string m_Description;

        public string description { get { return m_Description; } set { m_Description = value; } }
    }
}
