/*
 * Forwards a button press to the injected event generator, which loads the initial context.
 */
using UnityEngine;
using Zenject;

namespace LanvaTia.App.Core
{
	public class BootOptionsHandler : MonoBehaviour
	{
		[Inject] private AppHubEventGenerator m_AppHubEventGenerator;

		public void LoadInitialContextButtonPressed()
		{
			m_AppHubEventGenerator.LoadInitialContext();
		}
	}
}
