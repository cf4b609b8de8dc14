/*
 * CardSpriteSheet groups a texture with its sprites for theme lookup. CardWorldEntity sits on a
 * cloned card prefab, exposing its two text meshes and the Card that CardThemeManager sets after
 * styling.
 */
using System.Collections.Generic;
using UnityEngine;
using LanvaTia.CardEngine;

namespace LanvaTia.CardRendering
{
    [System.Serializable]
    public class CardSpriteSheet
    {
        [SerializeField]
        public Texture2D texture;

        [SerializeField]
        public List<Sprite> sprites = new List<Sprite>();
    }

    public class CardWorldEntity : MonoBehaviour
    {
        [SerializeField]
        private TextMesh m_TopText;

        [SerializeField]
        private TextMesh m_BottomText;

        private Card m_Card;

        public TextMesh TopText
        {
            get { return m_TopText; }
        }

        public TextMesh BottomText
        {
            get { return m_BottomText; }
        }

        public Card Card
        {
            get { return m_Card; }
        }

        /// <summary>
        /// Only stores the reference; the visuals are not updated here.
        /// </summary>
        public void SetCard( Card card )
        {
            m_Card = card;
        }
    }
}
