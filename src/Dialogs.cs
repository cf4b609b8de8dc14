/// <summary>
/// Maps each dialog id to its module registration. Every public static int field holds one id, and
/// the static constructor passes each id to Modules.Regis with the module's component type, a
/// display name, a category, a lower-case asset group name, the prefab asset path and the
/// DialogManager type that hosts it. C# runs a static constructor before the first access to any
/// static member, so reading any field, such as Dialogs.Store, registers all dialogs at once, and
/// only once per application domain.
/// </summary>
public static class Dialogs
{
    /// <summary>
    /// These fields are not readonly, so assigning one after the static constructor has run changes
    /// only the field; the int already passed to Regis is a copy and stays as it was.
    /// </summary>
    public static int DefaultDialog = 1332640457;
    public static int ErrorDialog = 66698576;
    public static int HeartsBreakingAnimation = 2036501172;
    public static int ChestAnimation = 1501393315;
    public static int Store = 80218305;
    public static int RateMeLayer = 98848121;
    public static int NarrativeDialog = -1074279366;
    public static int NEC = 77164;
    public static int Simulation = 701694503;
    public static int CutSceneDialog = -728842894;
    public static int Tutorial = 257920894;
    public static int ScoreboardResultLayer = -1860411680;
    public static int GameRules = -1301818363;
    public static int InGameSetting = 595916665;
    public static int Redo = 2543134;
    public static int ReshuffleCards = -2108208707;
    public static int Revive = -1850481291;
    public static int Scoreboard = -715008076;
    public static int Collections = -773206667;
    public static int TrophyCollections = 200837413;
    public static int Setting = -644372944;

