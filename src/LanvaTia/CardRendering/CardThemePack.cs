/*
 * Resource pack asset type that can be created from the editor's asset menu.
 */
using UnityEngine;
using LanvaTia.App.AssetManagement;

namespace LanvaTia.CardRendering
{
    [CreateAssetMenu( fileName = "CardThemePack", menuName = "CardTheme/CardThemePack", order = 1 )]
    public class CardThemePack : ResourcePack
    {

    }
}
