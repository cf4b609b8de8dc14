/*
 * Base tab content panel: selection shows or hides it through the CanvasGroup's alpha, input and
 * raycasts while the object stays active.
 */
using UnityEngine;
using Zenject;

public class TabBody : MonoBehaviour
{
	[Inject]
    protected DiContainer _container;

	[SerializeField] protected CanvasGroup _canvas;

	public TabItemModel model;

	public virtual void SetModel(TabItemModel model)
	{

	}

	public virtual void OnSelected(bool isSelected)
	{
		if(_canvas != null)
		{
			_canvas.alpha = isSelected ? 1 : 0;
			_canvas.interactable = isSelected;
			_canvas.blocksRaycasts = isSelected;
		}
	}
}
