/*
 * Forwards an animation notification to an assigned PlayMaker FSM as its ANIMATION_FINISHED event.
 */
using UnityEngine;

public class FSMAnimationEventTrigger : MonoBehaviour 
{
	[SerializeField]
	private PlayMakerFSM m_PlayMakerFSMTarget;

	public void NotifyAnimationFinished()
	{
		m_PlayMakerFSMTarget.SendEvent("ANIMATION_FINISHED");
	}
}
