/*
 * Keeps collection groups keyed by their Id and offers adding, replacing, lookup and array
 * snapshots of the ids and groups. The private map is marked for TinyJSON serialization.
 */
using System.Collections.Generic;
using LanvaTia.GameKit.Collection.Model;
using TinyJSON;

namespace LanvaTia.GameKit.Collection
{
    public class CollectionDatabase
    {
        [Include]
        private Dictionary<string, CollectionGroup> collector = new Dictionary<string, CollectionGroup>();

        /// <summary>
        /// Adds or overwrites by Id, so when the list repeats an Id the later entry wins; existing
        /// entries with other ids stay.
        /// </summary>
        public void AddCollection(List<CollectionGroup> items)
        {
            foreach(CollectionGroup data in items)
            {
                collector[data.Id] = data;
            }
        }

        /// <summary>
        /// Replaces the whole contents with a copy of the given map instead of merging, so later
        /// changes to the argument don't reach it.
        /// </summary>
        public void AddCollection(Dictionary<string, CollectionGroup> collecion)
        {
            collector = new Dictionary<string, CollectionGroup>(collecion);
        }

        public void AddItem(CollectionGroup item)
        {
            collector[item.Id] = item;
        }

        public void ClearCollection()
        {
            collector.Clear();
        }

        /// <summary>
        /// Returns null for an unknown id.
        /// </summary>
        public CollectionGroup GetCollectionWithId(string id)
        {
            if (collector.ContainsKey(id))
            {
                return collector[id];
            }
            return null;
        }

        /// <summary>
        /// A new snapshot is made on each read; ids here and groups from GetListItemDetail come out
        /// in the same dictionary order.
        /// </summary>
        public string[] GetListItemId
        {
            get
            {
                string[] result = new string[collector.Keys.Count];
                collector.Keys.CopyTo(result, 0);
                return result;
            }
        }

        public CollectionGroup[] GetListItemDetail
        {
            get
            {
                CollectionGroup[] result = new CollectionGroup[collector.Values.Count];
                collector.Values.CopyTo(result, 0);
                return result;
            }
        }

        public override string ToString()
        {
            string result = string.Empty;

            foreach(KeyValuePair<string, CollectionGroup> pair in collector)
            {
                result += pair.Value.ToString();
                result += "\n";
            }
            return result;
        }
    }
}
