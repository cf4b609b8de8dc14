/*
 * Global data listing the virtual goods that GameItemDatabase loads into its catalogue.
 */
using System.Collections.Generic;
using LanvaTia.App.Core.Data;
using LanvaTia.GameKit.VirtualGoods;

[Manifest]
[DontSave]
public class VirtualGoodsConfig : IGlobalData
{
    public List<GameItem> virtualGoods = new List<GameItem>();
}
