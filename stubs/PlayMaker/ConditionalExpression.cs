// Stand-in for the PlayMaker "Conditional Expression" add-on (PlayMaker.ConditionalExpression): the action that
// src/ only keeps referenced; it carries no expression here and finishes on entry.
using HutongGames.PlayMaker;

namespace PlayMaker.ConditionalExpression
{
	public class ConditionalExpression : FsmStateAction
	{
		public override void OnEnter() => Finish();
	}
}
