/*
 * Shows one opponent's avatar as a cell in a character picker, with locked, selected and
 * spin-locked states. Init must run first: it loads the avatar sprite, gives the image its own
 * material copy and makes sure a GrayScale component exists. ChangeLockState later drives that
 * component's value and the border color, either at once or with one-second tweens.
 */
using UnityEngine;
using UnityEngine.UI;
using LanvaTia.App.Core.AssetManagement;
using DG.Tweening;

public class CharacterCell : MonoBehaviour
{
	public static Color LOCKED_TINT = new Color32(150,150,150,255);
	public static Color LOCKED_COLOR = new Color32(130,130,130,255);
	public static Color UNLOCKED_COLOR = Color.white;

	public static Color LOCKED_SPIN_COLOR = new Color32(10,103,27,255);
	public static Color UNLOCKED_SPIN_COLOR = Color.white;
	 
	public Image imgAvatar;
	public Image imgSelect;
	public Image imgLockSpin;
	public Image imgAvatarBorder;
	public GameObject objParticle;
	public Material materialOrigin;

	public Hearts.OpponentCharacter opponent;

	public bool Locked
	{
		get;
		private set;
	}

	public bool Selected
	{
		get ;
		private set;
	}

	public bool LockedSpin
	{
		get ;
		private set;
	}

	/// <summary>
	/// The copied material is assigned before GrayScale is added, so the new component's OnEnable
	/// picks up this cell's own material. Tinting it then leaves other cells alone.
	/// </summary>
	public void Init(Hearts.OpponentCharacter oppo, AssetManager _assetManager)
	{
		opponent = oppo;
		imgAvatar.sprite = _assetManager.LoadAsset<Sprite>("ai_avatar", opponent.assetName, true);
		Material matNew = GameObject.Instantiate(materialOrigin);
		imgAvatar.material = matNew;
		GrayScale gr = imgAvatar.GetComponent<GrayScale>();
		if(gr == null)
		{
			imgAvatar.gameObject.AddComponent<GrayScale>();
		}
	}

	/// <summary>
	/// Unlocking with animation tweens grayscale from 1 to 0 and the border from LOCKED_COLOR to
	/// white over one second, and turns particles on. InOutBack overshoots, so values briefly pass
	/// the end points. Without animation the end values apply at once and particles go off.
	/// </summary>
	public void ChangeLockState(bool isLocked, bool playAnimation = false)
	{
		Locked = isLocked;
		GrayScale gr = imgAvatar.GetComponent<GrayScale>();
		float start;
		float end;

		if(!isLocked)
		{
			start = 1;
			end = 0f;
		}
		else
		{	
			start = 0;
			end = 1f;
		}

		if(playAnimation)
		{
			// The getter returns the fixed start value, so the tween always starts from 0 or 1,
			// not from the current grayscale.
			DOTween.To( ()=>  {
				return start;
			}, 
				f => {
				gr.grayScaleValue = f;
			}, end,1f).SetEase(Ease.InOutBack);
			objParticle.SetActive(!isLocked);
		}
		else
		{
			gr.grayScaleValue = end;
			objParticle.SetActive(false);
		}

		Color a, b;
		if(!isLocked)
		{
			a = LOCKED_COLOR;
			b = UNLOCKED_COLOR;
		}
		else
		{
			a = UNLOCKED_COLOR;
			b = LOCKED_COLOR;
		}

		if(playAnimation)
		{
			DOTween.To(()=> {
				return a;
			}, (c) => {
				imgAvatarBorder.color = c;
			}
				,b ,1f
			).SetEase(Ease.InOutBack);
		}
		else
		{
			imgAvatarBorder.color = b;
		}
	}

	public void ChangeSelectState(bool isselect)
	{
		Selected = isselect;

		imgSelect.gameObject.SetActive(isselect);
	}

	/// <summary>
	/// This writes the border color directly, replacing whatever color ChangeLockState last set.
	/// </summary>
	public void ChangeLockSpinState(bool lockSpin)
	{
		LockedSpin = lockSpin;

		imgLockSpin.gameObject.SetActive(lockSpin);

		imgAvatarBorder.color = lockSpin?LOCKED_SPIN_COLOR:UNLOCKED_SPIN_COLOR;
	}

	/// <summary>
	/// Over one second the avatar fades from alpha 0 to 1 while the additive value on its
	/// ImageAdditive component tweens from 1 down to 0.
	/// </summary>
	public void PlayChoosingAnimation()
	{
		imgAvatar.color = new Color (1, 1, 1, 0);
		imgAvatar.DOFade (1, 1);

		ImageAdditive add = imgAvatar.GetComponent<ImageAdditive>();

		DOTween.To (() => { return 1; }, (v) => {
			add._addictiveValue = v;
		},0, 1);
	}
}
