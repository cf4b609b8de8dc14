/*
 * Binds one menu entry to a labelled button: Setup names the object and label after the entry and
 * wires the click to the entry's present callback.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LanvaTia.Console
{
    /// <summary>
    /// A button for one menu entry; pressing it presents the entry.
    /// </summary>
    public class MenuItemView : ItemView<MenuItemModel>
    {
        [SerializeField] private Text _txtName = null;
        [SerializeField] private Button _button = null;

        public override void Setup(ItemModel model)
        {
            base.Setup(model);
            gameObject.name = Model.name;
            _txtName.text = Model.name;
            // Clearing first keeps a reused view from firing its callback once for every earlier
            // Setup.
            _button.onClick.RemoveAllListeners();
            _button.onClick.AddListener(OnClick);
        }

        private void OnClick()
        {
            if (Model.OnCategoryPresent != null) Model.OnCategoryPresent();
        }
    }
}
