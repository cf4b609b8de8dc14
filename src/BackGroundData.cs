using LanvaTia.App.Core.Data;

/// <summary>
/// Background config section, registered in GlobalData; no code reads any value of it.
/// </summary>
[Manifest]
[DontSave]
public class BackGroundData : IGlobalData
{
}

public class BackGroundDatas
{
}
