/*
 * Fills a game-mode rules dialog from two arguments handed to OnShow: a game item and its mode
 * data. SetInfo reads the item's metadata to write the cost and short-rule text. It picks the mode
 * picture whose sprite name equals the item id and scales it to a fixed width. It then splits the
 * localized long rule text into lines and creates one text row per line under a parent transform.
 * Hiding the dialog also sends an event to the PlayMakerFSM on the same object.
 */
using System.Linq;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using LanvaTia.App.Localization;
using LanvaTia.GameKit.Match;
using LanvaTia.GameKit.Match.GameMode;
using LanvaTia.GameKit.RewardSystem;
using LanvaTia.GameKit.VirtualGoods;
using Zenject;

public class GameRulesView : BaseDialog
{

    /// <summary>
    /// Gets the sprite chosen in SetInfo, resized to width 333 with its height keeping the sprite's
    /// aspect ratio.
    /// </summary>
    public Image _gameModeImage;
    [SerializeField] private TextMeshProUGUI _tmpShortRules = null;
    [SerializeField] private TextMeshProUGUI _tmpCost = null;
    [SerializeField] private TextMeshProUGUI _tmpGrandPrize = null;
    /// <summary>
    /// Replaced in SetInfo by a new array sized to the number of non-empty rule lines.
    /// </summary>
    [SerializeField] private TextMeshProUGUI[] _tmpLineContent = null;
    [SerializeField] private GameObject _prefabContent = null;
    [SerializeField] private RectTransform _parentTransform = null;
    [SerializeField] private Image _sprCost = null;
    [SerializeField] private Image _sprGrandPrize = null;
    [SerializeField] private GameObject _grandPrizeGroup;

    [Inject]
    private RewardManager _rewardMgr;

    [Inject]
    private MatchManager _matchManager;

    [Inject]
    private GameItemDatabase _itemDatabase;

    [Inject]
    private LocalizationManager _localization;

    private GameItem _gameItem;
    private GameModeData _gameModeData;
    private readonly float _sizeHeightCell = 130f;
    /// <summary>
    /// Candidate pictures; one is picked when its sprite name equals the item's itemId.
    /// </summary>
    public List<Sprite> _gameModeImages;

    public override void OnShow(params object[] args)
    {
        base.OnShow(args);

        // base.OnShow has already run, so on a null argument array the dialog still shows, just
        // without refreshed content.
        if (args == null)
            return;

        // Both the item and the mode data are needed; if either is null, SetInfo is skipped and
        // the fields keep their previous values.
        if (args[0] == null || args[1] == null)
            return;

        // Argument order is fixed: the item comes first and the mode data second, and each is cast
        // to its type.
        _gameItem = (GameItem)args[0];
        _gameModeData = (GameModeData)args[1];
        SetInfo();
    }

    public override void OnHide(params object[] args)
    {
        base.OnHide(args);
        // After the base hide, the PlayMakerFSM on this same GameObject receives "DISMISS_LAYER".
        this.GetComponent<PlayMakerFSM>().SendEvent("DISMISS_LAYER");
    }

    public void Dismiss()
    {
        Hide();
    }

    private void SetInfo()
    {
        // The grand prize group starts hidden on every refresh.
        _grandPrizeGroup.SetActive(false);
        string ruleDescription = string.Empty;
        string grandPrize = string.Empty;

        // With no item, no metadata or no "ruleDescription" entry, ruleDescription stays empty;
        // splitting it gives one empty string, which the filter removes, so no rows are created.
        if (_gameItem != null && _gameItem.Meta != null)
        {
            if (_gameItem.Meta.additionInfo.ContainsKey("ruleDescription"))
            {
                // Costs is nullable; with no cost the label is blank instead of showing a value.
                _tmpCost.text = _gameModeData.Costs != null ? _gameModeData.Costs.Value.ToString() : string.Empty;
                _tmpGrandPrize.text = grandPrize;
                // Both texts are looked up in the "GameMode_Context" group, with the metadata
                // value used as the key.
                ruleDescription = _localization.GetString("GameMode_Context", _gameItem.Meta.additionInfo["ruleDescription"]);
                _tmpShortRules.text = _localization.GetString("GameMode_Context", _gameItem.Meta.description).ToString();
                foreach(Sprite sprite in _gameModeImages)
                {
                    if (sprite.name.Equals(_gameItem.itemId))
                    {
                        _gameModeImage.sprite = sprite;
                        // Example: a 666x400 sprite gives ratio 333/666 = 0.5 and height 400 * 0.5
                        // = 200, so the image becomes 333x200.
                        float widthBG = 333f;
                        float ratio = widthBG / (float)sprite.rect.width;
                        float heightBG = (float)sprite.rect.height * ratio;
                        _gameModeImage.rectTransform.sizeDelta = new Vector2(333f, heightBG);
                        break;
                    }
                }

            }
        }

        // Example: "  Rule A \n\n Rule B" becomes ["Rule A", "Rule B"]. Blank lines are dropped
        // and the surrounding spaces are trimmed.
        var lines = ruleDescription.Split('\n').Select(x => x.Trim()).Where(x => !string.IsNullOrEmpty(x)).ToArray();

        _tmpLineContent = new TextMeshProUGUI[lines.Length];

        for (int i = 0; i < lines.Length; i++)
        {
            // Each row is a fresh prefab instance. SetParent keeps the world transform by default,
            // so the local scale is reset to 1 afterwards.
            _tmpLineContent[i] = Instantiate(_prefabContent).GetComponent<TextMeshProUGUI>();
            _tmpLineContent[i].transform.SetParent(_parentTransform);
            _tmpLineContent[i].transform.localScale = new Vector3(1f, 1f, 1f);
            lines[i] = lines[i].Replace("\n", string.Empty);

            // Rows for lines of two characters or fewer are still created and parented, but they
            // get no text and are not activated here.
            if (lines[i].Length > 2)
            {
                _tmpLineContent[i].text = lines[i].ToString();
                _tmpLineContent[i].gameObject.SetActive(true);
            }
        }
    }
}
