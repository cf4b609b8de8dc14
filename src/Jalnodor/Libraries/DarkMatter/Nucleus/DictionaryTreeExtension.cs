/*
 * Walks nested dictionaries along a key path and returns the value at its end, or the given
 * default. Each value before the last must itself be a Dictionary<K, V> stored as V. For example
 * keys ("a", "b") read obj["a"] as a dictionary, then its "b". A missing key, a value along the
 * way that isn't such a dictionary, or null or empty keys all give defaultValue.
 */
using System.Collections.Generic;

namespace Jalnodor.Libraries.DarkMatter.Nucleus
{
	public static class DictionaryTreeExtension
	{
		/// <summary>
		/// Attempts to return a value * at path * from 'keys'.
		/// Otherwise returns the default value.
		/// </summary>
		public static V GetValueForKeys<K, V>(
			this Dictionary<K, V> obj, 
			V defaultValue, 
			params K[] keys )
		{
			Dictionary<K, V> current = obj;
			V value = defaultValue;
			
			if( keys != null )
			{
				for( int i = 0; i < keys.Length; i++ )
				{
					K key = keys[i];
					
					if( !current.ContainsKey( key ) )
					{ break; }

					if( i == keys.Length - 1 )
					{
						value = current[ key ];
					}
					else
					{
						Dictionary<K, V> temp = current[ key ] as Dictionary<K, V>;
						if( temp != null )
						{
							current = temp;
						}
						else
						{
							break;
						}
					}
				}
			}

			return value;
		}
	}
}
