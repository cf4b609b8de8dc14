/*
 * Loads a card theme from a resource pack and builds card objects from its prefab templates.
 * SetTheme must run first, because CreateCardWorldEntity reads the theme it chooses.
 * UnloadCardTheme releases the pack and clears both theme fields. Dependencies arrive through
 * Zenject field injection.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;
using LanvaTia.App.AssetManagement;
using LanvaTia.App.Core.AssetManagement;
using LanvaTia.CardEngine;

namespace LanvaTia.CardRendering
{
    // Control resource funcs
    public class CardThemeManager
    {
        [Inject]
        private AssetManager m_AssetManager;

        [Inject]
        private ResourceLoader m_ResourceLoader;

        private string m_CurrentThemeResourcePackName;
        private CardThemeSO m_CurrentTheme;

        public void SetTheme( string resourcePackName, string themeName )
        {
            m_CurrentThemeResourcePackName = resourcePackName;
            m_ResourceLoader.PrepareResourcePack( m_CurrentThemeResourcePackName );
            m_ResourceLoader.LoadResources();

            List<CardThemeSO> themes = m_ResourceLoader.GetResourcePack( m_CurrentThemeResourcePackName ).GetResourcesOfType<CardThemeSO>();
            // The first theme whose name matches is used. With no match the theme is null, and
            // later builds fail on it.
            m_CurrentTheme = themes.FirstOrDefault( theme => theme.themeName == themeName );
        }

        public void UnloadCardTheme()
        {
            m_ResourceLoader.UnloadResourcePack( m_CurrentThemeResourcePackName );
            m_CurrentThemeResourcePackName = null;
            m_CurrentTheme = null;
        }

        /// <summary>
        /// Clones the template, then lets every active AbstractAssetAnchor in the clone, including
        /// one on the root, apply the current theme to the card.
        /// </summary>
        private GameObject BuildObject( GameObject template, Card card )
        {
            GameObject result = GameObject.Instantiate( template );

            // Retrive prefab anchor components
            AbstractAssetAnchor[] anchors = result.GetComponentsInChildren<AbstractAssetAnchor>();

            // Apply card data to all elements in prefab
            foreach ( AbstractAssetAnchor anchor in anchors )
            {
                anchor.ApplyAsset( card, m_CurrentTheme );
            }

            return result;
        }

        /// <summary>
        /// The template root must carry a CardWorldEntity; the card is attached after the anchors
        /// have styled the clone.
        /// </summary>
        public CardWorldEntity CreateCardWorldEntity( Card card )
        {
            CardWorldEntity result = BuildObject( m_CurrentTheme.cardWorldEntityTemplate, card ).GetComponent<CardWorldEntity>();
            result.SetCard( card );
            return result;
        }
    }
}
