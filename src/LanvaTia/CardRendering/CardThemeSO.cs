/*
 * Theme asset: the name SetTheme matches, the prefab templates to clone, and sprite sheets
 * searched by texture name.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LanvaTia.CardRendering
{
    public class CardThemeSO : ScriptableObject
    {
        [SerializeField]
        public string themeName;

        [SerializeField]
        public GameObject cardWorldEntityTemplate;

        [SerializeField]
        public GameObject cardWidgetTemplate;

        [SerializeField]
        public List<CardSpriteSheet> spriteSheets = new List<CardSpriteSheet>();
    }
}
