/*
 * Six ways to present a bundle reward, from not showing it at all to popup, toast, side-mission or
 * end-game sequences.
 */
using UnityEngine;

namespace LanvaTia.GameKit.RewardSystem
{
    public enum BundleRewardGiveType
    {
        DONT_SHOW,
        GENERIC,
        POPUP_SEQUENCE,
        TOAST_SEQUENCE,
        SIDE_MISSION_SEQUENCE,
        END_GAME_SEQUENCE,
    }
}
