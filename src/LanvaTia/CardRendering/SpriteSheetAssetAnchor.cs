/*
 * Sets a sprite on a card prefab. It picks, from the theme, the sheet whose texture has the
 * configured name, then the sprite in it named after the card's key.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace LanvaTia.CardRendering
{
    public class SpriteSheetAssetAnchor : AbstractAssetAnchor
    {
        [SerializeField]
        private string m_SpriteSheetName;

        [SerializeField]
        private SpriteRenderer m_SpriteRenderer;

        [SerializeField]
        private Image m_Image;

        /// <summary>
        /// With map type CardRank and rank 12, the sprite named "12" is used. A SpriteRenderer
        /// takes precedence over an Image. A missing sheet or sprite leaves the visual unchanged,
        /// and theme itself must not be null.
        /// </summary>
        public override void ApplyAsset( LanvaTia.CardEngine.Card card, CardThemeSO theme )
        {
            if ( card != null && theme.spriteSheets != null )
            {
                CardSpriteSheet spriteSheet = theme.spriteSheets.FirstOrDefault( sheet => sheet.texture.name == m_SpriteSheetName );

                if ( spriteSheet != null )
                {
                    string mapSearchPattern = GetMapSearchPattern( card );
                    Sprite mappedSprite = spriteSheet.sprites.FirstOrDefault( sprite => sprite.name == mapSearchPattern );

                    if ( mappedSprite != null )
                    {
                        if ( m_SpriteRenderer != null )
                        {
                            m_SpriteRenderer.sprite = mappedSprite;
                        }
                        else if ( m_Image != null )
                        {
                            m_Image.sprite = mappedSprite;
                        }
                    }
                }
            }
        }
    }
}
