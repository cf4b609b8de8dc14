/*
 * Base-layer Animator helpers: play a named state from a normalized time, or return the first clip
 * whose name matches the current state's name, else null.
 */
using UnityEngine;


namespace LanvaTia.Util
{
	public class AnimaitonUtil
	{
		public static void SetAnimationToStep(Animator anim, string name, float nTime)
		{
			anim.Play(name, 0, nTime);
		}
		
		public static string CurrentAnimationName(Animator anim)
		{
			AnimationClip[] animationClips = anim.runtimeAnimatorController.animationClips;
			
			foreach(AnimationClip clip in animationClips)
			{
				if(anim.GetCurrentAnimatorStateInfo(0).IsName(clip.name))
					return clip.name;
			}
			
			return null;
		}
	}
}
