/*
 * Opponent seats Top, Left and Right; Right is set to 3, so the value 2 names no member.
 */
using UnityEngine;
using TMPro;
using System;
using LanvaTia.CardEngine;
using LanvaTia.TrickBasedCardGame;
using LanvaTia.Console;

namespace LanvaTia.Console {
public enum EnemyPosition {
    Top,
    Left,
    Right = 3
}
} // namespace LanvaTia.Console
