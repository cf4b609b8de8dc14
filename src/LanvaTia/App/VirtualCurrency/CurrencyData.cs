/*
 * Global game data listing currency entries; CurrencyTypeManager loads one CurrencyType asset
 * named by each entry's CurrencyId.
 */
using System.Collections.Generic;
using UnityEngine;
using LanvaTia.App.Core.Data;


namespace LanvaTia.App.VirtualCurrency
{ 
	public class CurrencyData : IGlobalData
	{
		public List<CurrencyDatas> currencyTypeAssetNames = new List<CurrencyDatas>();
	}

	public class CurrencyDatas
	{
		public string CurrencyId;
		public string Name;
		public double Quantity;
	}
}
