/*
 * Per-profile record of currency balances as ID/quantity pairs. CurrencyWalletManager updates
 * entries in place by ID, and CurrencyWallet.LoadFromData rebuilds a wallet from them.
 */
using System.Collections.Generic;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Sys;


namespace LanvaTia.App.VirtualCurrency
{
	public class CurrencyLocalData : IProfileData
	{
		public List<CurrencyObjectData> currencyObjects = new List<CurrencyObjectData> ();

		public class CurrencyObjectData
		{
			public string currencyID;
			public double quantity;

			public CurrencyObjectData ()
			{
			}

			public CurrencyObjectData (string id, double quan)
			{
				quantity = quan;
				currencyID = id;
			}
		}
	}
}
