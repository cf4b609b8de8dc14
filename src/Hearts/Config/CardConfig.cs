/*
 * Card input and hand behavior settings, with one small class per gesture or effect, collected in
 * CardConfig and held by VisualConfig.
 */
using UnityEngine;

namespace Hearts.Config
{
    [System.Serializable]
    public class CardConfig
    {
        public Drag drag;
        public DragPassThreshold dragPassThreshold;
        public Scroll scroll;
        public ClickFrame clickFrame;
        public Swipe swipe;
        public ShiftHand shiftHand;
        public Anchor anchor;
    }

    /// <summary>
    /// Drag is the only group here without an enable flag. It holds a cone angle and cone point
    /// plus a minimum, a straight-line switch and a threshold.
    /// </summary>
    public class Drag
    {
        public float coneAngle;
        public Vector2 conePoint;
        public float min;
        public bool isStraight;
        public float threshold;
    }

    [System.Serializable]
    public class DragPassThreshold
    {
        public bool enable = false;
    }

    [System.Serializable]
    public class Scroll
    {
        public bool enable;
    }

    public class Swipe
    {
        public bool enable;
        public float speed;
        public float angle;
    }

    public class ClickFrame
    {
        public bool enable;
    }

    public class ShiftHand
    {
        public bool enable;
        public float amount;
        public float time;
    }

    public class Anchor
    {
        public bool enable;
        public float time;
        public Vector2 point;
    }
}
