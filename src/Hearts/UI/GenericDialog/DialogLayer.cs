using System;
using TMPro;
using UnityEngine.UI;

namespace Hearts.UI.GenericDialog
{
	/// <summary>
	/// View of the generic DefaultDialog and ErrorDialog prefabs: a title, a message and a yes (OK,
	/// retry) button, plus a no button for a confirmation. An answer hides the dialog with true (yes)
	/// or false (no), then runs that answer's action.
	/// </summary>
	public class DialogLayer : BaseDialog
	{
		public class Request
		{
			public string title;
			public string message;
			public string yesLabel;
			public string noLabel;
			public Action onYes;
			public Action onNo;
			public bool hasNo;
			// Whether the back key may close it: as no for a confirmation, as yes otherwise.
			public bool closable;
		}

		public TextMeshProUGUI title;
		public TextMeshProUGUI message;
		public Button yesButton;
		public TextMeshProUGUI yesLabel;
		public Button noButton;
		public TextMeshProUGUI noLabel;

		private Request _request;
		private bool _answered;

		public override void OnShow(params object[] args)
		{
			base.OnShow(args);
			_request = (Request)args[0];
			_answered = false;

			title.text = _request.title ?? string.Empty;
			title.gameObject.SetActive(!string.IsNullOrEmpty(_request.title));
			message.text = _request.message ?? string.Empty;
			// An empty label keeps the prefab's own text.
			if (!string.IsNullOrEmpty(_request.yesLabel))
				yesLabel.text = _request.yesLabel;
			if (!string.IsNullOrEmpty(_request.noLabel))
				noLabel.text = _request.noLabel;
			noButton.gameObject.SetActive(_request.hasNo);

			yesButton.onClick.RemoveListener(OnTapYes);
			yesButton.onClick.AddListener(OnTapYes);
			noButton.onClick.RemoveListener(OnTapNo);
			noButton.onClick.AddListener(OnTapNo);
		}

		public void OnTapYes()
		{
			Answer(true, _request.onYes);
		}

		public void OnTapNo()
		{
			Answer(false, _request.onNo);
		}

		public override void OnBackKeyPressed()
		{
			if (_request == null || !_request.closable)
				return;
			if (_request.hasNo)
				OnTapNo();
			else
				OnTapYes();
		}

		private void Answer(bool yes, Action action)
		{
			if (_answered)
				return;
			_answered = true;
			Hide(yes);
			if (action != null)
				action();
		}
	}
}
