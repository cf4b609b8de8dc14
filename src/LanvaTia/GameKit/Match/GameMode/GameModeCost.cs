namespace LanvaTia.GameKit.Match.GameMode
{
    /// <summary>
    /// What entering a mode (or a respin, a redo, a banner) costs: nothing, Value of currency
    /// CurrencyId, or a watched ad.
    /// </summary>
    public class GameModeCost
    {
        public GameModeCostType Type;
        public string CurrencyId;
        public float Value;
    }
}
