/*
 * Shows one collection item as its icon, a "current/quantity" count and a background that changes
 * when the collection is done. Setup stores the collection and game item, redraws through Refresh
 * and fires the "Show" animator trigger. Clear blanks the cell by scaling the icon and count to
 * zero. PlayAnimationFill shows a "+n" label with the "Fill" trigger.
 */
using System.Collections.Generic;
using UnityEngine;
using LanvaTia.App.Core.AssetManagement;
using LanvaTia.GameKit.Collection.Model;
using LanvaTia.GameKit.VirtualGoods;
using DG.Tweening;
using TMPro;
using Zenject;
using UnityEngine.UI;

public class InCollectionItemHandler : MonoBehaviour
{
    [Inject]
    protected AssetManager assetManager;
    public List<Sprite> sprites;
    public Sprite transparent;

    public Image background;
    public Image imageIcon;
    public TextMeshProUGUI tmpQuantity;
    public TextMeshProUGUI tmpQuantityAdd;
    public Animator animator;

    public CollectionItem collectionItem;
    public GameItem gameItem;

    private Vector3 tmpQuantityAddPosition;
    // Use this for initialization
    public void Start()
    {
        tmpQuantityAddPosition = tmpQuantityAdd.transform.localPosition;
    }

    public void Setup(CollectionItem item, GameItem itemGame)
    {
        collectionItem = item;
        gameItem = itemGame;
        Refresh();
        animator.SetTrigger("Show");

        // When present, FlashGraphic gets the item id as both its show and its hide event value.
        var flashGraphic = GetComponent<FlashGraphic>();
        if (flashGraphic != null)
        {
            flashGraphic.showEventValue = gameItem.itemId;
            flashGraphic.hideEventValue = gameItem.itemId;
        }


    }

    public void Clear()
    {
        imageIcon.sprite = transparent;
        tmpQuantity.text = string.Empty;
        imageIcon.transform.localScale = Vector3.zero;
        // The count text's parent is scaled to zero, not the text alone, so whatever shares that
        // parent is hidden too.
        tmpQuantity.transform.parent.localScale = Vector3.zero;

     
        SetupBlueBackground(false);
    }

    /// <summary>
    /// sprites needs at least two entries: index 1 is the completed background and index 0 the
    /// normal one.
    /// </summary>
    public void SetupBlueBackground(bool isShow)
    {
        var currentSprite = background.sprite;
        if (isShow)
        {
            background.sprite = sprites[1];    
        }
        else
        {
            background.sprite = sprites[0];
        }

        // The fade runs only when the sprite actually changed, so repeated Refresh calls do not
        // replay it.
        if (currentSprite != background.sprite)
        {
            background.DOFade(1.0f, 0.25f);
        }
    }



    public void Refresh()
    {
        // With no collection item or game item, nothing is drawn.
        if (collectionItem == null || gameItem == null)
        {
            return;
        }
        
        // For example, Current 3 and Quantity 5 show as "3/5".
        tmpQuantity.text = collectionItem.Current + "/" + collectionItem.Quantity;

        var sprite = assetManager.LoadAsset<Sprite>("gameitem", gameItem.Meta.spriteName, true);

        ImageAdditive additiveComponent = imageIcon.GetComponent<ImageAdditive>();
        // Requires an ImageAdditive on the icon. Its value is reset to 0 on every refresh.
        additiveComponent._addictiveValue = 0f;

        // A sprite that fails to load hides the icon and leaves the previous sprite in place.
        imageIcon.gameObject.SetActive(sprite != null);
        if (sprite != null)
        {
            imageIcon.sprite = sprite;
        }

        SetupBlueBackground(collectionItem.IsCompleted);
    }

    public void PlayAnimationShow()
    {
        animator.SetTrigger("Show");
    }

    public void PlayAnimationFill(int addNumber)
    {
        tmpQuantityAdd.text = "+" + addNumber;
        animator.SetTrigger("Fill");
    }
}
