/*
 * Forwards an appear request to the player UI view and the opponent cell, skipping either one that
 * is null. The Animator is cached in Awake, and the property fetches it lazily if it is read
 * before that.
 */
using UnityEngine;

public class AnimAppear : MonoBehaviour {

    public PlayerUIView _playerUI = null;
    public OpponentCell _opponentCell = null;

    protected Animator _animator;
    public Animator Animator
    {
        get
        {
            if (_animator == null)
                _animator = this.GetComponent<Animator>();

            return _animator;
        }
    }

    private void Awake()
    {
        _animator = this.gameObject.GetComponent<Animator>();
    }

    public void AppearUI()
    {
        if (_playerUI != null) {
            _playerUI.AnimAppear();
        }

        if (_opponentCell != null)
        {
            _opponentCell.AnimAppear();
        }
    }
}
