/*
 * A wallet snapshot as ID/quantity pairs, produced by CurrencyWallet.GenerateData, which leaves
 * out zero balances.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LanvaTia.App.VirtualCurrency
{
	public class CurrencyWalletSaveData
	{
		public List<CurrencyObjectData> currencyObjects = new List<CurrencyObjectData>();

		public class CurrencyObjectData
		{
			public string currencyID;
			public double quantity;

			public CurrencyObjectData()
			{}

			public CurrencyObjectData(string id, double quan)
			{
				quantity = quan;
				currencyID = id;
			}
		}
	}
}
