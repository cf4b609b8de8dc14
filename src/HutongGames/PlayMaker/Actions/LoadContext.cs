/*
 * PlayMaker action that finds the scene's AppHub and asks it to load the configured context,
 * optionally behind a loading screen, then finishes at once. The two properties wrap the
 * serialized fields.
 */
using UnityEngine;
using LanvaTia.App.Core;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("LanvaTia/Core")]
	[Tooltip("Invokes a Method in a Behaviour attached to a Game Object. See Unity InvokeMethod docs.")]
	public class LoadContext : FsmStateAction
	{
		[RequiredField]
		[UIHint(UIHint.Script)]
		[Tooltip("The behaviour that contains the method.")]
		public ContextData m_ContextTarget;
		
		[SerializeField]
		public bool m_ShowLoadingScreen;
		[SerializeField]
		public string m_MethodIdentifier;
		
		private System.Reflection.MethodInfo m_SelectedMethodInfo;

		/// <summary>
		/// The context to load.
		/// </summary>
		public ContextData contextTarget
		{
			get { return m_ContextTarget; }
			set { m_ContextTarget = value; }
		}
		
		/// <summary>
		/// Whether to show the loading screen while loading the context.
		/// </summary>
		public bool showLoadingScreen
		{
			get { return m_ShowLoadingScreen; }
			set { m_ShowLoadingScreen = value; }
		}

		public override void Reset ()
		{
			// Reset clears only the context; the loading-screen flag and method identifier keep
			// their values.
			m_ContextTarget = null;
		}
		
		public override void OnEnter ()
		{
			// FindObjectOfType returns the first active AppHub it finds, or null when none exists,
			// in which case the next call throws.
			AppHub appHub = (AppHub)UnityEngine.Object.FindObjectOfType(typeof(AppHub));
			appHub.LoadContext(m_ContextTarget, m_ShowLoadingScreen);
			Finish();
		}
		
		public override void OnExit ()
		{
		}
	}
}
