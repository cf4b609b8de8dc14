/*
 * Guides the player through the opponent selection screen by letting one chosen button respond and
 * flashing it. Each Flash method disables every listed button, then enables and highlights its
 * target. ClearLockButtons and ClearFlashButtons undo these. Reward highlights are addressed by a
 * numeric string index.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class OpponentSelectAdapter : MonoBehaviour {

    public Button buttonSpin;
    public FlashGraphic buttonSpinFlash;

    public Button buttonPlay;
    public FlashGraphic buttonPlayFlash;

    public Button buttonLockCenter;
    public GameObject buttonLockCenterFlash;

    public List<Button> listButtons = new List<Button> ();
    public List<FlashGraphic> rewardFlashes = new List<FlashGraphic> ();

    /// <summary>
    /// The lock-center flash image fades toward full opacity over 0.5 s and back, looping without
    /// end.
    /// </summary>
    public void Start () {
        Image image = buttonLockCenterFlash.GetComponent<Image> ();
        image.DOFade (1f, 0.5f).SetLoops (-1, LoopType.Yoyo);
    }

    public void ClearLockButtons () {
        foreach (var button in listButtons) {
            button.enabled = true;
        }
    }

    public void ClearFlashButtons () {
        buttonSpinFlash.Hide ();
        buttonPlayFlash.Hide ();
        buttonLockCenterFlash.SetActive (false);
    }

    public void FlashSpinButton () {
        // The target is enabled after the loop, so it stays clickable even when it is in
        // listButtons.
        foreach (var button in listButtons) {
            button.enabled = false;
        }
        buttonSpin.enabled = true;
        buttonSpinFlash.Show ();
    }

    public void FlashPlayButton () {
        foreach (var button in listButtons) {
            button.enabled = false;
        }
        buttonPlay.enabled = true;
        buttonPlayFlash.Show ();
    }

    public void FlashLockCenterButton () {
        foreach (var button in listButtons) {
            button.enabled = false;
        }
        buttonLockCenter.enabled = true;
        buttonLockCenterFlash.SetActive (true);
    }

    /// <summary>
    /// A non-numeric index is ignored, but a number outside rewardFlashes throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public void HighLightReward (string index) {
        int id = 0;
        if (int.TryParse (index, out id)) {
            rewardFlashes[id].Show ();
        }
    }
    public void UnHighLightReward (string index) {
        int id = 0;
        if (int.TryParse (index, out id)) {
            rewardFlashes[id].Hide ();
        }
    }

}
