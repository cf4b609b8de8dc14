/*
 * Displays one game mode page. Initialize fills the name and description from localized item
 * metadata and sets the lock state. It shows the first grand prize reward and the cost on the play
 * button, and picks the background, mode image and particle prefab by matching asset names against
 * the mode data. The play button forwards to the callback given to Initialize. The info button
 * opens a rules dialog when the item has a long description, and a game event starts a looping
 * glow on the play button.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using LanvaTia.GameKit.Match;

using TMPro;
using Zenject;
using LanvaTia.GameKit.VirtualGoods;
using LanvaTia.App.Core.AssetManagement;
using LanvaTia.GameKit.RewardSystem.Reward;
using LanvaTia.GameKit.RewardSystem;
using LanvaTia.App.Localization;
using LanvaTia.GameKit.Match.GameMode;
using LanvaTia.App.Core.ScreenManagement;
using HightlightUtility;
using LanvaTia.GameKit.InventoryManagement;
using DG.Tweening;
using LanvaTia.App.Core.Event;
using Hearts.UI.GenericDialog;

public class GameModeView : MonoBehaviour,IGameEventHandler {

    [Header("Hardcode")]
    [SerializeField]
    Image _gameModeImage;
    /// <summary>
    /// Sprites chosen by a name equal to the mode's ModeId.
    /// </summary>
    [SerializeField]
    List<Sprite> _gameModeImages;

    [Header("Particle")]
    [SerializeField]
    Transform _particleParent;
    /// <summary>
    /// Particle prefabs chosen by a name equal to the mode's ModeId.
    /// </summary>
    [SerializeField]
    List<GameObject> _gameModeParticles;
    [SerializeField]
    CameraClear _cameraClear;

    [Header("Other Information")]
    [SerializeField]
    TextMeshProUGUI _gameName;
    [SerializeField]
    TextMeshProUGUI _gameDescription;
    [SerializeField]
    Transform _groupReward;
    [SerializeField]
    GameModeRewardGroupView _prefabRewardView;
    [SerializeField]
    TextMeshProUGUI _labelPlay;
    [SerializeField]
    TextMeshProUGUI _costLabel;
    [SerializeField]
    Image _costIcon;
    [SerializeField]
    GameObject _lockIcon;
    [SerializeField]
    Button _playButton;
    [SerializeField]
    GameObject _groupChildPlay;
    [SerializeField]
    GameObject _labelPrice;

    /// <summary>
    /// Background sprites chosen by a name equal to the mode's Background.
    /// </summary>
    [SerializeField]
    List<Sprite> _backgroundImages;
    [SerializeField]
    Image _background;

    /// <summary>
    /// Set by Initialize and read by mode, OnShowInfo and OnPlay.
    /// </summary>
    private GameModeData _data;

    [Inject]
    RewardManager _rewardMgr;
    [Inject]
    DialogManager _dialog;
    [Inject]
    LocalizationManager _localizationManager;
    [Inject]
    GameItemDatabase _itemDatabase;
    [Inject]
    AssetManager _assetManager;


    [Inject]
    private Parallaxing _parallaxing;

    [Inject]
    PlayerStorage _inventory;
    [SerializeField]
    ImageAdditive _buttonAdditiveEfx;
    [Inject]
    GameEventManager _eventManager;

    public GameModeData mode { get { return _data; } }
    System.Action<GameModeData> _callback;

    private void Start()
    {
        // Registers for HandleEvent while alive; OnDestroy removes it.
        _eventManager.AddListener(this);
    }

    private void OnDestroy()
    {
        _eventManager.RemoveListener(this);
    }

    public void HandleEvent(int eventId, object data)
    {
        // One event id starts the glow. It takes 0.8 s up to 0.5 and 0.65 s back to 0, looping
        // forever as a yoyo. Each such event creates another sequence.
        if(eventId == -1616482130)
        {
            var sequenceButtonNotify = DOTween.Sequence();
            sequenceButtonNotify.Append(DOTween.To(() => _buttonAdditiveEfx._addictiveValue, pNewValue => _buttonAdditiveEfx._addictiveValue = pNewValue, 0.5f, 0.8f));
            sequenceButtonNotify.Append(DOTween.To(() => _buttonAdditiveEfx._addictiveValue, pNewValue => _buttonAdditiveEfx._addictiveValue = pNewValue, 0, 0.65f));
            sequenceButtonNotify.SetLoops(-1, LoopType.Yoyo);
        }
    }
    
    public void Initialize(GameModeData gameMode,bool isLocked, System.Action<GameModeData> callback = null)
    {
        this._data = gameMode;

        GameItem item = _itemDatabase.GetItemWithId(gameMode.ModeId);
        // When the mode has no item entry, the name and description keep their previous text.
        if (item != null)
        {
            _gameName.text = _localizationManager.GetString("GameMode_Context", item.Meta.name);

            // A locked mode shows the unlockDescription from additionInfo; an unlocked one shows
            // the normal description. Both come from the GameMode_Context table.
            _gameDescription.text = isLocked ? _localizationManager.GetString("GameMode_Context", item.Meta.additionInfo["unlockDescription"]) : _localizationManager.GetString("GameMode_Context",item.Meta.description);
        }

        _lockIcon.SetActive(isLocked);
        _playButton.interactable = !isLocked;
        _groupReward.gameObject.SetActive(!isLocked);
        _groupChildPlay.gameObject.SetActive(!isLocked);
        _labelPrice.gameObject.SetActive(!isLocked);
        // CreateRewardView hides _labelPrice first and shows it only when a reward row is filled,
        // so its final state follows the reward, not isLocked.
        CreateRewardView(gameMode.GrandPrize);
        CreateCostView(gameMode.Costs);

        // The first sprite with a matching name wins. Without a match the previous background
        // stays.
        for (var i = 0 ; i < _backgroundImages.Count ; i++)
        {
            var backgroundImage = _backgroundImages[i];
            if(backgroundImage.name == gameMode.Background)
            {
                _background.sprite = backgroundImage;
                _background.SetNativeSize();
                break;
            }
        }

        for (var i = 0 ; i < _gameModeImages.Count ; i++)
        {
            var typeImage = _gameModeImages[i];
            if(typeImage.name.Equals(gameMode.ModeId))
            {
                _gameModeImage.sprite = typeImage;
                _gameModeImage.SetNativeSize();
                break;
            }
        }

        for (var i = 0 ; i < _gameModeParticles.Count ; i++)
        {
            var typeParticle = _gameModeParticles[i];
            if(typeParticle.name.Equals(gameMode.ModeId))
            {
                // Old particles are destroyed only when a matching prefab is found, so a mode
                // without one keeps the previous particle.
                foreach (Transform child in _particleParent.transform)
                {
                    Destroy(child.gameObject);
                }

                GameObject particle = GameObject.Instantiate(typeParticle);
                particle.transform.SetParent(_particleParent);
                particle.transform.localPosition = Vector3.zero;
                particle.transform.localScale = Vector3.one;
                break;
            }
        }

        // The callback is stored last; it may be null, which OnPlay checks.
        _callback = callback;
    }

    public void SetName(string name)
    {
        _gameName.text = name;
    }

    private void CreateRewardView(string bundleId)
    {
        _labelPrice.gameObject.SetActive(false);

        // An empty bundle id or an unknown bundle returns early and leaves existing reward rows as
        // they are.
        if (string.IsNullOrEmpty(bundleId))
        {
            return;
        }

        string id = bundleId;
        RewardBundle bundle = _rewardMgr.GetBundle(id);
        if (bundle == null)
        {
            return;
        }

        var tiers = bundle.GetRewardTiers;
        // All existing rows are hidden first, so only the row filled below stays visible.
        foreach (Transform child in _groupReward)
        {
            child.gameObject.SetActive(false);
        }

        if (tiers != null)
        {
            int index = 0;
            // Only the first reward of the first tier is shown. Child 0 of the reward group is
            // reused when present; otherwise one row is instantiated from the prefab.
            if (tiers.Count > 0)
            {
                RewardTier tier = tiers[0];
                if (tier.Rewards.Count > 0)
                {
                    Reward reward = tier.Rewards[0];

                    GameModeRewardGroupView go = null;
                    if (index < _groupReward.childCount)
                    {
                        go = _groupReward.GetChild(index).GetComponent<GameModeRewardGroupView>();
                    }
                    else
                    {
                        go = GameModeRewardGroupView.Instantiate(_prefabRewardView);
                        go.transform.SetParent(_groupReward);
                        go.transform.localPosition = Vector3.zero;
                        go.transform.localScale = Vector3.one;
                    }

                    _labelPrice.gameObject.SetActive(true);
                    go.gameObject.SetActive(true);

                    var item = _itemDatabase.GetItemWithId(reward.RewardId);

                    // The icon comes from the reward's item id, so the reward id must exist in the
                    // item database.
                    var icon = _itemDatabase.GetCurrencyIcon(item.ItemId);

                    go.Init(reward.MaxQuantity, icon);

                    index++;
                }
            }
        }
    }

    void CreateCostView(GameModeCost costs)
    {
        // Null costs return early and leave the previous cost display.
        if(costs == null)
        {
            return;
        }

        if(costs.Type == GameModeCostType.FREE)
        {
            _costIcon.gameObject.SetActive(false);
            _costLabel.gameObject.SetActive(false);

            _labelPlay.text = _localizationManager.GetString(724132252);
            // FREE hides the cost icon and amount. WATCH_AD shows the ad icon at font size 48, and
            // CURRENCY shows the currency icon and amount.
            _labelPlay.fontSize = 72;
        }
        else if(costs.Type == GameModeCostType.WATCH_AD)
        {
            _costIcon.gameObject.SetActive(true);
            _costIcon.sprite = _itemDatabase.GetCurrencyIcon("Icon_Watch_Ads");

            _costLabel.gameObject.SetActive(false);

            _labelPlay.text = _localizationManager.GetString(695739606);
            _labelPlay.fontSize = 48;
        }
        else if (costs.Type == GameModeCostType.CURRENCY)
        {
            _costIcon.gameObject.SetActive(true);
            _costIcon.sprite = _itemDatabase.GetCurrencyIcon(costs.CurrencyId);

            _costLabel.gameObject.SetActive(true);
            _costLabel.text = costs.Value.ToString();

            _labelPlay.text = _localizationManager.GetString(724132252);
            _labelPlay.fontSize = 72;
        }

        // Rebuilds the layout at once so the play group fits its new label and icon in the same
        // frame.
        LayoutRebuilder.ForceRebuildLayoutImmediate(_groupChildPlay.GetComponent<RectTransform>());
    }

    public void OnShowInfo()
    {
        GameItem item = _itemDatabase.GetItemWithId(_data.ModeId);

        // The rules dialog opens only for items whose additionInfo holds longDescription.
        if (item != null && item.Meta.additionInfo.ContainsKey("longDescription"))
        {
            _dialog.Show(Dialogs.GameRules, item, _data);
        }
    }

    public void OnPlay()
    {
        if(_callback != null)
        {
            _callback.Invoke(_data);
        }
    }

    public void OnHideAnimationComplete()
    {
        gameObject.SetActive(false);
    }
}
