using System;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using LanvaTia.GameKit.Match.GameMode;

namespace Hearts.UI.GenericDialog
{
	/// <summary>
	/// The dialog group and the game's dialog API. Dialogs are presented as windows through the
	/// UIScreenManager over a dimmer and kept in a stack (the last is on top); the back key goes to the
	/// top dialog. A hidden dialog's window is removed (destroyed), so dialogs are not cached.
	/// </summary>
	[Group("Dialogs", typeof(BaseDialog))]
	public class DialogManager : GroupModule
	{
		public Image imgBlack;

		[Inject]
		private ModuleManager _moduleManager;

		public GameModeData GameModeDataCurrent { get; set; }

		public BaseDialog TopDialog
		{
			get
			{
				for (int i = presenting.Count - 1; i >= 0; i--)
				{
					var dialog = presenting[i].Module as BaseDialog;
					if (dialog != null)
						return dialog;
				}
				return null;
			}
		}

		public ModuleHandler Show(int id, params object[] args)
		{
			return _moduleManager.Show(id, args);
		}

		public ModuleHandler ShowMessageDialog(string message, Action onClose = null, string button = null, bool closable = true)
		{
			return ShowMessageDialogTitle(null, message, onClose, button, closable);
		}

		public ModuleHandler ShowMessageDialogTitle(string title, string message, Action onClose, string button, bool closable)
		{
			return Show(Dialogs.DefaultDialog, new DialogLayer.Request { title = title, message = message, yesLabel = button, onYes = onClose, closable = closable });
		}

		/// <summary>
		/// onYes runs on the yes button (yesLabel), onNo on the no button (noLabel) and, when closable,
		/// on the back key.
		/// </summary>
		public ModuleHandler ShowConfirmDialog(string message, Action onNo, string yesLabel, string noLabel, Action onYes, bool closable = true)
		{
			return ShowConfirmDialog(null, message, onNo, yesLabel, noLabel, onYes, closable);
		}

		public ModuleHandler ShowConfirmDialog(string title, string message, Action onNo, string yesLabel, string noLabel, Action onYes, bool closable)
		{
			return Show(Dialogs.DefaultDialog, new DialogLayer.Request { title = title, message = message, yesLabel = yesLabel, noLabel = noLabel, onYes = onYes, onNo = onNo, hasNo = true, closable = closable });
		}

		/// <summary>
		/// The back key does not close it: only the retry button answers.
		/// </summary>
		public ModuleHandler ShowErrorDialog(string title, string message, Action onRetry, string button)
		{
			return Show(Dialogs.ErrorDialog, new DialogLayer.Request { title = title, message = message, yesLabel = button, onYes = onRetry });
		}

		public override ModuleHandler OnShow(ModuleHandler handler, params object[] args)
		{
			var module = handler.Module;
			presenting.Remove(handler);
			presenting.Add(handler);
			// A prefab kept inactive wakes here, after its injection.
			module.gameObject.SetActive(true);

			if (imgBlack != null)
			{
				imgBlack.enabled = true;
				imgBlack.transform.SetAsLastSibling();
			}
			if (module.window != null)
				_uiManager.PresentWindow(module.window);
			else if (root != null)
				module.transform.SetParent(root, false);

			var dialog = module as BaseDialog;
			var motion = module.GetComponent<BaseDialogMotion>();
			if (dialog != null && motion != null)
			{
				motion.PrepareShow(dialog);
				motion.ShowMotion(dialog);
			}

			module.ProcessShow(args);
			return handler;
		}

		public override ModuleHandler OnHide(ModuleHandler handler, params object[] args)
		{
			// A second Hide of the same dialog does nothing.
			if (!presenting.Remove(handler))
				return handler;

			if (imgBlack != null)
			{
				if (presenting.Count == 0)
				{
					imgBlack.enabled = false;
				}
				else
				{
					var previous = presenting[presenting.Count - 1].Module;
					(previous.window != null ? previous.window.transform : previous.transform).SetAsLastSibling();
				}
			}

			var module = handler.Module;
			try
			{
				module.ProcessHide(args);
			}
			finally
			{
				var dialog = module as BaseDialog;
				var motion = module.GetComponent<BaseDialogMotion>();
				if (dialog != null && motion != null)
				{
					motion.PrepareHide(dialog);
					motion.HideMotion(dialog, () => Dismiss(module));
				}
				else
				{
					Dismiss(module);
				}
			}
			return handler;
		}

		private void Dismiss(BaseModule module)
		{
			if (module == null)
				return;
			if (module.window != null)
			{
				module.window.Remove(null);
				if (module.window.gameObject == module.gameObject)
					return;
			}
			Destroy(module.gameObject);
		}

		public override void Reboot()
		{
			base.Reboot();
			if (imgBlack != null)
				imgBlack.enabled = false;
		}

		/// <summary>
		/// Over a copy: a dialog may hide itself on a scene change.
		/// </summary>
		public override void OnHideChangeScene()
		{
			foreach (var handler in presenting.ToArray())
			{
				handler.Module.OnChangeScene();
			}
		}

		/// <summary>
		/// In LateUpdate, so scripts checking TopDialog == null on the same key press (OpponentSelect)
		/// still see the dialog it closes. Ignored while input is locked (event system disabled).
		/// </summary>
		private void LateUpdate()
		{
			if (!Input.GetKeyDown(KeyCode.Escape))
				return;
			var top = TopDialog;
			if (top == null)
				return;
			var eventSystem = ModuleManager.eventSystem;
			if (eventSystem != null && !eventSystem.enabled)
				return;
			top.OnBackKeyPressed();
		}
	}
}
