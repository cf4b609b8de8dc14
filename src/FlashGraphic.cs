using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using LanvaTia.App.Core.Event;

/// <summary>
/// A highlight graphic that flashes (its alpha pulses) while shown. It also shows or hides on the
/// game events showEventId / hideEventId when their data equals showEventValue / hideEventValue.
/// </summary>
public class FlashGraphic : MonoBehaviour, IGameEventHandler
{
	[SerializeField] protected Graphic _graphic;
	[SerializeField] protected float _flashDuration = 0.5f;
	[SerializeField] protected int showEventId;
	[SerializeField] protected int hideEventId;

	public string showEventValue;
	public string hideEventValue;

	[Inject] protected GameEventManager _eventManager;

	private Tween _tween;

	protected virtual void Start()
	{
		if (_eventManager != null)
			_eventManager.AddListener(this);
	}

	protected virtual void OnDestroy()
	{
		if (_eventManager != null)
			_eventManager.RemoveListener(this);
		_tween.Kill();
	}

	/// <summary>
	/// The graphic fades in, then onShown is called and the flashing goes on until Hide.
	/// </summary>
	public void Show(Action onShown = null)
	{
		_tween.Kill();
		_graphic.gameObject.SetActive(true);
		var color = _graphic.color;
		color.a = 0f;
		_graphic.color = color;
		_tween = _graphic.DOFade(1f, _flashDuration).OnComplete(() =>
		{
			if (onShown != null) onShown();
			_tween = _graphic.DOFade(0f, _flashDuration).SetLoops(-1, LoopType.Yoyo);
		});
	}

	public void Hide()
	{
		_tween.Kill();
		_tween = null;
		_graphic.gameObject.SetActive(false);
	}

	public void HandleEvent(int eventId, object data)
	{
		var value = data != null ? data.ToString() : null;
		if (eventId == showEventId && value == showEventValue)
			Show();
		else if (eventId == hideEventId && value == hideEventValue)
			Hide();
	}
}
