/*
 * Defines a ScriptableObject asset holding an array of sprites, which can be created from the
 * asset menu. Also defines a WAbstractButton subclass that shows an icon sprite on an Image and
 * can hold a reference to such a pack.
 */
using UnityEngine;
using UnityEngine.UI;

[CreateAssetMenu(fileName = "aWIconButtonPack", menuName = "BriroRel/WIconButtonPack", order = 1)]
public class WIconButtonPack : ScriptableObject
{
    [SerializeField]
    private Sprite[] m_IconButtonPack;
}

namespace LanvaTia.Widget
{
    public class WIconButton : WAbstractButton
    {
        [SerializeField]
        private Image m_Image;

        [SerializeField]
        private WIconButtonPack m_WIconButtonPack;
        
        /// <summary>
        /// Sets the sprite directly; the assigned pack does not take part.
        /// </summary>
        public void SetIconImage(Sprite aSprite)
        {
            m_Image.sprite = aSprite;
        }

        public void SetWIconButtonPack(WIconButtonPack aWIconButtonPack)
        {
            m_WIconButtonPack = aWIconButtonPack;
        }
    }
}
