/// <summary>
/// Widget identifiers from Bankroll at zero through OpponentSelect, eight in all.
/// </summary>
public enum WidgetName
{
   Bankroll = 0, 
   StarMap,
   SideMission,
   FooterNotification,
   GameMode,
   ChestButton,
   CollectionButton,
   OpponentSelect
}
