using System;
using System.Collections.Generic;
using UnityEngine;

namespace LanvaTia.Console
{
    /// <summary>
    /// Shows an observed list of models: one item view per model, made from the first prefab whose
    /// model type fits, kept in the list's order as models come and go.
    /// </summary>
    public class ListView : MonoBehaviour
    {
        [SerializeField] private List<ItemView> _itemPrefabs = new List<ItemView>();
        [SerializeField] private Transform _content = null;

        private ObservedList<ItemModel> _model;
        private readonly List<ItemView> _views = new List<ItemView>();

        public bool HasObservedModel { get { return _model != null; } }

        public void Setup(ObservedList<ItemModel> model)
        {
            if (_model != null)
            {
                _model.OnAdded -= OnAdded;
                _model.OnRemoved -= OnRemoved;
                _model.OnCleared -= OnCleared;
            }
            OnCleared();

            _model = model;
            _model.OnAdded += OnAdded;
            _model.OnRemoved += OnRemoved;
            _model.OnCleared += OnCleared;
            for (int i = 0; i < _model.Count; i++)
            {
                OnAdded(i, _model[i]);
            }
        }

        private void OnAdded(int index, ItemModel item)
        {
            var prefab = _itemPrefabs.Find(p => ModelType(p.GetType()).IsInstanceOfType(item));
            var view = Instantiate(prefab, _content != null ? _content : transform);
            view.gameObject.SetActive(true);
            view.transform.SetSiblingIndex(index);
            _views.Insert(index, view);
            view.Setup(item);
            view.Present();
        }

        private void OnRemoved(int index, ItemModel item)
        {
            var view = _views[index];
            _views.RemoveAt(index);
            view.Dismiss();
            Destroy(view.gameObject);
        }

        private void OnCleared()
        {
            foreach (var view in _views)
            {
                view.Dismiss();
                Destroy(view.gameObject);
            }
            _views.Clear();
        }

        /// <summary>
        /// The T of ItemView&lt;T&gt; the view type derives from; ItemModel for a plain ItemView.
        /// </summary>
        private static Type ModelType(Type viewType)
        {
            for (var t = viewType; t != null; t = t.BaseType)
            {
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(ItemView<>))
                    return t.GetGenericArguments()[0];
            }
            return typeof(ItemModel);
        }
    }
}
