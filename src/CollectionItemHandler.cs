/*
 * Shows one inventory item in a collection grid as an icon and an "x" quantity label, and passes
 * clicks to a callback the caller supplies. Setup stores the item and callback, then Refresh reads
 * the latest quantity from player storage and loads the sprite. Setup must therefore run after
 * injection has filled assetManager and playerStorage. Any FlashButton on the same object gets the
 * item id as both its show and its hide event value.
 */
using Hearts.UI.GenericDialog;
using System;
using UnityEngine;
using UnityEngine.UI;
using LanvaTia.App.Core;
using LanvaTia.App.Core.AssetManagement;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Core.Event;
using LanvaTia.GameKit.InventoryManagement;
using Zenject;
using TMPro;

public class CollectionItemHandler : MonoBehaviour
{
    [Inject]
    protected AssetManager assetManager = null;
    [Inject]
    protected PlayerStorage playerStorage = null;

    public Image imageIcon;
    public TextMeshProUGUI tmpQuantity;

    protected Action<CollectionItemHandler> onClick;
    public InventoryItem inventoryItem;

    public void Setup(InventoryItem item, Action<CollectionItemHandler> clickCallback)
    {
        inventoryItem = item;
        onClick = clickCallback;

        Refresh();

        FlashButton button = GetComponent<FlashButton>();
        if (button != null)
        {
            button.showEventValue = inventoryItem.ItemId;
            button.hideEventValue = inventoryItem.ItemId;
        }
    }

    [ContextMenu("Refresh")]
    public void Refresh()
    {
        if (inventoryItem == null)
        {
            return;
        }

        // Storage decides the count; when it has no entry with this id, the item keeps its own
        // quantity, so a count of 3 set by the caller shows "x3".
        InventoryItem temp = playerStorage.GetItemWithId(inventoryItem.ItemId);
        if (temp != null)
        {
            inventoryItem.Quantity = temp.Quantity;
        }

        tmpQuantity.text = "x" + inventoryItem.Quantity;

        Sprite icon = assetManager.LoadAsset<Sprite>("gameitem", inventoryItem.Meta.spriteName, true);
        // When no sprite is found, the icon object is hidden instead of showing an empty image,
        // and the old sprite stays in place.
        imageIcon.gameObject.SetActive(icon != null);
        if (icon != null)
        {
            imageIcon.sprite = icon;
        }
    }

    /// <summary>
    /// Does nothing until Setup has supplied a callback; the handler passes itself so the receiver
    /// can read inventoryItem.
    /// </summary>
    public void OnClick()
    {
        if (onClick != null)
        {
            onClick(this);
        }
    }
}
