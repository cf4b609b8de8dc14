/*
 * Links each trick player to a table seat with its own card prefab and transforms. Setup assigns
 * players by index, creates one CardView per seat, moves it to the seat and hides it. GetSeat
 * finds a seat by player reference.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LanvaTia.TrickBasedCardGame;
using System.Linq;

public class Seat : MonoBehaviour
{
    [System.Serializable]
    public class PlayerSeat
    {
        public TrickPlayer player;
        public AttachPrefab prefabCard;
        public Transform pile;
        public Transform seat;
        public Transform pos;
        /// <summary>
        /// Defaults to 180 unless set in the inspector.
        /// </summary>
        public float rot = 180;
        public CardView CardView { get { return prefabCard.Get<CardView>(); } }
    }

    public List<PlayerSeat> players;

    public void Setup(CardGameManager game)
    {
        // players needs at least as many entries as game.Players, or indexing fails; extra seats
        // keep no player but still get a card.
        for (int i = 0; i < game.Players.Count; i++)
        {
            players[i].player = game.GetPlayerAtIndex(i);
        }

        foreach (PlayerSeat p in players)
        {
            p.prefabCard.Create();
            p.CardView.transform.position = p.seat.position;
            p.CardView.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Same card creation as Setup, but it waits one frame first and then creates one seat's card
    /// per frame.
    /// </summary>
    IEnumerator CreateLazy()
    {
        yield return null;
        foreach(PlayerSeat p in players)
        {
            p.prefabCard.Create();
            p.CardView.transform.position = p.seat.position;
            p.CardView.gameObject.SetActive(false);
            yield return null;
        }
    }

    /// <summary>
    /// Matches by reference and returns null when the player has no seat.
    /// </summary>
    public PlayerSeat GetSeat(TrickPlayer player)
    {
        foreach (PlayerSeat p in players)
        {
            if (p.player == player)
            {
                return p;
            }
        }

        return players.FirstOrDefault(p => p.player == player);
    }




}
