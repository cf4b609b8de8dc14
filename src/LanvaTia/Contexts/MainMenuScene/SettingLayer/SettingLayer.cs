/*
 * Settings dialog whose buttons each track an event and then restore purchases, open support, show
 * the rules dialog, leave the match or open a policy page. OnShow loads the shared
 * GameSettingData, runs the overridable Show hook and fills the ID label. The closing methods here
 * call base.Hide with Normal, except OnAbortInGame, which passes ExitGame.
 */
using UnityEngine;
using Zenject;
using Jalnodor.Libraries.DarkMatter;
using Hearts.UI.GenericDialog;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Core.Sound;
using LanvaTia.App.Localization;
using LanvaTia.GameKit.Match;
using LanvaTia.GameKit.VirtualGoods;
using LanvaTia.ThirdParty.UserVoice;
using TMPro;
using LanvaTia.App.Core.Event;

namespace LanvaTia.Contexts.MainMenuScene.SettingLayer
{
	/// <summary>
	/// Setting layer.
	/// </summary>
	public class SettingLayer : BaseDialog
	{
		/// <summary>
		/// Passed to base.Hide to tell how the layer closed: Normal for dismiss, back key or scene
		/// change, and ExitGame for aborting the match.
		/// </summary>
		public enum HideMode
		{
			Normal = 0,
			ExitGame	
		}

		[Inject]
		private GameData _gameData;
		[Inject]
		private DialogManager _dialogMgr;
		[Inject]
		private PurchaseManager _purchaser;
		[Inject]
	    private MatchManager _matchManager;
		[Inject]
		private LocalizationManager _localization;
		private GameSettingData _gameSetting;

		[SerializeField]
		private GameObject				_buttonRestorePurchase;
		[Inject]
		private GameItemDatabase _itemDatabase;
        [Inject]
        private LanvaTia.App.Core.Event.GameEventManager       _eventManager;

        public TextMeshProUGUI tmpV5Id;
        public GameObject debugVisual;
        /// <summary>
        /// debugVisual must be assigned in the scene, or this call throws.
        /// </summary>
        void Start()
		{
			debugVisual.SetActive(false);
		}
		
		public override void OnShow(params object[] args)
		{
			base.OnShow(args);

			_gameSetting 			= _gameData.GetGlobalData<GameSettingData> ();

			Show();

			if (tmpV5Id != null)
			{
				tmpV5Id.text = "ID: " + Jalnodor.Libraries.DarkMatter.DarkMatter.Instance.userID;
			}
		}
		
		public override void OnHide(params object[] args)
		{
			base.OnHide(args);
			// Requires a PlayMakerFSM on the same GameObject, which receives DISMISS_LAYER after
			// the base hide.
			GetComponent<PlayMakerFSM>().SendEvent("DISMISS_LAYER");
		}
		
		/// <summary>
		/// Empty hook for subclasses; OnShow calls it after _gameSetting is loaded.
		/// </summary>
		public virtual void Show()
		{
		}
		
		public override void OnBackKeyPressed()
		{
			Dismiss();
		}
		
		public override void OnChangeScene()
		{
			base.Hide(HideMode.Normal);
		}
		
		public void Dismiss()
		{
			base.Hide(HideMode.Normal);
		}


		public void OnRestorePurchase()
		{
		    _eventManager.Track(-600700256, null);
			_purchaser.RestoreProduct();
		}

		public void OnSupport()
		{
		    _eventManager.Track(1428755714, null);
            UserVoice.Instance.Initialize ();
			UserVoice.Instance.ShowUserVoice ();
		}

		public void OnRulesMenu()
		{
			// Does nothing without a selected game mode. The rules dialog opens only when the
			// mode's item exists and has a longDescription entry, and it receives the item and the
			// mode data as its two arguments.
			if (_dialogMgr.GameModeDataCurrent == null)
				return;

            _eventManager.Track(-1255305494, null);

            var item = _itemDatabase.GetItemWithId (_dialogMgr.GameModeDataCurrent.ModeId);
			if (item != null && item.Meta.additionInfo.ContainsKey ("longDescription")  ) {
				object[] args = new object[2];
				args[0] = item;
				args[1] = _dialogMgr.GameModeDataCurrent;
				_dialogMgr.Show(Dialogs.GameRules, args);

					
			}
		}

		/// <summary>
		/// Takes the mode from the current match rather than the dialog manager, and skips the
		/// longDescription check.
		/// </summary>
		public void OnRulesInGame()
		{
            _eventManager.Track(-1255305494, null);
            object[] args = new object[2];
            args[0] = _itemDatabase.GetItemWithId(_matchManager.GetCurrentPlayingMode.ModeId);
            args[1] = _matchManager.GetCurrentPlayingMode;
            _dialogMgr.Show(Dialogs.GameRules, args);


        }

		public void OnAbortInGame ()
		{
            _eventManager.Track(-1269423125, null);
            base.Hide(HideMode.ExitGame);
		}
		
		public void TermsOfService()
		{
			GeneralConfig configGeneral = _gameData.GetGlobalData<GeneralConfig> ();
			string tOsLink = configGeneral.termsOfService;
			// A missing or empty configured link falls back to a fixed URL, and the event is
			// tracked after the browser call.
			if (string.IsNullOrEmpty(tOsLink)) { tOsLink = "https://games.example/terms-of-service"; }
			Application.OpenURL(tOsLink);
			
		    _eventManager.Track(1157834707, null);
		}
		
		public void PrivacyPolicy()
		{
			GeneralConfig configGeneral = _gameData.GetGlobalData<GeneralConfig> ();
			string ppLink = configGeneral.privacyPolicy;
			if (string.IsNullOrEmpty(ppLink)) { ppLink = "https://games.example/privacy-policy"; }
			
			Application.OpenURL(ppLink);
			
			_eventManager.Track(-2139158441, null);
		}
	}
}
