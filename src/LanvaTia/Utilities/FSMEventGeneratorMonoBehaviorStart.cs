/*
 * Sends a MONOBEHAVIOUR_START event to the required PlayMaker FSM on the same object when Unity
 * calls Start.
 */
using UnityEngine;


namespace LanvaTia.Utilities
{
	[RequireComponent(typeof(PlayMakerFSM))]
	public class FSMEventGeneratorMonoBehaviorStart : MonoBehaviour
	{
		void Start()
		{
			GetComponent<PlayMakerFSM>().SendEvent("MONOBEHAVIOUR_START");
		}
	}
}
