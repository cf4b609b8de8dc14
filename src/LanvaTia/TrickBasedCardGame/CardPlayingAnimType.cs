/*
 * Animation used when a card is played: none, or highlighting its suit.
 */
namespace LanvaTia.TrickBasedCardGame
{
    public enum CardPlayingAnimType
    {
        None,
        HighlightSuit
    }
}
