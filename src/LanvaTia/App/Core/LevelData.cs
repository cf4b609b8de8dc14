/*
 * ScriptableObject asset, made from the Level menu, that adds a level name and description to
 * SceneMetaData. Both are set in the inspector and are read-only from code.
 */
using UnityEngine;

using LanvaTia.App.Localization;

using Array = System.Array;


namespace LanvaTia.App.Core
{
    [CreateAssetMenu(fileName = "aLevelData", menuName = "Level/Create New LevelData", order = 1)]
    public class LevelData : SceneMetaData
    {
        public string description
        {
            get
            {
                return m_Description;
            }
        }
        public string levelName
        {
            get
            {
                return m_LevelName;
            }
        }

        [SerializeField]
        private string m_LevelName;

        [SerializeField]
        private string m_Description;
    }
}
