/*
 * Gives every console list row a shared base: a model object and a view that stores it in Setup
 * and can be presented or dismissed.
 */
using UnityEngine;

namespace LanvaTia.Console
{
    [System.Serializable]
    public class ItemModel
    {

    }

    public class ItemView : MonoBehaviour
    {
        public ItemModel _model;

        public virtual void Setup(ItemModel model)
        {
            _model = model;
        }

        public virtual void Present() { }
        public virtual void Dismiss() { }
    }

    public class ItemView<T> : ItemView where T : ItemModel
    {
        /// <summary>
        /// Cast with "as", so Model is null when the stored model is not a T.
        /// </summary>
        public T Model { get { return _model as T; } }
    }
}
