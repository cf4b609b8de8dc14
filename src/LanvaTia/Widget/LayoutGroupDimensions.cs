/*
 * Serializable layout settings: whole-number padding for the left, right, top and bottom sides,
 * plus a float spacing between elements.
 */
using System;
using UnityEngine;

namespace LanvaTia.Widget
{
    [System.Serializable]
    public sealed class LayoutGroupDimensions
    {
        [SerializeField]
        public int paddingLeft;
        
        [SerializeField]
        public int paddingRight;
        
        [SerializeField]
        public int paddingTop;
        
        [SerializeField]
        public int paddingBottom;

        [SerializeField]
        public float elementSpacing;
    }
}