    /// <summary>
    /// Entries are ordered by category, the fourth argument: Modules.COMMON_CATEGORY first, then
    /// EndOfMatchScene, MainGameScene and MainMenuScene.
    /// </summary>
    static Dialogs()
    {
        // DefaultDialog and ErrorDialog share the same component type and asset group name and
        // differ only in id, name and prefab path, so one type backs two prefabs.
        Modules.Regis(DefaultDialog, typeof(Hearts.UI.GenericDialog.DialogLayer), "DefaultDialog", Modules.COMMON_CATEGORY, "builtin_dialog_prefab", "Assets/Hearts/Assets/BuiltIn_Dialog_Prefab/Asset/DefaultDialog.prefab",  typeof(Hearts.UI.GenericDialog.DialogManager));
        Modules.Regis(ErrorDialog, typeof(Hearts.UI.GenericDialog.DialogLayer), "ErrorDialog", Modules.COMMON_CATEGORY, "builtin_dialog_prefab", "Assets/Hearts/Assets/BuiltIn_Dialog_Prefab/Asset/ErrorDialog.prefab",  typeof(Hearts.UI.GenericDialog.DialogManager));
        // The global:: qualifier makes the type name resolve from the root namespace, even if a
        // type with the same name exists in an enclosing namespace.
        Modules.Regis(HeartsBreakingAnimation, typeof(global::BrokenHeartAnimationV2), "HeartsBreakingAnimation", Modules.COMMON_CATEGORY, "heartsbreaking_popup", "Assets/Hearts/Assets/HeartsBreaking_Popup/HeartsBreaking_Popup_Normal/HeartsBreakingAnimation.prefab",  typeof(Hearts.UI.GenericDialog.DialogManager));
        Modules.Regis(ChestAnimation, typeof(global::ChestAnimationPopup), "ChestAnimation", Modules.COMMON_CATEGORY, "rewarded_sequence_dialog", "Assets/Hearts/Assets/Rewarded_Sequence_Dialog/Rewarded_Sequence_Dialog_Normal/Prefabs/ChestAnimation.prefab",  typeof(Hearts.UI.GenericDialog.DialogManager));
        Modules.Regis(Store, typeof(global::StoreDialog), "Store", Modules.COMMON_CATEGORY, "store_dialog", "Assets/Hearts/Assets/Store_Dialog/Store_Dialog_Normal/Prefabs/Store.prefab",  typeof(Hearts.UI.GenericDialog.DialogManager));
        // RateMeLayer, NarrativeDialog, NEC and Simulation share the common_dialog group name, and
        // their prefabs sit under the same Common_Dialog folder.
        Modules.Regis(RateMeLayer, typeof(global::RateMeController), "RateMeLayer", Modules.COMMON_CATEGORY, "common_dialog", "Assets/Hearts/Contexts/CommonAssets/Assets/Common_Dialog/Common_Dialog_Normal/Base Dialog/RateMeLayer.prefab",  typeof(Hearts.UI.GenericDialog.DialogManager));
        Modules.Regis(NarrativeDialog, typeof(global::NarrativeDialog), "NarrativeDialog", Modules.COMMON_CATEGORY, "common_dialog", "Assets/Hearts/Contexts/CommonAssets/Assets/Common_Dialog/Common_Dialog_Normal/Narrative_Dialog/Prefabs/NarrativeDialog.prefab",  typeof(Hearts.UI.GenericDialog.DialogManager));
        Modules.Regis(NEC, typeof(global::NECDialog), "NEC", Modules.COMMON_CATEGORY, "common_dialog", "Assets/Hearts/Contexts/CommonAssets/Assets/Common_Dialog/Common_Dialog_Normal/NEC_Dialog/Prefabs/NEC.prefab",  typeof(Hearts.UI.GenericDialog.DialogManager));
        Modules.Regis(Simulation, typeof(global::SimulationGame), "Simulation", Modules.COMMON_CATEGORY, "common_dialog", "Assets/Hearts/Contexts/CommonAssets/Assets/Common_Dialog/Common_Dialog_Normal/Simulation_Dialog/Simulation.prefab",  typeof(Hearts.UI.GenericDialog.DialogManager));
        Modules.Regis(CutSceneDialog, typeof(global::CutsceneController), "CutSceneDialog", Modules.COMMON_CATEGORY, "cutscene", "Assets/Hearts/Contexts/CommonAssets/Assets/CutScene/CutScene_Dialog/Prefab/CutSceneDialog.prefab",  typeof(Hearts.UI.GenericDialog.DialogManager));
        Modules.Regis(Tutorial, typeof(global::TutorialLayer), "Tutorial", Modules.COMMON_CATEGORY, "tutorial_popup", "Assets/Hearts/Contexts/CommonAssets/Assets/Tutorial_Popup/Tutorial_Popup_Normal/Tutorial.prefab",  typeof(Hearts.UI.GenericDialog.DialogManager));
        // From here on the category is a scene name string instead of Modules.COMMON_CATEGORY;
        // ScoreboardResultLayer is the only entry with EndOfMatchScene.
        Modules.Regis(ScoreboardResultLayer, typeof(global::ScoreboardResultLayer), "ScoreboardResultLayer", "EndOfMatchScene", "endofmatch_general_ui", "Assets/Hearts/Contexts/EndOfMatchScene/Assets/EndOfMatch_General_UI/EndOfMatch_General_UI_Normal/ScoreboardResultLayer.prefab",  typeof(Hearts.UI.GenericDialog.DialogManager));
        // The six MainGameScene entries, GameRules through Scoreboard, all use maingame_dialogs as
        // their group name.
        Modules.Regis(GameRules, typeof(GameRulesView), "GameRules", "MainGameScene", "maingame_dialogs", "Assets/Hearts/Contexts/MainGameScene/Assets/MainGame_Dialogs/Dialogs/GameRules/GameRules.prefab",  typeof(Hearts.UI.GenericDialog.DialogManager));
        // InGameSetting and Setting register the same SettingLayer type under different ids,
        // categories and prefabs, so one view class backs both the in-game and the main-menu
        // settings.
        Modules.Regis(InGameSetting, typeof(LanvaTia.Contexts.MainMenuScene.SettingLayer.SettingLayer), "InGameSetting", "MainGameScene", "maingame_dialogs", "Assets/Hearts/Contexts/MainGameScene/Assets/MainGame_Dialogs/Dialogs/InGameSetting/InGameSetting.prefab",  typeof(Hearts.UI.GenericDialog.DialogManager));
        Modules.Regis(Redo, typeof(RedoDialog), "Redo", "MainGameScene", "maingame_dialogs", "Assets/Hearts/Contexts/MainGameScene/Assets/MainGame_Dialogs/Dialogs/Redo/Redo.prefab",  typeof(Hearts.UI.GenericDialog.DialogManager));
        Modules.Regis(ReshuffleCards, typeof(global::ReshuffleCards), "ReshuffleCards", "MainGameScene", "maingame_dialogs", "Assets/Hearts/Contexts/MainGameScene/Assets/MainGame_Dialogs/Dialogs/ReshuffleCards/ReshuffleCards.prefab",  typeof(Hearts.UI.GenericDialog.DialogManager));
        Modules.Regis(Revive, typeof(ReviveDialog), "Revive", "MainGameScene", "maingame_dialogs", "Assets/Hearts/Contexts/MainGameScene/Assets/MainGame_Dialogs/Dialogs/Revive/Revive.prefab",  typeof(Hearts.UI.GenericDialog.DialogManager));
        Modules.Regis(Scoreboard, typeof(global::ScoreboardLayer), "Scoreboard", "MainGameScene", "maingame_dialogs", "Assets/Hearts/Contexts/MainGameScene/Assets/MainGame_Dialogs/Dialogs/ScoreBoard/Scoreboard.prefab",  typeof(Hearts.UI.GenericDialog.DialogManager));
        // Collections and TrophyCollections share the mainmenu_collections group name and prefab
        // folder but use different component types.
        Modules.Regis(Collections, typeof(CollectionsDialog), "Collections", "MainMenuScene", "mainmenu_collections", "Assets/Hearts/Contexts/MainMenuScene/Assets/MainMenu_Collections/MainMenu_Collections_Normal/Prefab/Collections.prefab",  typeof(Hearts.UI.GenericDialog.DialogManager));
        Modules.Regis(TrophyCollections, typeof(TrophyCollectionDialog), "TrophyCollections", "MainMenuScene", "mainmenu_collections", "Assets/Hearts/Contexts/MainMenuScene/Assets/MainMenu_Collections/MainMenu_Collections_Normal/Prefab/TrophyCollections.prefab",  typeof(Hearts.UI.GenericDialog.DialogManager));
        // Setting is the only entry using mainmenu_general_ui; like every entry here, its last
        // argument names DialogManager as the host.
        Modules.Regis(Setting, typeof(LanvaTia.Contexts.MainMenuScene.SettingLayer.SettingLayer), "Setting", "MainMenuScene", "mainmenu_general_ui", "Assets/Hearts/Contexts/MainMenuScene/Assets/MainMenu_General_UI/MainMenu_General_UI_Normal/Prefabs/Setting.prefab",  typeof(Hearts.UI.GenericDialog.DialogManager));
    }
}
