using Hearts.UI.GenericDialog;
using UnityEngine;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Core.Event;
using Zenject;
using LanvaTia.App.Core.AssetManagement;
using LanvaTia.App.Localization;

namespace LanvaTia.App.Core.Bootstrapping
{
	/// <summary>
	/// This class is append to main scene of game, control will work when bootstrap download update done
	/// all controll mechanism is base on state hold in BootstrapLoaderState
	/// </summary>
	public class BootstrapAsyncUpdater : MonoBehaviour, IGameEventHandler
	{
		// PlayMakerState
		public const string FSM_EVENT_REBOOT = "REBOOT";
		private const string FSM_EVENT_SHOW_REBOOT_POPUP = "SHOW_REBOOT_POPUP";
    
		/// inject dependence
		[Inject] private GameData _gameData;
		[Inject] private AssetManager _assetManager;
		[Inject] private DialogManager _dialogManager;
		[Inject] private LocalizationManager _localizationManager;
		[Inject] private GameEventManager _eventManager;
    
		// juse control spam :P
		private bool _isShowingRebootDialog;
    
		// setup event pub/sub
		private void Start()
		{
			_isShowingRebootDialog = false;
			_eventManager.AddListener(this);
		}

		// remove event pub/sub
		private void OnDestroy()
		{
			_eventManager.RemoveListener(this);
		}

		public void HandleEvent(int eventId, object data)
		{
			switch (eventId)
			{
				// care about these event only
				case EventID.CORE_EVENT_ID_BOOSTRAP_ASSET_LOADER_DONE:
				case EventID.CORE_EVENT_ID_BOOSTRAP_MANIFEST_LOADER_DONE:
				case EventID.CORE_EVENT_ID_BOOSTRAP_LOCALIZATION_DONE:
					if (IsNeedReboot())
					{
						// Only the three bootstrap-done events get here, and each re-checks the
						// shared state, so the popup is requested only after the last of the three
						// loaders has finished.
						GetComponent<PlayMakerFSM>().SendEvent(FSM_EVENT_SHOW_REBOOT_POPUP);
					}

					break;
			}
		}

		/// <summary>
		/// Check if game need reloading to download new content
		/// Manifest, Asset and Localization finish download
		/// Assets variant match game setting or game setting ask for swap variants
		/// </summary>
		/// <returns></returns>
		public bool IsNeedReboot()
		{
			// No state in the cache means bootstrap has not started tracking loaders, so no reboot
			// is asked for.
			BootstrapLoaderState state = _gameData.MemCached.Get<BootstrapLoaderState>(BootstrapLoaderState.NAME);
			if (state == null)
			{
				return false;
			}

			// are all bootstrap thing finish
			bool isFinish = state.assetLoaderState.isDone
			                && state.manifestLoaderState.isDone
			                && state.localizationLoaderState.isDone;

			// Any loader still running means variant or data checks would be premature; the next
			// done event re-evaluates.
			if (!isFinish)
			{
				return false;
			}

			AssetManagementData assetData = _gameData.GetGlobalData<AssetManagementData>();
		
			/// are asset match setting
			bool isAssetsMatch = _assetManager.IsActiveVariantsLoaded(assetData.activeVariants.ToArray());
			/// need reboot when have new data or game setting ask to swap bundle
			bool isNeedReboot = state.assetLoaderState.haveNewData;
			// Example: no new asset data, variants not loaded, forceVariantSwap true gives a
			// reboot; the same with forceVariantSwap false gives none.
			isNeedReboot |= !isAssetsMatch && assetData.forceVariantSwap;

			return isNeedReboot;
		}
    
		/// <summary>
		/// When game need reboot show this popup to player
		/// </summary>
		public void ShowRebootPopup()
		{
			// Guards against the three done events each opening their own dialog; the flag clears
			// only when the button is pressed.
			if (!_isShowingRebootDialog)
			{
				_isShowingRebootDialog = true;
				string title = _localizationManager.GetString(LocalizationKey.DIALOG_UPDATE_REBOOT_TITLE);
				string btn = _localizationManager.GetString(LocalizationKey.DIALOG_LESSONS_BUTTON_CONTINUE);
				_dialogManager.ShowMessageDialog(title, OnBtnReboot, btn);
			}
		}
    
		/// <summary>
		/// listener when btn reboot pressed
		/// </summary>
		private void OnBtnReboot()
		{
			_isShowingRebootDialog = false;
			
			// reset bootstrap loader state
			BootstrapLoaderState state = _gameData.MemCached.Get<BootstrapLoaderState>(BootstrapLoaderState.NAME);
			// Only the asset loader is reset, so after reboot the manifest and localization
			// loaders still report done.
			state.assetLoaderState.Reset();
		
			// transit bootstrap fsm into startup state
			GetComponent<PlayMakerFSM>().SendEvent(FSM_EVENT_REBOOT);
		}
	}
}
