using UnityEngine;
using UnityEngine.UI;

namespace LanvaTia.App.Core
{
	/// <summary>
	/// View of AppHub's error window: the message and the retry button.
	/// </summary>
	public class ErrorDialog : MonoBehaviour
	{
		public Text errorText;
		public Button retryButton;
	}
}
