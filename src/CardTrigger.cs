/*
 * Toggles a card's main and child 2D colliders and a highlight sprite. Both collider setters also
 * set the sprite, and SetEnable hides it by default. SetEnableHightLight touches only the sprite.
 */
using UnityEngine;
using LanvaTia.CardEngine;

public class CardTrigger : MonoBehaviour {
    [SerializeField] SpriteRenderer _sprite;
    [SerializeField] Collider2D _collider;
    [SerializeField] Collider2D _colliderChild;

    public void SetEnableChild(bool collider, bool sprite)
    {
        _colliderChild.enabled = collider;
        _sprite.enabled = sprite;
    }

    public void SetEnable(bool collider, bool sprite = false)
    {
        _collider.enabled = collider;
        _sprite.enabled = sprite;
    }

    public void SetEnableHightLight(bool enable)
    {
        _sprite.enabled = enable;
    }
}
