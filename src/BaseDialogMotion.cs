using System;
using UnityEngine;

/// <summary>
/// Show and hide animation of a dialog, a component beside it; DialogManager plays it when present.
/// </summary>
public abstract class BaseDialogMotion : MonoBehaviour
{
	public abstract void PrepareShow(BaseDialog dialog);

	public abstract void PrepareHide(BaseDialog dialog);

	public abstract void ShowMotion(BaseDialog dialog, Action onComplete = null);

	public abstract void HideMotion(BaseDialog dialog, Action onComplete = null);
}
