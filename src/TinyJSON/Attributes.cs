/*
 * Declares the attributes that mark members for TinyJSON's encoder and decoder; StoreState here
 * tags OnParseComplete with AfterDecode to derive hasSaleItems from the decoded products.
 */
using System;

namespace TinyJSON
{
	[Obsolete("Load has been renamed to AfterDecodeAttribute")]
	public sealed class Load : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
	public class AfterDecodeAttribute : Attribute
	{
	}

	/// <summary>
	/// With AllowMultiple false, a member can carry at most one alias.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
	public sealed class AliasAttribute : Attribute
	{
		string m_Alias;

		public AliasAttribute(string alias)
		{
			this.alias = alias;
		}

		public string alias
		{
			get
			{
				return m_Alias;
			}
			set
			{
				m_Alias = value;
			}
		}
	}

	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
	public class BeforeEncodeAttribute : Attribute
	{
	}

	/// <summary>
	/// Passing true makes any use of Skip a compile error, while using Load only gives a warning.
	/// </summary>
	[Obsolete("Skip has been renamed to Exclude", true)]
	public sealed class Skip : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
	public sealed class ExcludeAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
	public sealed class IncludeAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class TypeHintAttribute : Attribute
	{
	}
}
