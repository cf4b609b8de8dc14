/*
 * Persisted profile entry holding the chosen theme id; null or empty means none has been chosen.
 */
using LanvaTia.App.Core.Data;

public class ProfileCardTheme : IProfileData
{
	public string activeTheme;
}
