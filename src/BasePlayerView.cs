using UnityEngine;
using LanvaTia.TrickBasedCardGame;

/// <summary>
/// A seat's view: the player it answers for.
/// </summary>
public class BasePlayerView : MonoBehaviour
{
    protected TrickPlayer _player;

    public TrickPlayer Player { get { return _player; } }
}
