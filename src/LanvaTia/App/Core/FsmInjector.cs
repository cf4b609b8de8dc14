using UnityEngine;
using Zenject;

namespace LanvaTia.App.Core
{
	/// <summary>
	/// Injects the container into every action of the PlayMaker FSMs on this GameObject (PlayMaker
	/// actions are plain objects the container does not reach by itself).
	/// </summary>
	public class FsmInjector : MonoBehaviour
	{
		[Inject]
		private DiContainer _container;

		public void InjectIntoActions()
		{
			foreach (var playMakerFsm in GetComponents<PlayMakerFSM>())
			{
				foreach (var state in playMakerFsm.Fsm.States)
				{
					foreach (var action in state.Actions)
					{
						_container.Inject(action);
					}
				}
			}
		}
	}
}
