/*
 * Redo settings held by GamePlayConfig: switch, cost, threshold, time, count and close permission.
 */
using LanvaTia.GameKit.Match.GameMode;

public class RedoConfig
{
    public bool enable = true;
    public GameModeCost cost;
    public int threshold = 10;
    public float time = 5f;
    public int number = -1;
    public bool isAllowClose;
}
