using UnityEngine;

/// <summary>
/// Sends "AnimationFinished" once per entry into a state, when normalized time first reaches 1.
/// </summary>
public class AniamtionFinishedGenerator : StateMachineBehaviour
{
	bool m_AnimationCompleted = false;
	
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {		
		// Resets on entry so a state that is entered again can report again.
		m_AnimationCompleted = false;
    }

	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// _Check if animation has finished, if it has then call the "AnimationFinished" message in Playmaker for the object
		if (m_AnimationCompleted == false && stateInfo.normalizedTime >= 1.0f)
		{
			m_AnimationCompleted = true;
			animator.gameObject.SendMessage("AnimationFinished");
		}
	}
	
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// Also checked on exit, so a state that is left on the very frame it finishes still
		// reports once.
		if(m_AnimationCompleted == false && stateInfo.normalizedTime >= 1.0f)
		{
			m_AnimationCompleted = true;
			animator.gameObject.SendMessage("AnimationFinished");
		}
	}
}
