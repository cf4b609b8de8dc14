/*
 * Editor asset, made from the StarMap create menu, that holds a constellation's fill sprite,
 * position, scale and node points.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LanvaTia.GameKit.StarMap
{
    [CreateAssetMenu(fileName = "Constellation", menuName = "StarMap/Asset", order = 1)]
    public class ConstellationAsset : ScriptableObject
    {
        public Sprite fill;
        public Vector3 position;
        public Vector3 scale;
        public List<Vector2> nodes;
    }
}
