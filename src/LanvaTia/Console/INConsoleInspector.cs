/*
 * Defines the markers and the category level of a console menu. CategoryAttribute carries one or
 * more category names, and HideAttribute is a flag; both can be placed on classes and fields.
 * CategoryModel wraps a MenuItemModel and forwards Present and Dismiss to that item's callbacks
 * when they are set. CategoryView binds a ListView to its own observed list in Awake, and each
 * Setup replaces the list's contents with the items of the new category.
 */
using System.Collections.Generic;

namespace LanvaTia.Console
{
    using System;
    using System.Linq;
    using UnityEngine;
    using UnityEngine.UI;

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Field)]
    public class CategoryAttribute : Attribute
    {
        public string[] categories;
        public CategoryAttribute(params string[] _categories)
        {
            categories = _categories;
        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Field)]
    public class HideAttribute : Attribute
    {
        public HideAttribute() { }
    }


    [Serializable]
    public class CategoryModel : ItemModel
    {
        public MenuItemModel item;

        /// <summary>
        /// Both calls do nothing when the item has no callback set.
        /// </summary>
        public void Present() { if (item.OnCategoryPresent != null) item.OnCategoryPresent(); }
        public void Dismiss() { if (item.OnCategoryDismiss != null) item.OnCategoryDismiss(); }

        public static CategoryModel Create(MenuItemModel item) { return new CategoryModel { item = item }; }
    }

    public class CategoryView : ItemView<CategoryModel>
    {
        [SerializeField] private ListView _itemsView = null;
        private readonly ObservedList<ItemModel> _itemsModel = new ObservedList<ItemModel>();

        public void Awake()
        {
            // Binds the list once, so later Setup calls only change the list's contents.
            _itemsView.Setup(_itemsModel);
        }

        public override void Setup(ItemModel model)
        {
            base.Setup(model);

			// Loops over a copy, because removing from _itemsModel while enumerating it directly
			// would break the loop.
			foreach (var item in _itemsModel.ToList()) // shallow copy
			{
                _itemsModel.Remove(item);
            }

            _itemsModel.Clear();

            // Adds the category's items in their stored order.
            foreach (var item in Model.item.items)
            {
                _itemsModel.Add(item);
            }
        }
    }
}
