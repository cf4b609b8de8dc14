using System.Collections.Generic;
using Hearts.UI.BannerNotification.Data;
using LanvaTia.App.Core.Data;

/// <summary>
/// The main menu's banners, by slot.
/// </summary>
[Manifest]
[DontSave]
public class BannerNotificationConfig : IGlobalData
{
	public List<BannerSlot> Slots = new List<BannerSlot>();
}
