/*
 * Models the item catalogue: GameItem records with type, rarity, usage and display metadata, and a
 * GameItemCollector that indexes them by id and filters them by type or rarity. Items enter the
 * collector through AddItem or AddCollection, and a later item with an id already stored replaces
 * the earlier one. Type filters compare GameItemType values by their TypeName text, so two
 * separate instances with the same name match. GameItemMeta supplies the name, description,
 * localization keys and a key/value map from which a sprite name is resolved, and two
 * ScriptableObject wrappers let a GameItemType be authored as an asset.
 */
using System.Collections.Generic;
using UnityEngine;
using TinyJSON;
using LanvaTia.App.Core.Data;

namespace LanvaTia.GameKit.VirtualGoods
{
    /// <summary>
    /// One catalogue entry; fields marked Include and SerializeField are written by both Unity's
    /// serializer and TinyJSON, and the public properties just read and write those same fields.
    /// </summary>
    [System.Serializable]
    public class GameItem : IVirtualGoods
    {
        /// <summary>
        /// The id is also the key the collector files this item under, so changing it after the
        /// item is added leaves the item stored under its old id.
        /// </summary>
        [ManifestId]
        [Include, SerializeField]
        public string itemId;

        [Include, SerializeField]
        public UsageType usageType;

        [Include, SerializeField]
        public RarityType rarity;

        [Include, SerializeField]
        public GameItemType itemType;

        [Include, SerializeField]
        public GameItemMeta meta;

        public int LimitQuantity = 0;

        public string ItemId
        {
            get { return this.itemId; }
            set
            {
                this.itemId = value;
            }
        }

        public UsageType UsageType
        {
            get
            {
                return this.usageType;
            }
            set
            {
                this.usageType = value;
            }
        }

        public RarityType Rarity
        {
            get
            {
                return this.rarity;
            }
            set
            {
                this.rarity = value;
            }
        }

        public GameItemType ItemType
        {
            get
            {
                return this.itemType;
            }
            set
            {
                this.itemType = value;
            }
        }

        public GameItemMeta Meta
        {
            get
            {
                return this.meta;
            }
            set
            {
                this.meta = value;
            }
        }

        /// <summary>
        /// Builds a multi-line dump with numbered id, rarity, usage and type lines, then the meta
        /// name, description and one indented "+key = value" line per additionInfo entry in
        /// dictionary order. Meta must be set, because its name and description are read before any
        /// null check; only additionInfo may be null.
        /// </summary>
        public override string ToString()
        {
            string addInfoStr = string.Format("\ta) Name = {0}\n\tb) Description = {1}\n\t- Addition information : \n", Meta.name, Meta.description);

            if (Meta.additionInfo != null)
            {
                string keyValue = string.Empty;
                foreach (KeyValuePair<string,string> kv in Meta.additionInfo)
                {
                    keyValue += string.Format("\t\t +{0} = {1}\n", kv.Key, kv.Value);
                }
                addInfoStr += keyValue;
            }

            return string.Format("[GameItem: \n" +
                "1) ItemId = {0}\n" +
                "2) Rarity = {1}\n" +
                "3) UsageType = {2}\n" +
                "4) ItemType = {3}\n" +
                "5) Meta = \n{4}]\n",
                this.ItemId,
                this.Rarity.Rarity,
                this.UsageType.ToString(),
                this.ItemType.TypeName,
                addInfoStr);
        }
    }
    
    public class GameItemCollector
    {
        [Include]
        Dictionary<string, GameItem> collector = new Dictionary<string, GameItem>();
        public GameItemCollector() { }

        /// <summary>
        /// Merges into the current contents: adding items with ids a, b, a leaves two entries,
        /// holding the second a, and items under other ids stay.
        /// </summary>
        public void AddCollection(List<GameItem> items)
        {
            foreach (var item in items)
            {
                collector[item.ItemId] = item;
            }
        }

        /// <summary>
        /// Unlike the list overload, this replaces all contents with a copy of the given
        /// dictionary, so earlier items are dropped and later changes to the passed dictionary do
        /// not reach the collector.
        /// </summary>
        public void AddCollection(Dictionary<string, GameItem> collecion)
        {
            collector = new Dictionary<string, GameItem>(collecion);
        }

        public void AddItem(GameItem item)
        {
            collector[item.ItemId] = item;
        }

        public void ClearCollection()
        {
            collector.Clear();
        }

        /// <summary>
        /// Returns null rather than throwing when the id is absent.
        /// </summary>
        public GameItem GetItemWithId(string id)
        {
            if(this.collector.ContainsKey(id))
            {
                return this.collector[id];
            }else
            {
                return null;
            }
        }

        /// <summary>
        /// Scans every item and keeps those whose type has the same TypeName; results follow
        /// dictionary enumeration order, and the array is empty when nothing matches.
        /// </summary>
        public GameItem[] GetItemWithType(GameItemType type)
        {
            List<GameItem> returnItems = new List<GameItem>();
            foreach (var item in this.collector)
            {
                if(item.Value.ItemType == type)
                {
                    returnItems.Add(item.Value);
                }
            }

            return returnItems.ToArray();
        }

