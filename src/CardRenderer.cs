using System.Collections.Generic;
using UnityEngine;
using LanvaTia.CardEngine;

/// <summary>
/// The face of a card in the current theme (the theme prefab CardRendererListener instantiates):
/// rank and suit sprites picked from the theme's lists, a highlight and a dimmed look for cards that
/// cannot be played.
/// </summary>
public class CardRenderer : MonoBehaviour
{
    public SpriteRenderer rank;
    public SpriteRenderer mainSuit;
    public GameObject highLight;
    public GameObject disable;

    public List<CardView.RankRender> ranks = new List<CardView.RankRender>();
    public List<CardView.SuitRender> suits = new List<CardView.SuitRender>();

    public void Setup(Card card)
    {
        CardView.RankRender rankRender = ranks.Find(r => r.rank == card.Rank);
        if (rankRender != null)
            rank.sprite = rankRender.sprite;

        CardView.SuitRender suitRender = suits.Find(s => s.suit.name == card.Suit.name);
        if (suitRender != null)
            mainSuit.sprite = suitRender.sprite;
    }

    public void Enable(bool enable)
    {
        disable.SetActive(!enable);
    }

    public void HightLight(bool enable)
    {
        highLight.SetActive(enable);
    }
}
