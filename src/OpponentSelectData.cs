/*
 * Holds profile data for choosing opponents: a spin flag plus chosen opponents keyed by integer,
 * each pairing an opponent id with a reward id.
 */
using System.Collections.Generic;
using LanvaTia.App.Core.Data;

public class ChoosenOpponent
{
    public string id;
    public string rewardId;

    public ChoosenOpponent() {}

    public ChoosenOpponent(string _id, string _reward, bool _cheated = false)
    {
        id = _id;
        rewardId = _reward;
    }
}

public class OpponentSelectData : IProfileData
{
    public bool isSpinned;
    public Dictionary<int , ChoosenOpponent> choosenOpponent = new Dictionary<int, ChoosenOpponent>();
    
    /// <summary>
    /// Resets both the flag and the map while keeping the same dictionary instance.
    /// </summary>
    public void Clear()
    {
        isSpinned = false;
        choosenOpponent.Clear();
    }
}

public class OpponentSelectDataCheat : IProfileData
{
    public Dictionary<int, ChoosenOpponent> choosenOpponent = new Dictionary<int, ChoosenOpponent>();
    
    public void Reset()
    {
        choosenOpponent.Clear();
    }
}
