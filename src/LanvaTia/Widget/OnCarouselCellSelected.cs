/*
 * Callback that receives the carousel cell that was selected.
 */
using UnityEngine;

namespace LanvaTia.Widget
{
    public delegate void OnCarouselCellSelected(WCarouselCell cell);
}
