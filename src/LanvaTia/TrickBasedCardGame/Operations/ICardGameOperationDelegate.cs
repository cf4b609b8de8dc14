/*
 * Receives the notice that a card game operation has finished.
 */
using LanvaTia.CardEngine;

namespace LanvaTia.TrickBasedCardGame.Operations
{
    public interface ICardGameOperationDelegate
    {
        void OperationComplete();
    }
}
