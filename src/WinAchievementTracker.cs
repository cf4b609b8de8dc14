/*
 * Turns a finished card game into achievement progress. On one event id it ranks every player and
 * takes the first player's rank as the result to test. For each active mission it reads optional
 * goal values: mode, opponent, at-least rank and exact rank. It then bumps counters whose keys
 * join TrackingTypeString with those values. Most counters are saved as they change, then the
 * mission as a whole, unless a mode or opponent check skips it. Start sets the tracking type to
 * Win after the base setup.
 */
using System.Collections.Generic;
using UnityEngine;
using LanvaTia.GameKit.Achievement;
using LanvaTia.GameKit.Achievement.Mission;
using LanvaTia.TrickBasedCardGame;

public class WinAchievementTracker : AchievementBehaviour
{
    protected override void Start()
    {
        base.Start();
        _trackingType = MissionType.Win;
    }

    public override void HandleEvent(int eventId, object data)
    {
        // Only this event id is handled. data must be a CardGameManager or null, since the cast
        // throws on any other type. A null payload skips the missions, and base.HandleEvent still
        // runs afterwards.
        if (eventId == 1991799220)
        {
            CardGameManager cGameManager = (CardGameManager)data;
            // Stays empty when no mode is current, so any mission with a modeId goal then fails
            // the mode check.
            string curPlayingMode = string.Empty;
            if (_matchManager.GetCurrentPlayingMode != null)
            {
                curPlayingMode = _matchManager.GetCurrentPlayingMode.ModeId;
            }

            if (!ReferenceEquals(cGameManager, null))
            {
                List<int> rankList = GetListRank(cGameManager);
                BaseAchievement[] list = GetActiveMission();
                // Every goal below is tested against the first player's rank; an empty player list
                // would throw here.
                int myRank = rankList[0];

                foreach (BaseAchievement mission in list)
                {
                    // Goal section
                    string modeId = string.Empty;
                    string opponentId = string.Empty;
                    int atleastRank = 0;
                    int mustbeRank = -1;
                    int containPosition = int.MaxValue;

                    // Goal keys are optional. A missing or unparsable atleastRank is 0, and a
                    // missing or unparsable mustbeRank is -1, which means no exact rank is
                    // required.
                    if (mission.Metadata.Goal.ContainsKey(MissionObjectKeys.modeId.ToString()))
                    {
                        modeId = mission.Metadata.Goal[MissionObjectKeys.modeId.ToString()];
                    }

                    if (mission.Metadata.Goal.ContainsKey(MissionObjectKeys.opponentId.ToString()))
                    {
                        opponentId = mission.Metadata.Goal[MissionObjectKeys.opponentId.ToString()];
                    }

                    if (mission.Metadata.Goal.ContainsKey(MissionObjectKeys.atleastRank.ToString()))
                    {
                        if (!int.TryParse(mission.Metadata.Goal[MissionObjectKeys.atleastRank.ToString()], out atleastRank))
                        {
                            atleastRank = 0;
                        }
                    }

                    if (mission.Metadata.Goal.ContainsKey(MissionObjectKeys.mustbeRank.ToString()))
                    {
                        if (!int.TryParse(mission.Metadata.Goal[MissionObjectKeys.mustbeRank.ToString()], out mustbeRank))
                        {
                            mustbeRank = -1;
                        }
                    }

                    // A rank of 0 bumps the plain TrackingTypeString key for every mission,
                    // whatever its goals.
                    if(myRank== 0)
                    {
                        _achievementManager.UpdateProgress(mission.Name, TrackingTypeString, 1);
                        _achievementManager.SaveProgress(mission.Name, TrackingTypeString);
                    }

                    // An exact rank, when set, replaces the at-least test. With no rank goals,
                    // atleastRank 0 means only rank 0 counts, and it bumps the "_0" key. With
                    // atleastRank 2, ranks 0, 1 and 2 each bump the "_2" key.
                    if (mustbeRank == -1)
                    {
                        if (myRank <= atleastRank)
                        {
                            string track = string.Format(TrackingTypeString + "_{0}", atleastRank);
                            _achievementManager.UpdateProgress(mission.Name, track, 1);
                            _achievementManager.SaveProgress(mission.Name, track);
                        }
                    }
                    else
                    {
                        if (myRank == mustbeRank)
                        {
                            string track = string.Format(TrackingTypeString + "_{0}", mustbeRank);
                            _achievementManager.UpdateProgress(mission.Name, track, 1);
                            _achievementManager.SaveProgress(mission.Name, track);
                        }
                    }

                    // A mode goal that differs from the current mode skips the rest of this
                    // mission, including the opponent checks and the final mission save.
                    if (!string.IsNullOrEmpty(modeId))
                    {
                        if (modeId != curPlayingMode)
                        {
                            continue;
                        }
                        if (mustbeRank == -1)
                        {
                            if (myRank <= atleastRank)
                            {
                                string track = string.Format(TrackingTypeString + "_{0}", modeId);
                                _achievementManager.UpdateProgress(mission.Name, track, 1);
                                _achievementManager.SaveProgress(mission.Name, track);
                            }
                        }
                        else
                        {
                            if (myRank == mustbeRank)
                            {
                                string track = string.Format(TrackingTypeString + "_{0}", modeId);
                                _achievementManager.UpdateProgress(mission.Name, track, 1);
                                _achievementManager.SaveProgress(mission.Name, track);
                            }
                        }
                    }

                    // Finds the first player whose EnemyID equals the goal. Its index in Players
                    // lines up with rankList, which GetListRank fills in the same order. If no
                    // such player exists, the rest of the mission is skipped.
                    if (!string.IsNullOrEmpty(opponentId))
                    {
                        bool foundEnemy = false;
                        int turn = 0;
                        foreach (TrickPlayer player in cGameManager.Players)
                        {
                            if (player.EnemyID == opponentId)
                            {
                                foundEnemy = true;
                                break;
                            }
                            turn++;
                        }

                        if (!foundEnemy)
                        {
                            continue;
                        }
                        
                        if (turn < 0 || turn >= rankList.Count)
                        {
                            continue;
                        }

                        // The opponent's rank. For example, myRank 0 against an opponent at rank 2
                        // passes the myRank < containPosition test and bumps the key built from
                        // the opponent id.
                        containPosition = rankList[turn];

                        if (mustbeRank == -1)
                        {
                            if (myRank <= atleastRank)
                            {
                                string track = string.Format(TrackingTypeString + "_{0}_{1}", opponentId, atleastRank);
                                _achievementManager.UpdateProgress(mission.Name, track, 1);
                                _achievementManager.SaveProgress(mission.Name, track);
                            }
                        }
                        else
                        {
                            if (myRank == mustbeRank)
                            {
                                string track = string.Format(TrackingTypeString + "_{0}_{1}", opponentId, mustbeRank);
                                _achievementManager.UpdateProgress(mission.Name, track, 1);
                                _achievementManager.SaveProgress(mission.Name, track);
                            }
                        }

                        // This test is independent of the rank goals: any rank below the
                        // opponent's bumps the key made from the opponent id alone.
                        if (myRank < containPosition)
                        {
                            string track = string.Format(TrackingTypeString + "_{0}", opponentId);
                            _achievementManager.UpdateProgress(mission.Name, track, 1);
                            _achievementManager.SaveProgress(mission.Name, track);
                        }
                        
                    }

                    // With both goals set, this point is reached only after the mode matched and
                    // the opponent was found. containPosition stays int.MaxValue otherwise, but
                    // the non-empty checks exclude that case. These combined keys get no per-key
                    // SaveProgress; only the mission-wide save follows.
                    if (mustbeRank == -1)
                    {
                        if (!string.IsNullOrEmpty(modeId) && !string.IsNullOrEmpty(opponentId) && myRank < containPosition)
                        {
                            string track = string.Format(TrackingTypeString + "_{0}_{1}", opponentId, modeId);
                            _achievementManager.UpdateProgress(mission.Name, track, 1);
                            // Within the combined case, passing the at-least test adds a second
                            // key that also carries the rank.
                            if (myRank <= atleastRank)
                            {
                                track = string.Format(TrackingTypeString + "_{0}_{1}_{2}", opponentId, modeId, atleastRank);
                                _achievementManager.UpdateProgress(mission.Name, track, 1);
                            }

                        }
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(modeId) && !string.IsNullOrEmpty(opponentId) && myRank < containPosition)
                        {
                            string track = string.Format(TrackingTypeString + "_{0}_{1}", opponentId, modeId);
                            _achievementManager.UpdateProgress(mission.Name, track, 1);
                            if(myRank == mustbeRank)
                            {
                                track = string.Format(TrackingTypeString + "_{0}_{1}_{2}", opponentId, modeId, mustbeRank);
                                _achievementManager.UpdateProgress(mission.Name, track, 1);
                            }

                        }
                    }

                    _achievementManager.SaveProgress(mission.Name);
                }
            }
            base.HandleEvent(eventId, data);
        }
    }

    /// <summary>
    /// One rank per player in Players order, taken from the team's round score, so teammates share
    /// a rank. The capacity of 4 is only a starting size.
    /// </summary>
    private List<int> GetListRank(CardGameManager data)
    {
        List<int> rLL = new List<int>(4);
        int numberOfPlayers = data.Players.Count;
        TrickPlayer tp = null;
        int rank = 0;
        for (int i = 0; i < numberOfPlayers; ++i)
        {
            tp = data.Players[i];
            rank = data.RoundScore.GetRank(tp.Team);
            rLL.Add(rank);
        }
        return rLL;
    }
}
