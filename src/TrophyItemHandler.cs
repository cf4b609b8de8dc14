/*
 * Shows one trophy's name, description and icon from its game item metadata. The icon is loaded
 * from the "gameitem" bundle with the injected asset manager.
 */
using UnityEngine;
using LanvaTia.GameKit.VirtualGoods;
using LanvaTia.App.Core.AssetManagement;
using TMPro;
using Zenject;
using UnityEngine.UI;

public class TrophyItemHandler : MonoBehaviour
{
    [Inject]
    protected AssetManager assetManager;

    public Image imageIcon;

    public TextMeshProUGUI tmpName;
    public TextMeshProUGUI tmpDescription;

    protected GameItem inventoryItem;

    // Use this for initialization
    public void Start()
    {

    }

    public void Setup(GameItem item)
    {
        inventoryItem = item;

        var meta = item.Meta;

        tmpName.text = meta.name;
        tmpDescription.text = meta.description;

        Sprite sprite = assetManager.LoadAsset<Sprite>("gameitem", meta.spriteName, true);
        imageIcon.sprite = sprite;
        // An icon that fails to load is hidden instead of shown blank.
        imageIcon.gameObject.SetActive(sprite != null);
    }

    public void OnClick()
    {

    }
}
