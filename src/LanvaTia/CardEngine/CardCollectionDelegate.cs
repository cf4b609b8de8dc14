/*
 * Callback with no parameters, used for card collection notices.
 */
using UnityEngine;

namespace LanvaTia.CardEngine {
public delegate void CardCollectionDelegate();
} // namespace LanvaTia.CardEngine
