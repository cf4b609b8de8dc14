/*
 * Global data entry with medium and low resolution sizes and the ScaleData LodManager reads;
 * LevelResolution names levels 0 to 2.
 */
using LanvaTia.App.Core.Data;

[Manifest()]
[DontSave()]
public class ResolutionData : IGlobalData
{
    public int WidthMedium = 0;
    public int HeightMedium = 0;

    public int WidthLow = 0;
    public int HeightLow = 0;

    public ScaleData scaleData;

}

public class LevelResolution
{
    public const int High = 0;
    public const int Medium = 1;
    public const int Low = 2;
}
