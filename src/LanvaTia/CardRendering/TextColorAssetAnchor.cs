/*
 * Colours a card's text by looking up the card's key in an inspector list of id and colour pairs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace LanvaTia.CardRendering
{
    [System.Serializable]
    public class TextColor
    {
        [SerializeField]
        public Color color;

        [SerializeField]
        public string id;
    }

    public class TextColorAssetAnchor : AbstractAssetAnchor
    {
        [SerializeField]
        private Text m_Text;

        [SerializeField]
        private TextMesh m_TextMesh;

        /// <summary>
        /// Searched in list order, so an earlier entry with a given id hides any later ones with
        /// the same id.
        /// </summary>
        [SerializeField]
        private List<TextColor> m_TextColors = new List<TextColor>();

        public List<TextColor> TextColors
        {
            get { return m_TextColors; }
        }

        /// <summary>
        /// With map type CardSuit, an entry whose id is "hearts" colours a hearts card. A UI Text
        /// takes precedence over a TextMesh, and no match leaves the colour as it was.
        /// </summary>
        public override void ApplyAsset( LanvaTia.CardEngine.Card card, CardThemeSO theme )
        {
            if ( card != null && m_TextColors != null && ( m_Text != null || m_TextMesh != null ) )
            {
                string mapSearchPattern = GetMapSearchPattern( card );
                TextColor mappedColor = m_TextColors.FirstOrDefault( col => col.id == mapSearchPattern );

                if ( mappedColor != null )
                {
                    if ( m_Text != null )
                    {
                        m_Text.color = mappedColor.color;
                    }
                    else if ( m_TextMesh != null )
                    {
                        m_TextMesh.color = mappedColor.color;
                    }
                }
            }
        }
    }
}
