using System.Collections.Generic;
using UnityEngine;
using LanvaTia.App.Core.AssetManagement;
using LanvaTia.GameKit.VirtualGoods;

namespace LanvaTia.GameKit.InventoryManagement.Currency
{
	/// <summary>
	/// Icons of the catalogue items, from the "gameitem" asset bundle. An item names its sprites in
	/// additionInfo: "spriteSmall", "spriteMedium", "spriteLarge", and the same with "Gray" at the end
	/// for the inactive look. An id that is no item is taken as a sprite name.
	/// </summary>
	public class CurrencyGameItem
	{
		public const string ASSET_BUNDLE = "gameitem";

		Dictionary<string, GameItem> _items = new Dictionary<string, GameItem>();

		public void Initialize(GameItem[] items)
		{
			_items.Clear();
			foreach (GameItem item in items)
			{
				_items[item.ItemId] = item;
			}
		}

		public Sprite GetCurrencyImageIcon(AssetManager assetManager, string currencyId, CurrencyImageType imageType, bool isActive)
		{
			if (string.IsNullOrEmpty(currencyId))
			{
				return null;
			}
			return assetManager.LoadAsset<Sprite>(ASSET_BUNDLE, GetSpriteName(currencyId, imageType, isActive), true);
		}

		string GetSpriteName(string currencyId, CurrencyImageType imageType, bool isActive)
		{
			GameItem item;
			if (!_items.TryGetValue(currencyId, out item) || item.Meta == null)
			{
				return currencyId;
			}

			string key = "sprite" + imageType.ToString().Substring(0, 1) + imageType.ToString().Substring(1).ToLower() + (isActive ? string.Empty : "Gray");
			string spriteName;
			if (item.Meta.additionInfo != null && item.Meta.additionInfo.TryGetValue(key, out spriteName))
			{
				return spriteName;
			}
			return item.Meta.spriteName;
		}
	}
}
