/*
 * ScriptableObject asset, made from the VirtualGoods/GameItemConfig menu, holding an editable list
 * of GameItem entries.
 */
using UnityEngine;
using System.Collections.Generic;
using TinyJSON;

namespace LanvaTia.GameKit.VirtualGoods
{
    [System.Serializable]
    [CreateAssetMenu(menuName = "VirtualGoods/GameItemConfig", fileName = "GameItemConfig")]
    public class GameItemConfig : ScriptableObject
    {
        public List<GameItem> GameItems = new List<GameItem>();
    }
}
