/*
 * A Unity asset describing one currency: an ID, a display name, two icons, and conversion rates
 * keyed by the target currency's ID. A rate is the multiplier AsCurrency applies to reach the
 * target, and converting to itself always uses rate 1. ValidateConversionRate uses
 * CurrencyTypeManager to resolve the other currencies, then fills in or checks the reverse rates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LanvaTia.App.VirtualCurrency
{
	[Serializable]
	public class ConversionRates : Dictionary<string, double>
	{}

	[Serializable]
	[CreateAssetMenu(menuName = "VirtualCurrency/CurrencyType", fileName = "CurrencyType")]
	public class CurrencyType : ScriptableObject
	{
		[SerializeField] private string       m_CurrencyName;
		[SerializeField] private string       m_CurrencyID;
		[SerializeField] private Sprite       m_SmallIcon;
		[SerializeField] private Sprite       m_LargeIcon;

		[SerializeField] private ConversionRates m_ConversionRates = new ConversionRates();
		
		public string CurrencyID
		{
			get { return m_CurrencyID; }
			set { m_CurrencyID = value; }
		}

		public string CurrencyName
		{
			get
			{
				return m_CurrencyName;
			}
			set
			{
				m_CurrencyName = value;
			}
		}

		public Sprite SmallIcon
		{
			get { return m_SmallIcon; }
		}

		public Sprite LargeIcon
		{
			get { return m_LargeIcon; }
		}
		public override string ToString()
		{
			return m_CurrencyName;
		}

		/// <summary>
		/// Dictionary.Add throws ArgumentException if a rate for that ID already exists.
		/// </summary>
		public void AddConversionRate(CurrencyType conversionCurrency, double rate)
		{
			m_ConversionRates.Add(conversionCurrency.CurrencyID, rate);
		}

		/// <summary>
		/// Every key must name a currency registered with the manager. A reverse rate that already
		/// exists must equal 1/rate exactly as a double, or this throws. A missing reverse rate is
		/// added as 1/rate, so a rate of 4 gives the other currency 0.25.
		/// </summary>
		public void ValidateConversionRate(CurrencyTypeManager manager)
		{
			//Ensure that conversion rate between currency 1 and currency 2 is a multiplicative inverse of currency 1's to 2
			foreach(KeyValuePair<string, double> kvp in m_ConversionRates)
			{
				CurrencyType oppositeCurrency = manager.CurrencyType(kvp.Key);
				if(oppositeCurrency.HasConversion(this))
				{
					double thisConversionRate = ConversionRate(oppositeCurrency);
					double otherConversionRate = oppositeCurrency.ConversionRate(this);
					bool areValidInversedRates = thisConversionRate == (1 / otherConversionRate);
					if(!areValidInversedRates)
						throw new Exception("Conversion rates between currencies do not match.");
				}
				else
					oppositeCurrency.AddConversionRate(this, (1/kvp.Value));
			}
		}

		public bool HasConversion(CurrencyType currencyToConvert)
		{
			if(currencyToConvert == this)
				return true;
			if(m_ConversionRates.ContainsKey(currencyToConvert.CurrencyID))
				return true;
			return false;
		}

		/// <summary>
		/// Outputs 1 for itself, the stored rate for a known ID, and 0 when no rate exists.
		/// </summary>
		public bool HasConversion(CurrencyType currencyToConvert, out double conversionRate)
		{
			if(currencyToConvert == this)
			{
				conversionRate = 1;
				return true;
			}
			if(m_ConversionRates.ContainsKey(currencyToConvert.CurrencyID))
			{
				conversionRate = m_ConversionRates[currencyToConvert.CurrencyID];
				return true;
			}
			conversionRate = 0;
			return false;
		}

		public double ConversionRate(CurrencyType currencyToConvert)
		{
			if(currencyToConvert == this)
				return 1;

			if(this.HasConversion(currencyToConvert))
				return m_ConversionRates[currencyToConvert.CurrencyID];
			else
				throw new Exception("Invalid currency conversion.");
		}
	}
}
