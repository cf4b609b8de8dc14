using System;
using System.Collections.Generic;
using UnityEngine;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Core.Data.V1;
using LanvaTia.CardEngine;
using Zenject;

namespace LanvaTia.TrickBasedCardGame.AI
{
    /// <summary>
    /// Information-set Monte-Carlo tree search for the card to play. Each iteration deals the cards
    /// the player cannot see at random into a simulated game (its own hand, the table, the won piles
    /// and the round data are copied), lets one UCBController per seat play the rest of the round
    /// through one shared tree, and adds every seat's placing (by match total) to the nodes passed.
    /// </summary>
    public class ISMCTSCardAI : MonoBehaviour
    {
        [Inject]
        private GameData _gameData;

        private CardGameManager m_Game;
        private CardGameManager m_Simulation;
        private List<UCBController> m_Controllers = new List<UCBController>();
        private List<Node> m_Path = new List<Node>();

        private HandArgument m_Hand = new HandArgument();
        private PileArgument m_PlayArea = new PileArgument();
        private List<PileArgument> m_WonPiles = new List<PileArgument>();
        private RoundDataArgument m_RoundData = new RoundDataArgument();
        private int[] m_HandCounts;
        private int[] m_RoundScores;
        private int[] m_PreviousTotals;

        public void Setup(CardGameManager game, string gameTypeId)
        {
            m_Game = game;
            CardGameData cardGameData = _gameData.GetGlobalData<CardGameData>();
            m_Simulation = new CardGameManager();
            m_Simulation.SetupSimulationConfig(_gameData, cardGameData, cardGameData.gameTypes[gameTypeId], gameTypeId);
            m_Simulation.RoundData = new RoundData();
            // Runs the setup operations (teams) without entering the state machine.
            m_Simulation.SetupState.Handle(m_Simulation);
            m_Simulation.onGameStateChanged += SimulationStateChanged;

            int count = m_Simulation.Players.Count;
            m_Controllers.Clear();
            m_WonPiles.Clear();
            for (int i = 0; i < count; i++)
            {
                UCBController controller = new UCBController(m_Simulation);
                controller.SetPlayer(m_Simulation.Players[i]);
                m_Controllers.Add(controller);
                m_Simulation.Players[i].onCardPlayed += SimulationCardPlayed;
                m_WonPiles.Add(new PileArgument());
            }
            m_HandCounts = new int[count];
            m_RoundScores = new int[count];
            m_PreviousTotals = new int[count];
        }

        /// <summary>
        /// Runs at least minSimulation rounds, and at least one per playable card, then calls back
        /// at once with the root whose children are the player's playable cards.
        /// </summary>
        public void DeterminePlay(TrickPlayer player, int minSimulation, Action<Node> onDetermined)
        {
            Snapshot(player);

            Node root = new Node();
            foreach (UCBController controller in m_Controllers)
            {
                controller.rootNode = root;
            }

            int iterations = Mathf.Max(minSimulation, player.GetPlayableCards().Count);
            for (int i = 0; i < iterations; i++)
            {
                Simulate(root);
            }

            onDetermined(root);
        }

        private void Snapshot(TrickPlayer player)
        {
            m_Hand.Copy(player.GetHand());
            m_PlayArea.Copy(m_Game.Table.PlayArea, m_Game);
            m_RoundData.Copy(m_Game.RoundData);
            for (int i = 0; i < m_Game.Players.Count; i++)
            {
                TrickPlayer p = m_Game.Players[i];
                m_WonPiles[i].Copy(p.GetWonTricksPile(), m_Game);
                m_HandCounts[i] = p == player ? -1 : p.GetHand().NumberOfCards;
                m_RoundScores[i] = p.GetScore();
                m_PreviousTotals[i] = m_Game.RoundScore.GetTotalScore(p.Team) - p.GetScore();
            }
        }

        private void Simulate(Node root)
        {
            Deck deck = m_Simulation.Table.Deck;
            foreach (TrickPlayer p in m_Simulation.Players)
            {
                p.GetHand().Clear();
            }
            deck.ReplaceCardsWithCardsFromCardGame(m_Game);

            for (int i = 0; i < m_Simulation.Players.Count; i++)
            {
                TrickPlayer p = m_Simulation.Players[i];
                if (m_HandCounts[i] < 0)
                {
                    m_Hand.Fill(p.GetHand(), deck);
                }
                m_WonPiles[i].Fill(p.GetWonTricksPile(), m_Simulation);
                p.Team.SetScore(m_RoundScores[i], Team.ScoreType.RESET);
                p.Active = m_Game.Players[i].Active;
            }
            m_PlayArea.Fill(m_Simulation.Table.PlayArea, m_Simulation);
            m_RoundData.Fill(m_Simulation.RoundData, m_Simulation);

            // Determinization: the unseen cards go out at random in the counts the real hands hold.
            deck.Shuffle();
            for (int i = 0; i < m_Simulation.Players.Count; i++)
            {
                for (int n = 0; n < m_HandCounts[i]; n++)
                {
                    m_Simulation.Players[i].GetHand().AddCard(deck.DrawTopCard());
                }
            }

            m_Simulation.leadingPlayerIndex = m_Game.leadingPlayerIndex;
            m_Simulation.activePlayerIndex = m_Game.activePlayerIndex;

            m_Path.Clear();
            m_Path.Add(root);
            foreach (UCBController controller in m_Controllers)
            {
                controller.activeNode = root;
            }

            // Plays synchronously until the round completes, where SimulationStateChanged pauses.
            m_Simulation.Pause();
            m_Simulation.ForcePlaying();
            m_Simulation.Unpause();
        }

        private void SimulationCardPlayed(TrickPlayer player, Card card)
        {
            Node node = m_Path[m_Path.Count - 1].Child(card);
            m_Path.Add(node);
            foreach (UCBController controller in m_Controllers)
            {
                controller.activeNode = node;
            }
        }

        private void SimulationStateChanged(CardGameState state)
        {
            if (state != m_Simulation.RoundCompleteState)
            {
                return;
            }
            m_Simulation.Pause();

            int count = m_Simulation.Players.Count;
            int[] totals = new int[count];
            for (int i = 0; i < count; i++)
            {
                totals[i] = m_PreviousTotals[i] + m_Simulation.Players[i].GetScore();
            }
            // Lowest total places first; equal totals share the better placing.
            int[] placings = new int[count];
            for (int i = 0; i < count; i++)
            {
                for (int j = 0; j < count; j++)
                {
                    if (totals[j] < totals[i])
                    {
                        placings[i]++;
                    }
                }
            }
            foreach (Node node in m_Path)
            {
                node.AddVisit(placings);
            }
        }
    }
}
