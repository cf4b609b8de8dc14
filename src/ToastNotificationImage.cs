using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using LanvaTia.GameKit.VirtualGoods;

/// <summary>
/// Notifications.ToastNotificationImage, shown with (string message, string icon, float seconds): the
/// message beside the icon (none when the icon is empty) for that long, then it hides itself.
/// </summary>
public class ToastNotificationImage : BaseNotification
{
	[SerializeField] private TextMeshProUGUI _message;
	[SerializeField] private Image _icon;

	[Inject]
	GameItemDatabase _itemDatabase;

	public override void OnShow(params object[] args)
	{
		base.OnShow(args);

		string icon = args[1] as string;
		_message.text = args[0] as string;
		_icon.gameObject.SetActive(!string.IsNullOrEmpty(icon));
		_icon.sprite = _itemDatabase.GetCurrencyIcon(icon);
		Invoke("HideToast", (float)args[2]);
	}

	void HideToast()
	{
		_moduleManager.Hide(Notifications.ToastNotificationImage, new object[0]);
	}
}
