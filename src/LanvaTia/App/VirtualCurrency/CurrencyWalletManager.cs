/*
 * Keeps a wallet and its profile record in step, and saves the profile after each change. Wallet
 * and CurrencyLocalData are public fields that must be assigned before any method runs.
 */
using LanvaTia.App.Core;
using LanvaTia.App.Core.AssetManagement;
using LanvaTia.App.Core.Data;
using Zenject;


namespace LanvaTia.App.VirtualCurrency
{
	public class CurrencyWalletManager : AbstractGameSystem
	{		
		public delegate void EventOnUpdateCurrency();
		public event EventOnUpdateCurrency OnUpdateCurrency;
		[Inject]
		private GameData _gameData;

		public CurrencyWallet Wallet;
		public CurrencyLocalData CurrencyLocalData;

		/// <summary>
		/// Sets rather than adds: the record for the ID (ordinal match) and the wallet entry both
		/// take obj.Quantity, and then the profile is saved.
		/// </summary>
		public void AddCurrency(CurrencyObject obj)
		{
			var newData = new CurrencyLocalData.CurrencyObjectData (obj.CurrencyType.CurrencyID, obj.Quantity);
			var checkData = CurrencyLocalData.currencyObjects.Find (data => string.CompareOrdinal(newData.currencyID, data.currencyID) == 0);
			if (checkData != null)
			{
				checkData.quantity = newData.quantity;
			}
			else
			{
				CurrencyLocalData.currencyObjects.Add (newData);	
			}

			Wallet.SetCurrency (new CurrencyObject (obj.CurrencyType, obj.Quantity));
			OnSaveCurrency ();
		}

		/// <summary>
		/// A bare CurrencyType holding only the ID is enough, because the wallet matches by
		/// CurrencyID.
		/// </summary>
		public double GetValueCurrency(string id)
		{
			var currencyType = new CurrencyType { CurrencyID = id };
			return Wallet.QuantityOfCurrency (currencyType);
		}

		/// <summary>
		/// Applies a delta only to currencies already in the wallet and ignores unknown IDs. For
		/// example, holding 10 and passing −3 stores and saves 7, then raises OnUpdateCurrency.
		/// </summary>
		public void UpdateQuantity(string id, double quantity)
		{
			var currencyType = new CurrencyType { CurrencyID = id };
			var obj = Wallet.GetCurrency (currencyType);
			if (obj != null)
			{
				var newQuantity = Wallet.QuantityOfCurrency(currencyType) + quantity;
				CurrencyObject newObj = new CurrencyObject (currencyType, newQuantity);
				AddCurrency (newObj);
				if (OnUpdateCurrency != null)
				{
					OnUpdateCurrency ();
				}
			}
		}

		public void OnSaveCurrency()
		{
			_gameData.SaveProfileData ();
		}

		public CurrencyType InitCurrency(string id, string name)
		{
			var currencyType = new CurrencyType {
				CurrencyID = id,
				CurrencyName = name,
			};
			return currencyType;
		}
	}
}
