/*
 * Asset made from the VirtualGoods/RarityType menu that holds one RarityType, exposed read-only
 * through Rarity.
 */
using UnityEngine;

namespace LanvaTia.GameKit.VirtualGoods
{
    [System.Serializable]
    [CreateAssetMenu(menuName = "VirtualGoods/RarityType", fileName = "RarityType")]
    public class RariryTypeObject : ScriptableObject
    {
        [SerializeField]
        RarityType rarity;

        public RarityType Rarity
        {
            get { return this.rarity; }
        }
    }
}
