/*
 * Mirrors a Toggle onto graphics: while it is on, enables are on and disables are off, and the
 * reverse while it is off; Awake applies the starting state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ToggleEnableImage : MonoBehaviour
{
	public Toggle toggle;

	public List<Graphic> enables = new List<Graphic>();
	public List<Graphic> disables = new List<Graphic>();

	private void Awake()
	{
		toggle.onValueChanged.AddListener(Changed);
		Changed(toggle.isOn);
	}

	private void Changed(bool enabled)
	{
		enables.ForEach(e =>
		{
			e.enabled = enabled;
		});
		disables.ForEach(d =>
		{
			d.enabled = !enabled;
		});
	}
}
