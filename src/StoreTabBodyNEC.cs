/*
 * Store tab body that keeps the grid and scroll settings set on the prefab.
 */
using UnityEngine;
using UnityEngine.UI;
using LanvaTia.GameKit.Store;

public class StoreTabBodyNEC : StoreTabBody
{
	protected override void SetupGrid()
	{
		//DO NOTHING
	}

}
