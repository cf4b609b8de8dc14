/*
 * Shows one UIWindow under the root canvas at a time, stepped by two page buttons that share a
 * wrapping index, and swaps all windows between two skins.
 */
using UnityEngine;
using UnityEngine.UI;

using LanvaTia.Widget;

public class RuntimeEditorButtonListener : MonoBehaviour
{
	[SerializeField]
	private WidgetSkin skinA;
	[SerializeField]
	private WidgetSkin skinB;

	private bool toggle = false;

	private int m_CurrentWindowIndex = 0;

	[SerializeField]
	private Canvas m_RootCanvas;	

	void Start() 
	{
	}

	void Update() 
	{
	}

	public void OnButtonPressedLastPage()
	{
		// Passing true also finds inactive windows, so hidden pages are found too.
		UIWindow[] w = m_RootCanvas.GetComponentsInChildren<UIWindow>(true);

		m_CurrentWindowIndex --;
		// Wraps to the last window, e.g. 0 with three windows becomes 2; with none it becomes -1,
		// which the Length check below guards.
		if (m_CurrentWindowIndex < 0)
			m_CurrentWindowIndex = w.Length - 1;

		foreach (UIWindow i in w)
		{
			i.gameObject.SetActive(false);
		}

		if (w.Length > 0)
			w[m_CurrentWindowIndex].gameObject.SetActive(true);
	}

	public void OnButtonPressedNextPage()
	{
		UIWindow[] w = m_RootCanvas.GetComponentsInChildren<UIWindow>(true);

		m_CurrentWindowIndex ++;
		if (m_CurrentWindowIndex>= w.Length)
			m_CurrentWindowIndex = 0;

		foreach (UIWindow i in w)
		{
			i.gameObject.SetActive(false);
		}

		if (w.Length > 0)
			w[m_CurrentWindowIndex].gameObject.SetActive(true);
	}

	public void OnButtonPressedToggleSkin()
	{
		UIWindow[] w = m_RootCanvas.GetComponentsInChildren<UIWindow>(true);

		foreach (UIWindow i in w)
		{
			// The flag starts false, so the first press applies skinB.
			if (toggle)
				i.SetWidgetSkin(skinA);
			else
				i.SetWidgetSkin(skinB);
		}

		toggle = !toggle;
	}

}