        /// <summary>
        /// Same scan, but compares each item's TypeName with the given string through
        /// string.Equals, so case matters.
        /// </summary>
        public GameItem[] GetItemWithType(string typeName)
        {
            List<GameItem> returnItems = new List<GameItem>();
            foreach (var item in this.collector)
            {
                if (item.Value.ItemType == typeName)
                {
                    returnItems.Add(item.Value);
                }
            }

            return returnItems.ToArray();
        }

        public GameItem[] GetItemWithTypeAndRarity(GameItemType type, RarityType rarity)
        {
            List<GameItem> returnItems = new List<GameItem>();
            foreach (var item in this.collector)
            {
                if (item.Value.ItemType == type && item.Value.Rarity==rarity)
                {
                    returnItems.Add(item.Value);
                }
            }

            return returnItems.ToArray();
        }

        public GameItem[] GetItemWithTypeAndRarity(string typeName, string rariry)
        {
            List<GameItem> returnItems = new List<GameItem>();
            foreach (var item in this.collector)
            {
                if (item.Value.ItemType == typeName && item.Value.Rarity == rariry)
                {
                    returnItems.Add(item.Value);
                }
            }

            return returnItems.ToArray();
        }


        public string[] GetListItemId
        {
            get
            {
                string[] returnArray = new string[this.collector.Keys.Count];
                this.collector.Keys.CopyTo(returnArray, 0);
                return returnArray;
            }
        }

        /// <summary>
        /// Each read returns a new array, but it holds the stored GameItem objects, so editing an
        /// item through it changes the item in the collector.
        /// </summary>
        public GameItem[] GetListItemDetail
        {
            get
            {
                GameItem[] returnArray = new GameItem[this.collector.Values.Count];
                this.collector.Values.CopyTo(returnArray, 0);
                return returnArray;
            }
        }
    }

    /// <summary>
    /// Display data for an item; the localization key fields name localizationGroup as their group,
    /// and additionInfo holds extra string settings such as sprite names.
    /// </summary>
    [System.Serializable]
    public class GameItemMeta
    {
        [ManifestLocalizeGroup]
        public string localizationGroup;

        [ManifestLocalize("localizationGroup")]
        public string localizationKeyNameSingular;
        [ManifestLocalize("localizationGroup")]
        public string localizationKeyNamePlural;
        [ManifestLocalize("localizationGroup")]
        public string localizationKeyDesc;

        [ManifestId]
        public string name;
        public string description;
        public Dictionary<string, string> additionInfo = new Dictionary<string, string>();

        /// <summary>
        /// Takes the first key present in the order spriteName, spriteSmall, spriteMedium,
        /// spriteLarge, else the name; with only spriteMedium and spriteLarge set it returns the
        /// spriteMedium value.
        /// </summary>
        public string spriteName
        {
            get
            {
                if(additionInfo.ContainsKey("spriteName"))
                {
                    return additionInfo["spriteName"];
                }

                if(additionInfo.ContainsKey("spriteSmall"))
                {
                    return additionInfo["spriteSmall"];
                }

                if (additionInfo.ContainsKey("spriteMedium"))
                {
                    return additionInfo["spriteMedium"];
                }

                if (additionInfo.ContainsKey("spriteLarge"))
                {
                    return additionInfo["spriteLarge"];
                }
                return name;
            }
        }
    }

    /// <summary>
    /// Item category identified only by TypeName; the operators compare that text, not object
    /// identity.
    /// </summary>
    [System.Serializable]
    public class GameItemType
    {
        [ManifestId]
        public string TypeName;

        /// <summary>
        /// Two instances with equal TypeName compare equal; a null on either side gives false.
        /// </summary>
        public static bool operator == (GameItemType a, GameItemType b)
        {
            if (System.Object.ReferenceEquals(a, null)) return false;
            if (System.Object.ReferenceEquals(b, null)) return false;
            return a.TypeName.Equals(b.TypeName);
        }

        public static bool operator != (GameItemType a, GameItemType b)
        {
            if (System.Object.ReferenceEquals(a, null)) return false;
            if (System.Object.ReferenceEquals(b, null)) return false;
            return !a.TypeName.Equals(b.TypeName);
        }

        /// <summary>
        /// Lets a type be compared to a plain name string, which the string overloads of the
        /// collector's filters rely on.
        /// </summary>
        public static bool operator ==(GameItemType a, string typeName)
        {
            if (System.Object.ReferenceEquals(a, null)) return false;
            return a.TypeName.Equals(typeName);
        }

        public static bool operator != (GameItemType a, string typeName)
        {
            if (System.Object.ReferenceEquals(a, null)) return false;
            return !a.TypeName.Equals(typeName);
        }
    }

    /// <summary>
    /// Asset created from the VirtualGoods/GameItemType menu so a GameItemType can be set up in the
    /// editor and read through ItemType.
    /// </summary>
    [System.Serializable]
    [CreateAssetMenu(menuName = "VirtualGoods/GameItemType", fileName = "GameItemType")]
    public class GameItemTypeObject : ScriptableObject
    {
        [SerializeField]
        GameItemType itemType;

        public GameItemType ItemType
        {
            get { return this.itemType; }
        }
    }
}
