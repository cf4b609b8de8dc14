/*
 * Gives every player a Team for the chosen partnership type and takes Team objects from a reusable
 * pool. Handle first returns every team handed out earlier to the free list and clears each
 * player's team. It then walks the seats: a player with no partner gets a fresh team, and a player
 * whose partner also has none gets one team shared with that partner. The manager's round score is
 * set up afterwards, once teams exist.
 */
using System;
using System.Collections.Generic;

namespace LanvaTia.TrickBasedCardGame.Operations
{
    public class SetPartners : CardGameOperation
    {
        private Team.PartnerShipType m_PartnerShipType;

        /// <summary>
        /// Free teams ready to hand out; GenTeam takes from the end.
        /// </summary>
        private List<Team> _teams = new List<Team>(4);
        /// <summary>
        /// Teams currently handed out, kept so ReuseTeam can return them all to _teams.
        /// </summary>
        private List<Team> _usingTeams = new List<Team>(4);

        public SetPartners(Team.PartnerShipType partnerShipType)
        {
            this.m_PartnerShipType = partnerShipType;
        }

        public Team GenTeam()
        {
            // An empty pool grows by four new teams at a time.
            if (_teams.Count == 0)
                ExtenTeam();

            int lastIdx = _teams.Count - 1;
            Team team = _teams[lastIdx];
            // Renew runs on every hand-out, so a team returned by ReuseTeam is renewed again
            // before it is reused.
            team.Renew();
            _teams.RemoveAt(lastIdx);

            _usingTeams.Add(team);
            return team;
        }

        public void ReuseTeam()
        {
            for(int i = 0; i < _usingTeams.Count; i++)
            {
                Team team = _usingTeams[i];
                _teams.Add(team);
            }
            _usingTeams.Clear();
        }

        public void ExtenTeam()
        {
            for(int i = 0; i < 4; i++)
            {
                Team team = new Team();
                team.Renew();
                _teams.Add(team);
            }
        }

        public override void Handle(CardGameManager manager)
        {
            ReuseTeam();

            for (int i = 0; i < manager.Players.Count; ++i) {
                manager.GetPlayerAtIndex (i).Team = null;
            }

            for (int i = 0; i < manager.Players.Count; ++i) {
                TrickPlayer player = manager.GetPlayerAtIndex (i);
                TrickPlayer partner = this.GetPartnerForPlayer (manager.GetPlayerAtIndex (i), manager);
                if (partner == null) {
                    player.Team = GenTeam();
                } else {
                    // Only the first of the pair assigns the shared team; when the partner's turn
                    // comes, both already have it and nothing changes.
                    if (partner.Team == null && player.Team == null) {
                        player.Team = GenTeam();
                        partner.Team = player.Team;
                    }
                }
            }

            manager.SetupRoundScore ();

            this.Complete ();
        }

        private TrickPlayer GetPartnerForPlayer(TrickPlayer player, CardGameManager manager)
        {
            int index = player.GetIndex ();
            switch (this.m_PartnerShipType) {
                case Team.PartnerShipType.FIXED_ACROSS:
                    // FIXED_ACROSS pairs each seat with the one half the table away. With 4
                    // players, seat 0 pairs with 2 and seat 1 with 3.
                    index += manager.Players.Count / 2;
                    if (index >= manager.Players.Count) {
                        index -= manager.Players.Count;
                    }
                    break;
                case Team.PartnerShipType.FREE_FOR_ALL:
                    return null;
            }
            // Any type other than the two cases leaves the index unchanged, so the player counts
            // as its own partner and gets a team of its own.
            return manager.GetPlayerAtIndex (index);
        }
    }
}
