/*
 * Maps localization group names to integer IDs and back, using a list of pairs stored in a
 * ScriptableObject asset loaded from Resources. Each lookup scans the list in order, so the first
 * matching pair wins. A name miss returns MISSING_ID and an ID miss returns an empty string.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

namespace LanvaTia.App.Localization
{
    public class LocalizationGroupIDSO : ScriptableObject
    {
        private const string FILE_NAME = "LocalizationGroupIDSO";

        /// <summary>
        /// Returned for unknown names, so an unknown group still yields a lookup ID, which
        /// LocalizationManager builds from "-1/key".
        /// </summary>
        public const int MISSING_ID = -1;

        [SerializeField]
        public List<GroupID> groupIDs = new List<GroupID>();

        public int GetIDForName(string name)
        {
            var match = groupIDs.FirstOrDefault(element => element.name == name);

            if (match != null)
                return match.ID;

            return MISSING_ID;
        }

        public string GetNameForID(int ID)
        {
            var match = groupIDs.FirstOrDefault(element => element.ID == ID);

            if (match != null)
                return match.name;

            return string.Empty;
        }

        public static LocalizationGroupIDSO LoadInstance()
        {
            return Resources.Load<LocalizationGroupIDSO>(FILE_NAME);
        }
    }

    [System.Serializable]
    public class GroupID
    {
        [SerializeField]
        public int ID;

        [SerializeField]
        public string name;

        public GroupID(int ID, string name)
        {
            this.ID = ID;
            this.name = name;
        }
    }
}
