using UnityEngine;
using Zenject;
using Hearts;
using LanvaTia.App.Core;
using LanvaTia.App.Core.AssetManagement;
using LanvaTia.App.Core.Data;

/// <summary>
/// Holds the overlay dialogs (character, annotation, banner) that quests and the console show over
/// any screen, reached through Instance. Times come from OverlayDialogConfig.
/// </summary>
public class OverlayDialogManager : AbstractGameSystem
{
    public static OverlayDialogManager Instance { get; private set; }

    [SerializeField] private CharacterOverlayDialog _characterDialog;
    [SerializeField] private AnnotationOverlayDialog _annotationDialog;
    [SerializeField] private BannerOverlayDialog _bannerDialog;

    [Inject] private GameData _gameData;
    [Inject] private AssetManager _assetManager;

    public CharacterOverlayDialog CharacterDialog
    {
        get { return _characterDialog; }
    }

    public AnnotationOverlayDialog AnnotationDialog
    {
        get { return _annotationDialog; }
    }

    public BannerOverlayDialog BannerDialog
    {
        get { return _bannerDialog; }
    }

    public OverlayDialogConfig Config
    {
        get { return _gameData.GetGlobalData<OverlayDialogConfig>(); }
    }

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// An opponent's avatar by its asset name (OpponentCharacter.assetName), or null.
    /// </summary>
    public BundleAI LoadCharacter(string assetName)
    {
        return _assetManager.LoadAsset<BundleAI>(OpponentCharacter.ASSET_BUNDLE, assetName, true);
    }
}
