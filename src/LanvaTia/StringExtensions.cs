/*
 * Trims a string, turns spaces into underscores and deletes everything except ASCII letters,
 * digits and underscores; null and empty strings are returned unchanged.
 */
using System.Text.RegularExpressions;

namespace LanvaTia
{
	public static class StringExtensions
	{
		static Regex AlphabetNumbericRegex 	= new Regex(@"[^A-Za-z0-9_]+");
		
		public static string TrimNonAlphanumeric(this string value) 
		{
			if (!string.IsNullOrEmpty(value)) {
				
				value = value.Trim().Replace(" ", "_");
				value = AlphabetNumbericRegex.Replace(value, string.Empty);
			}
			
			return value;
		}
	}
}
