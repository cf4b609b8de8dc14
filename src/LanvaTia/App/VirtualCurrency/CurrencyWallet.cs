/*
 * Holds a list of currency amounts and merges them by CurrencyID, without conversion. AddToWallet
 * and SetCurrency replace the matching entry with a new or given object, and the move and operator
 * methods build on AddToWallet. Contents load from CurrencyLocalData, and GenerateData produces a
 * CurrencyWalletSaveData snapshot.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LanvaTia.App.VirtualCurrency
{
	public class CurrencyWallet
	{
		private List<CurrencyObject> m_WalletContents = new List<CurrencyObject>();

		public List<CurrencyObject> WalletContents
		{
			get { return m_WalletContents; }
		}

		/// <summary>
		/// Zero balances are left out of the snapshot; negative ones are kept.
		/// </summary>
		private CurrencyWalletSaveData GenerateData ()
		{
			var data = new CurrencyWalletSaveData ();
			for (int i = 0; i < m_WalletContents.Count; i++)
			{
				if(m_WalletContents[i].Quantity == 0)
					continue;
				data.currencyObjects.Add(new CurrencyWalletSaveData.CurrencyObjectData(m_WalletContents[i].CurrencyType.CurrencyID, m_WalletContents[i].Quantity));
			}
			return data;
		}

		/// <summary>
		/// The ! test relies on UnityEngine.Object's bool conversion, so IDs the manager does not
		/// know are skipped. Repeated IDs are summed through AddToWallet.
		/// </summary>
		public void LoadFromData(CurrencyLocalData data, CurrencyTypeManager typeManager)
		{
			foreach (var obj in data.currencyObjects)
			{
				if (!typeManager.CurrencyType (obj.currencyID))
					continue;
				AddToWallet (new CurrencyObject (typeManager.CurrencyType(obj.currencyID), obj.quantity));
			}
		}

		/// <summary>
		/// Matches by CurrencyID, not by reference, so any CurrencyType instance carrying the ID
		/// finds the entry; the first match is returned.
		/// </summary>
		private CurrencyObject FindCurrencyObjectInWalletOfType(CurrencyType type)
		{
			for(int i = 0; i < m_WalletContents.Count; ++i)
			{
				if(m_WalletContents[i].CurrencyType.CurrencyID == type.CurrencyID)
				{
					return m_WalletContents[i];
				}
			}
			return null;
		}

		public List<CurrencyObject> GetAllWalletContents()
		{
			return m_WalletContents;
		}

		/// <summary>
		/// An entry with quantity 0 counts as absent, while a negative quantity counts as present.
		/// </summary>
		public bool HasCurrency(CurrencyType currencyType)
		{
			var currency = FindCurrencyObjectInWalletOfType(currencyType);
			if(currency == null)
				return false;
			
			return QuantityOfCurrency(currencyType) == 0 ? false : true;
		}

		public double QuantityOfCurrency(CurrencyType currencyType)
		{
			var currency = FindCurrencyObjectInWalletOfType(currencyType);
			if(currency == null)
				return 0;

			return currency.Quantity;
		}

		public CurrencyObject GetCurrency(CurrencyType currencyType)
		{
			return FindCurrencyObjectInWalletOfType(currencyType);
		}

		/// <summary>
		/// Stores the given object itself rather than a copy, replacing any entry with the same ID.
		/// </summary>
		public void SetCurrency(CurrencyObject newCurrencyObject)
		{
			var matchingCurrencyInWallet = FindCurrencyObjectInWalletOfType(newCurrencyObject.CurrencyType);

			if(matchingCurrencyInWallet != null)
				m_WalletContents.Remove(matchingCurrencyInWallet);

			m_WalletContents.Add(newCurrencyObject);
		}

		/// <summary>
		/// Example: holding 5 and adding 3 of the same ID replaces the entry with a new object of
		/// 8, which carries the incoming object's CurrencyType instance.
		/// </summary>
		public void AddToWallet(CurrencyObject currency)
		{
			var matchingCurrencyInWallet = FindCurrencyObjectInWalletOfType(currency.CurrencyType);

			if(matchingCurrencyInWallet == null)
			{
				// A copy is stored when the currency is new. Otherwise a new object holding the
				// summed quantity is stored.
				var newCurrencyObj = new CurrencyObject(currency.CurrencyType, currency.Quantity);
				matchingCurrencyInWallet = newCurrencyObj;
				m_WalletContents.Add(newCurrencyObj);
			}
			else
			{					
				m_WalletContents.Remove(matchingCurrencyInWallet);

				var newCurrencyObj = new CurrencyObject(currency.CurrencyType, matchingCurrencyInWallet.Quantity + currency.Quantity);

				matchingCurrencyInWallet = newCurrencyObj;
				m_WalletContents.Add(newCurrencyObj);
			}
		}

		/// <summary>
		/// The source's entry is added here, then its negation is added back to the source, which
		/// leaves the source entry at 0 rather than removing it.
		/// </summary>
		public void MoveCurrencyFromWallet(CurrencyWallet sourceWallet, CurrencyType currencyType)
		{
			AddToWallet(sourceWallet.GetCurrency(currencyType));
			sourceWallet.AddToWallet(-sourceWallet.GetCurrency(currencyType));
		}

		/// <summary>
		/// Copies every source entry here through AddToWallet, then clears the source list.
		/// </summary>
		public void MoveAllCurrenciesFromWallet(CurrencyWallet sourceWallet)
		{
			List<CurrencyObject> contents = sourceWallet.GetAllWalletContents();
			foreach(CurrencyObject currencyObject in contents)
			{			
				AddToWallet(currencyObject);
			}
			sourceWallet.EmptyWallet();
		}

		public void EmptyWallet()
		{
			m_WalletContents.Clear();
		}

		public void AddToWallet(CurrencyWallet wallet)
		{
			foreach(CurrencyObject currency in wallet.WalletContents)
			{
				AddToWallet(currency);
			}
		}

		/// <summary>
		/// Wallet operators build a fresh wallet from copies and leave both operands untouched.
		/// </summary>
		public static CurrencyWallet operator+(CurrencyWallet a, CurrencyWallet b)
		{
			CurrencyWallet result = new CurrencyWallet();
			result.AddToWallet(a);
			result.AddToWallet(b);
			return result;
		}

		public static CurrencyWallet operator+(CurrencyWallet a, CurrencyObject b)
		{
			CurrencyWallet result = new CurrencyWallet();
			result.AddToWallet(a);
			result.AddToWallet(b);
			return result;	
		}

		public static CurrencyWallet operator-(CurrencyWallet a, CurrencyObject b)
		{
			CurrencyWallet result = new CurrencyWallet();
			result.AddToWallet(a);
			// Subtraction adds the negated amount, so a balance can go below zero.
			result.AddToWallet(-b);
			return result;
		}
	}
}
