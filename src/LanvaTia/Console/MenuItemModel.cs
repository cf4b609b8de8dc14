using System;
using System.Collections.Generic;

namespace LanvaTia.Console
{
    /// <summary>
    /// One entry of the command menu: a category holding items, or a command (its type). Presenting
    /// it opens it; dismissing a category closes it.
    /// </summary>
    public class MenuItemModel : ItemModel
    {
        public string name;
        public Type command;
        public List<ItemModel> items = new List<ItemModel>();
        public Action OnCategoryPresent;
        public Action OnCategoryDismiss;
    }
}
