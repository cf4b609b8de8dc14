/*
 * An amount of one CurrencyType with arithmetic and comparison operators; its fields are set only
 * in the constructor. Arithmetic operators always return a new object and never change an operand.
 * In mixed-currency operations, the right operand is converted into the left operand's units by
 * dividing by the left type's rate toward it, and the result keeps the left type. These operations
 * throw when no rate exists. Equals and GetHashCode use reference identity, while == and !=
 * compare converted quantities.
 */
using System;


namespace LanvaTia.App.VirtualCurrency
{
	public class CurrencyObject
	{
		private CurrencyType m_CurrencyType;
		private double m_Quantity = 0;

		public CurrencyObject(CurrencyType type, double quantity)
		{
			m_CurrencyType = type;
			m_Quantity     = quantity;
		}

		public CurrencyType CurrencyType
		{
			get { return m_CurrencyType; }
		}

		public double Quantity
		{
			get { return m_Quantity; }
		}

		public override string ToString ()
		{
			return Quantity + " " + CurrencyType;
		}
			
		/// <summary>
		/// Multiplies by this type's rate toward the target: 10 of a type whose rate to the target
		/// is 100 becomes 1000 of the target. Converting to its own type uses rate 1, and a missing
		/// rate throws.
		/// </summary>
		public CurrencyObject AsCurrency(CurrencyType currencyType)
		{
			if(m_CurrencyType.HasConversion(currencyType))
				return new CurrencyObject(currencyType, Quantity*m_CurrencyType.ConversionRate(currencyType));
			else
				throw new Exception("Unable to convert currency.");
		}
			
		/* SETUP ALL OPERATOR OVERRIDES */

		private static bool IsEqualQuantity(CurrencyObject a, CurrencyObject b)
		{
			// The same CurrencyType instance compares raw quantities. Otherwise b is expressed in
			// a's units by dividing by a's rate toward b; with rate 100, b = 500 gives 5 to
			// compare with a, using exact double equality.
			if (a.CurrencyType == b.CurrencyType)
				return a.Quantity == b.Quantity;
			else
			{
				double conversionRate = 0;
				if (a.CurrencyType.HasConversion(b.CurrencyType, out conversionRate))
					return a.Quantity == b.Quantity*(1/conversionRate);
				else
					throw new Exception("Unable to convert currency.");
			}
		}

		private static bool IsQuantityGreaterThan(CurrencyObject a, CurrencyObject b)
		{
			if (a.CurrencyType == b.CurrencyType)
				return a.Quantity > b.Quantity;
			else
			{
				double conversionRate = 0;
				if (a.CurrencyType.HasConversion(b.CurrencyType, out conversionRate))
					return a.Quantity > b.Quantity*(1/conversionRate);
				else
					throw new Exception("Unable to convert currency.");
			}
		}

		/// <summary>
		/// Uses identity only, so Equals and == can disagree: two distinct objects of 5 gold are ==
		/// but not Equals.
		/// </summary>
		public override bool Equals(Object obj)
		{
			return ReferenceEquals(this, obj);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Matches currencies by CurrencyID. On a mismatch, b is converted into a's units as in
		/// IsEqualQuantity, and the sum keeps a's type.
		/// </summary>
		public static CurrencyObject operator +(CurrencyObject a, CurrencyObject b)
		{
			if(a.CurrencyType.CurrencyID == b.CurrencyType.CurrencyID)
				return new CurrencyObject(a.CurrencyType, a.Quantity + b.Quantity);
			else
			{
				double conversionRate = 0;
				if (a.CurrencyType.HasConversion(b.CurrencyType, out conversionRate))
					return new CurrencyObject(a.CurrencyType, a.Quantity + b.Quantity*(1/conversionRate));
				else
					throw new Exception("Unable to convert currency.");					
			}
		}

		/// <summary>
		/// Matches on the CurrencyType reference rather than CurrencyID, then converts the same way
		/// as operator +.
		/// </summary>
		public static CurrencyObject operator-(CurrencyObject a, CurrencyObject b)
		{
			if(a.CurrencyType == b.CurrencyType)
				return new CurrencyObject(a.CurrencyType, a.Quantity - b.Quantity);
			else
			{
				double conversionRate = 0;
				if (a.CurrencyType.HasConversion(b.CurrencyType, out conversionRate))
					return new CurrencyObject(a.CurrencyType, a.Quantity - b.Quantity*(1/conversionRate));
				else
					throw new Exception("Unable to convert currency.");					
			}
		}

		/// <summary>
		/// The double is taken as already being in a's currency.
		/// </summary>
		public static CurrencyObject operator +(CurrencyObject a, double quantity)
		{
			return new CurrencyObject(a.CurrencyType, a.Quantity + quantity);
		}

		public static CurrencyObject operator -(CurrencyObject a, double quantity)
		{
			return new CurrencyObject(a.CurrencyType, a.Quantity - quantity);
		}

		public static CurrencyObject operator *(CurrencyObject a, double quantity)
		{
			return new CurrencyObject(a.CurrencyType, a.Quantity*quantity);
		}

		/// <summary>
		/// Negation lets CurrencyWallet subtract by adding a negated amount.
		/// </summary>
		public static CurrencyObject operator -(CurrencyObject a)
		{
			return new CurrencyObject(a.CurrencyType, -a.Quantity);
		}

		/// <summary>
		/// Two nulls are equal and a single null is unequal. Otherwise quantities are compared
		/// after conversion, which throws for currencies with no rate.
		/// </summary>
		public static bool operator==(CurrencyObject a, CurrencyObject b)
		{
			if(ReferenceEquals(a, b))
				return true;
			if(ReferenceEquals(a, null) || ReferenceEquals(b, null))
			{
				return ReferenceEquals(a, null) && ReferenceEquals(b, null) ? true : false;
			}
			return IsEqualQuantity(a, b);	
		}

		/// <summary>
		/// Compares only the quantity and ignores the type; a must not be null.
		/// </summary>
		public static bool operator==(CurrencyObject a, double quantity)
		{
			return a.Quantity == quantity;
		}

		public static bool operator!=(CurrencyObject a, double quantity)
		{
			return !(a.Quantity == quantity);
		}

		public static bool operator!=(CurrencyObject a, CurrencyObject b)
		{
			if(ReferenceEquals(a, b))
				return false;
			if(ReferenceEquals(a, null) || ReferenceEquals(b, null))
			{
				return ReferenceEquals(a, null) && ReferenceEquals(b, null) ? false : true;
			}
			return !IsEqualQuantity(a, b);	
		}

		public static bool operator>(CurrencyObject a, CurrencyObject b)
		{
			return IsQuantityGreaterThan(a, b);
		}

		/// <summary>
		/// These are built from the two helpers, so like &gt; they throw when no rate exists, and
		/// both operands must be non-null.
		/// </summary>
		public static bool operator<(CurrencyObject a, CurrencyObject b)
		{
			return !IsQuantityGreaterThan(a, b) && !IsEqualQuantity(a, b);
		}

		public static bool operator>=(CurrencyObject a, CurrencyObject b)
		{
			return IsQuantityGreaterThan(a, b) || IsEqualQuantity(a, b);
		}

		public static bool operator<=(CurrencyObject a, CurrencyObject b)
		{
			return !IsQuantityGreaterThan(a, b) || IsEqualQuantity(a, b);
		}
	}
}
