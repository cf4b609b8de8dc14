/*
 * Builds the command tree once, on first use of Root, and keeps _path, the chain of open
 * categories, in step with _categories, the observed list the categories view shows one item view
 * per entry of. Opening a category cuts the path back to its parent before appending it; opening a
 * command hands it to the execute view instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace LanvaTia.Console
{
    /// <summary>
    /// The command menu: a tree of the console's commands by their [Category] path, each named by
    /// its [Alias] (or its class name), [Hide] ones left out. Open categories are shown side by
    /// side from the top one down; opening a command presents it in the ExecuteCmdView.
    /// </summary>
    public class MenuView : MonoBehaviour
    {
        [SerializeField] private ListView _categoriesView = null;
        [SerializeField] private ExecuteCmdView _exeCmdView = null;

        /// <summary>
        /// _categories and _path keep the same count, entry i of _categories made from _path[i],
        /// because only Open and Truncate change them and they change both together.
        /// </summary>
        private readonly ObservedList<ItemModel> _categories = new ObservedList<ItemModel>();
        private readonly List<MenuItemModel> _path = new List<MenuItemModel>();
        private MenuItemModel _root;

        public bool IsDisplayed { get { return gameObject.activeSelf; } }

        private void Awake()
        {
            // Done in Awake so the list view is listening before OnEnable's first Open adds a
            // category.
            _categoriesView.Setup(_categories);
        }

        private void OnEnable()
        {
            // Only an empty path opens the root, so showing the menu again keeps the categories
            // open from last time.
            if (_path.Count == 0)
                Open(Root);
        }

        public void Dismiss()
        {
            _exeCmdView.Dismiss();
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Shows the menu opened down to the category reached by the names, from the top.
        /// </summary>
        public void ShowCategory(params string[] categories)
        {
            gameObject.SetActive(true);
            // With the root at index 0 of the path, this truncates to nothing and adds the root
            // again, so the walk always starts from the top.
            Open(Root);
            var node = Root;
            foreach (var name in categories)
            {
                node = node.items.OfType<MenuItemModel>().FirstOrDefault(item => item.command == null && item.name == name);
                // An unknown name stops the walk, leaving open the categories matched so far.
                if (node == null)
                    break;
                Open(node);
            }
        }

        private void Open(MenuItemModel node)
        {
            // Commands never go on the path; the open categories stay as they are.
            if (node.command != null)
            {
                _exeCmdView.Present(node);
                return;
            }

            // Reopening a category on the path drops it and all below before re-adding it; a new
            // one goes after the deepest open category holding it, e.g. path [root, A, B] and A's
            // child C gives index 1 + 1 = 2, so B goes and the path becomes [root, A, C].
            int index = _path.IndexOf(node);
            if (index < 0)
                index = _path.FindLastIndex(parent => parent.items.Contains(node)) + 1;
            Truncate(index);
            _path.Add(node);
            _categories.Add(CategoryModel.Create(node));
        }

        private void Close(MenuItemModel node)
        {
            // Closing removes the category and every category opened below it; one not on the path
            // is ignored.
            int index = _path.IndexOf(node);
            if (index >= 0)
                Truncate(index);
        }

        private void Truncate(int count)
        {
            // Removing from the end makes each step raise one OnRemoved for the last view.
            while (_path.Count > count)
            {
                _path.RemoveAt(_path.Count - 1);
                _categories.RemoveAt(_categories.Count - 1);
            }
        }

        private MenuItemModel Root
        {
            get
            {
                // Built once: commands are sorted by class name, and each category level is
                // created by the first command that needs it.
                if (_root == null)
                {
                    _root = Entry("Commands", null);
                    foreach (var command in DebugConsole.AllCommands.Values.OrderBy(type => type.Name))
                    {
                        if (Attribute.IsDefined(command, typeof(HideAttribute)))
                            continue;

                        var node = _root;
                        var category = (CategoryAttribute)Attribute.GetCustomAttribute(command, typeof(CategoryAttribute));
                        if (category != null)
                        {
                            foreach (var name in category.categories)
                            {
                                // Only categories match by name, so a command with the same name
                                // does not take a category's place.
                                var child = node.items.OfType<MenuItemModel>().FirstOrDefault(item => item.command == null && item.name == name);
                                if (child == null)
                                {
                                    child = Entry(name, null);
                                    node.items.Add(child);
                                }
                                node = child;
                            }
                        }
                        var alias = (AliasAttribute)Attribute.GetCustomAttribute(command, typeof(AliasAttribute));
                        node.items.Add(Entry(alias != null ? alias.Name : CommandName(command.Name), command));
                    }
                }
                return _root;
            }
        }

        private MenuItemModel Entry(string name, Type command)
        {
            var item = new MenuItemModel { name = name, command = command };
            // Each lambda captures its own item, so the entry opens or closes itself through this
            // view.
            item.OnCategoryPresent = () => Open(item);
            item.OnCategoryDismiss = () => Close(item);
            return item;
        }

        /// <summary>
        /// "InventoryAddCommand" gives "Inventory Add".
        /// </summary>
        private static string CommandName(string className)
        {
            // A space goes before every capital but the first, so "UIReset" gives "U I Reset", and
            // a class named just "Command" gives an empty name.
            if (className.EndsWith("Command"))
                className = className.Substring(0, className.Length - "Command".Length);
            string name = string.Empty;
            foreach (char c in className)
                name += (char.IsUpper(c) && name.Length > 0 ? " " : string.Empty) + c;
            return name;
        }
    }
}
