/*
 * Serializable entries that link a rank or suit to a sprite, and a suit to a colour, so these
 * tables can be filled in the Inspector.
 */
using UnityEngine;

public partial class CardView
{
    [System.Serializable]
    public class RankRender
    {
        public string name;
        public int rank;
        public Sprite sprite;
    }

    [System.Serializable]
    public class SuitRender
    {
        public string name;
        public LanvaTia.CardEngine.Suit suit;
        public Sprite sprite;
    }

    [System.Serializable]
    public class SuitColor
    {
        public string name;
        public LanvaTia.CardEngine.Suit suit;
        public Color32 color;
    }
}
