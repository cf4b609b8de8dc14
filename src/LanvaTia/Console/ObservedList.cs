using System;
using System.Collections.ObjectModel;

namespace LanvaTia.Console
{
    /// <summary>
    /// A list that reports each change, so a ListView can keep one item view per entry.
    /// </summary>
    public class ObservedList<T> : Collection<T>
    {
        public event Action<int, T> OnAdded;
        public event Action<int, T> OnRemoved;
        public event Action OnCleared;

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            if (OnAdded != null) OnAdded(index, item);
        }

        protected override void RemoveItem(int index)
        {
            T item = this[index];
            base.RemoveItem(index);
            if (OnRemoved != null) OnRemoved(index, item);
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            if (OnCleared != null) OnCleared();
        }
    }
}
