/*
 * Data for one store tab; StoreTabBody assigns its Refresh to OnRefesh.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LanvaTia.GameKit.RewardSystem;
using LanvaTia.GameKit.Store;

[Serializable]
public class TabItemModel
{
	public StoreConfig.Tab tab;
	public string header;
	public List<StoreItemModel> items;
	public Action OnRefesh;
}
