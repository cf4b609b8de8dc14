/*
 * Binds one store item model to a store cell. SetModel keeps the model, gives grayscale images
 * their own material copies, subscribes Refesh to the model's OnRefesh event and renders once.
 * Refesh then rewrites every label, badge, background, reward icon, reward count and the button
 * state from the model. Watch-ad items also start a once-per-second check so the button follows
 * rewarded-ad readiness, and clicks go to the model's OnClick action with this view as argument.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine.UI;
using Zenject;
using LanvaTia.GameKit.Store;
using LanvaTia.GameKit.InventoryManagement;
using LanvaTia.App.Core.Data;
using LanvaTia.GameKit.RewardSystem;
using LanvaTia.GameKit.RewardSystem.Reward;
using LanvaTia.App.Core.AssetManagement;
using LanvaTia.GameKit.VirtualGoods;
using LanvaTia.App.Localization;
using Hearts;
using Spine.Unity;

public class StoreItemView : MonoBehaviour
{
	public const string ASSET_BUNDLE = "store_dialog";
	public const string CONTEXT = "Store_Context";

	[Inject]
	GameData _gameData;

	[Inject]
	AssetManager _assetManager;

	[Inject]
	RewardManager _rewardManager;

	[Inject]
	GameItemDatabase _itemDatabase;

	[Inject]
	LocalizationManager _localization;

	[Inject]
	private AdvertisementManager _advertisement;

	/// <summary>
	/// StoreTabBody matches this against the item's cell type to pick a pattern, and REEL_TYPE_A
	/// turns on the opponent animation in Refesh.
	/// </summary>
	public StoreItem.CellType cellType;

	[SerializeField] private StoreItemModel _model;
	[SerializeField] List<TextMeshProUGUI> _txtPrices;
	[SerializeField] List<TextMeshProUGUI> _txtSalePrices;
	[SerializeField] List<TextMeshProUGUI> _txtMostPopular;
	[SerializeField] List<TextMeshProUGUI> _txtBestDeal;
	[SerializeField] List<TextMeshProUGUI> _txtName;
	[SerializeField] List<TextMeshProUGUI> _txtDescription;
	[SerializeField] List<TextMeshProUGUI> _txtNumReward;
	[SerializeField] List<Image> _imagesReward;
	[SerializeField] List<Image> _images;
	/// <summary>
	/// Objects shown while the item is on sale (_enableSales) or while it is not (_disableSales).
	/// </summary>
	[SerializeField] List<GameObject> _enableSales;
	[SerializeField] List<GameObject> _disableSales;
	[SerializeField] List<GameObject> _enableMostPopular;
	[SerializeField] List<GameObject> _enableBestDeal;

	public AnimationCharacter animationCharacter;
	public Material spineMaterial;

	[SerializeField] private Button _btnMain;

	public StoreItemModel Model { get { return _model; } }

	/// <summary>
	/// Materials are cloned before the first Refesh so the grayscale value it sets lands on this
	/// cell's own copies.
	/// </summary>
	public void SetModel(StoreItemModel model)
	{
		_model = model;

		CloneMaterials();

		_model.OnRefesh += Refesh;

		Refesh();

		if(model.masterData.costType == StoreItem.CostType.WATCH_AD)
		{
			StartCoroutine(RefreshLoop());
		}
	}

	/// <summary>
	/// Only images carrying a GrayScale component get a copy; Instantiate gives this cell its own
	/// material instance, so changes to it do not reach other images sharing the original.
	/// </summary>
	void CloneMaterials()
	{
		if(_images.Count > 0)
		{
			foreach(Image image in _images)
			{
				GrayScale grayscale = image.GetComponent<GrayScale>();
				if(grayscale != null)
				{
					image.material = Instantiate(image.material);
				}
			}
		}
	}

	/// <summary>
	/// Every second recomputes interactability by the same rule as Refesh and calls Refesh only
	/// when that differs from the button's current state, e.g. the ad becomes ready, false turns
	/// true, and the button is re-enabled and un-grayed. The loop has no exit of its own.
	/// </summary>
	IEnumerator RefreshLoop()
	{
		do
		{
			yield return new WaitForSeconds(1f);

			bool interactable = !(_model.display == StoreItemModel.DisplayMode.DISABLE);
			if(_model.masterData.costType == StoreItem.CostType.WATCH_AD && !_advertisement.IsRewardedAdsReady("store_watch_ad"))
			{
				interactable = false;
			}

			if(_btnMain.interactable != interactable)
			{
				Refesh();
			}
		}
		while(true);
	}

	[ContextMenu("Refresh")]
	public void Refesh()
	{
		this.name = _model.masterData.id;

		_txtPrices.ForEach(txt =>
		{
			txt.text = _model.price;
		});

		_txtSalePrices.ForEach(txt =>
		{
			txt.text = _model.salePrice;
		});


		// An empty tag hides every label of that kind; otherwise the tag is used as a localization
		// key in the Store_Context context.
		if(!string.IsNullOrEmpty(_model.masterData.mostPopularTag))
		{
			string mostPopular = _localization.GetString(CONTEXT, _model.masterData.mostPopularTag);
			_txtMostPopular.ForEach(txt =>
			{
				txt.text = mostPopular;
				txt.gameObject.SetActive(true);
			});
		}
		else
		{
			_txtMostPopular.ForEach(txt =>
			{
				txt.gameObject.SetActive(false);
			});
		}

		if(!string.IsNullOrEmpty(_model.masterData.bestDealTag))
		{
			string bestDeal = _localization.GetString(CONTEXT, _model.masterData.bestDealTag);
			_txtBestDeal.ForEach(txt =>
			{
				txt.text = bestDeal;
				txt.gameObject.SetActive(true);
			});
		}
		else
		{
			_txtBestDeal.ForEach(txt =>
			{
				txt.gameObject.SetActive(false);
			});
		}

		if(!string.IsNullOrEmpty(_model.masterData.name)) 
		{
			string title = _localization.GetString(CONTEXT, _model.masterData.name);
			_txtName.ForEach(txt =>
			{
				txt.text = title;
				txt.gameObject.SetActive(true);
			});
		}
		else
		{
			_txtName.ForEach(txt =>
			{
				txt.gameObject.SetActive(false);
			});
		}

		// The description is looked up without an empty check and its labels are never hidden.
		string description = _localization.GetString(CONTEXT, _model.masterData.description);
		_txtDescription.ForEach(txt =>
		{
			txt.text = description;
		});

		SetActive(_enableMostPopular, _model.masterData.mostPopular);
		SetActive(_enableBestDeal, _model.masterData.bestDeal);

		SetActive(_enableSales, _model.iSale);
		SetActive(_disableSales, !_model.iSale);

		// A DISABLE display mode, or an unready rewarded ad on a watch-ad item, disables the
		// button; RefreshLoop uses the same rule, so both must change together.
		bool interactable = !(_model.display == StoreItemModel.DisplayMode.DISABLE);
		if(_model.masterData.costType == StoreItem.CostType.WATCH_AD && !_advertisement.IsRewardedAdsReady("store_watch_ad"))
		{
			interactable = false;
		}
		_btnMain.interactable = interactable;

		if (_images.Count > 0)
		{
			foreach (Image image in _images)
			{
				GrayScale grayscale = image.GetComponent<GrayScale>();
				if (grayscale != null)
				{
					// Grayscale is full (1) when the button is not interactable and off (0) when
					// it is.
					grayscale.grayScaleValue = (interactable ? 0f : 1f);
				}
			}
		}

		// Clearing listeners first keeps repeated Refesh calls from stacking OnClick handlers.
		_btnMain.onClick.RemoveAllListeners();
		_btnMain.onClick.AddListener(OnClick);

		// With no background name, or a sprite that loads as null from the store_dialog bundle,
		// all background images are hidden.
		if (!string.IsNullOrEmpty(_model.masterData.background))
		{
			Sprite bg = AssetManagerEx.LoadAsset<Sprite>(_assetManager, ASSET_BUNDLE, _model.masterData.background, false);
			if (bg == null)
			{
				_images.ForEach(img =>
				{
					img.gameObject.SetActive(false);
				});
			}
			else
			{
				_images.ForEach(img =>
				{
					img.sprite = bg;
					img.gameObject.SetActive(true);
				});
			}
		}
		else
		{
			_images.ForEach(img =>
			{
				img.gameObject.SetActive(false);
			});
		}

		Sprite iconReward = _rewardManager.GetDisplayBundle(_model.masterData.rewardBundle).icon;
		if (iconReward == null)
		{
			_imagesReward.ForEach(img =>
			{
				img.gameObject.SetActive(false);
			});
		}
		else
		{
			_imagesReward.ForEach(img =>
			{
				img.gameObject.SetActive(true);
				img.sprite = iconReward;
				img.enabled = iconReward != null;
			});
		}

		// The label reads like "x5" and is hidden when the count is 0 or there is no reward icon.
		long numReward = GetNumberReward(_model.masterData.rewardBundle);
		_txtNumReward.ForEach(txt =>
		{
			txt.text = string.Format("x{0}", numReward);
			txt.enabled = numReward > 0 && iconReward != null;
		});

		// Reel cells show the first opponent, in reward order, whose id matches a reward id in the
		// bundle; with no match the animation object is hidden.
		if(cellType == StoreItem.CellType.REEL_TYPE_A)
		{
			OpponentCharacter opponent = null;
			OpponentCharacterSet characterSet = _gameData.GetGlobalData<OpponentCharacterSet>();

			// Find Animation follow reward id
			RewardBundle rewardBundle = _rewardManager.GetBundle(_model.masterData.rewardBundle);
			List<Reward> listReward = rewardBundle.GetRewards(true);
			foreach(Reward reward in listReward)
			{
				opponent = characterSet.Find(reward.RewardId);
				if(opponent != null)
				{
					break;
				}
			}

			if(opponent != null)
			{
				BundleAI assetAnim = AssetManagerEx.LoadAsset<BundleAI>(_assetManager, "ai_avatar", opponent.assetName, true);
				animationCharacter.LoadAnim(assetAnim.skeletonCharacter, null);
				// Deactivating then reactivating runs the object's disable and enable callbacks
				// after the new skeleton is loaded.
				animationCharacter.gameObject.SetActive(false);
				animationCharacter.gameObject.SetActive(true);
				animationCharacter.SkeletonGraphic.material = Instantiate(spineMaterial);
			}

			animationCharacter.gameObject.SetActive(opponent != null);
		}
	}

	/// <summary>
	/// Calls SetActive only on objects whose own active flag differs from the target.
	/// </summary>
	private void SetActive(List<GameObject> objects, bool active)
	{
		foreach (GameObject obj in objects)
		{
			if(active != obj.activeSelf)
			{
				obj.SetActive(active);
			}
		}
	}

	/// <summary>
	/// Counts only the first reward's MaxQuantity: a bundle of 100 coins followed by 2 boosters
	/// gives 100. A missing bundle or an empty reward list gives 0.
	/// </summary>
	long GetNumberReward(string rewardBundle)
	{
		RewardBundle bundle = _rewardManager.GetBundle(rewardBundle);
		if(bundle != null)
		{
			List<Reward> list = bundle.GetRewards(true);
			if(list.Count > 0)
			{
				Reward reward = list[0];
				return reward.MaxQuantity;
			}
		}
		return 0;
	}

	/// <summary>
	/// Does nothing until a model is set.
	/// </summary>
	public void OnClick()
	{
		if(_model != null)
		{
			_model.OnClick.Do(this);
		}
	}
}
