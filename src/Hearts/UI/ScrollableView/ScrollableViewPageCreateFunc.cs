/*
 * Delegate that builds a scroll view page object from a prefab.
 */
using UnityEngine;

namespace Hearts.UI.ScrollableView
{
    public delegate GameObject ScrollViewPageCreate(GameObject prefab);
}
