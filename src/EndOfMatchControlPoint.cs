using UnityEngine;

/// <summary>
/// Where rewards fly to on the end-of-match screen: the gem counter, or the chest spot when
/// IsChestControlPosition is set.
/// </summary>
public class EndOfMatchControlPoint : MonoBehaviour
{
    public bool IsChestControlPosition;
}
