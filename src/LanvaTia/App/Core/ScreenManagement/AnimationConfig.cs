/*
 * Drives a UI element's present and remove transitions: none, a CanvasGroup alpha fade through
 * DOTween, or a slide between off-screen and on-screen anchored positions through iTween.
 * AnimateIn and AnimateOut disable the module event system, fire the optional start callback,
 * store the caller's completion callback and start the transition; the matching Completed method
 * re-enables input, runs that callback and can send a PlayMaker event. CUSTOM has no case here, so
 * nothing starts and its completion never runs.
 */
using UnityEngine;
using DG.Tweening;

namespace LanvaTia.App.Core.ScreenManagement
{
	public class AnimationConfig : MonoBehaviour
	{
		public enum AnimationDirection
		{
			EAST,
			WEST,
			NORTH,
			SOUTH,
		}

		public enum AnimationType
		{
			NONE,
			TWEEN,
			CUSTOM,
			FADE
		}

		public delegate void AnimationEvent();
		public AnimationEvent animateInStartCallback;
		public AnimationEvent animateOutStartCallback;

		/// <summary>
		/// Completion callbacks are replaced on each AnimateIn or AnimateOut call, so only the
		/// latest caller is notified if transitions overlap.
		/// </summary>
		private AnimationEvent animateInCompleteCallback;
		private AnimationEvent animateOutCompleteCallback;

		//PlayMaker integration
		[HideInInspector]
		[SerializeField] // Persistent variable to determine whether to use FSM
		private bool m_SendPlayMakerEvents;
		[HideInInspector]
		[SerializeField] // Persistent variable to store the FSM
		private PlayMakerFSM m_PlayMakerFSM;
		[HideInInspector]
		[SerializeField] // Persistent variable to store the FSM event to send when present completes
		private string m_PresentCompleteEvent;
		[HideInInspector]
		[SerializeField] // Persistent variable to store the FSM event to send when remove completes
		private string m_RemoveCompleteEvent;

		[HideInInspector]
		[SerializeField]
		private AnimationDirection m_AnimationDirection = AnimationDirection.SOUTH;
		[SerializeField]
		private AnimationType m_AnimationType;
		[HideInInspector]
		[SerializeField]
		private float m_OutAnimationTime = 0.5f;
		[HideInInspector]
		[SerializeField]
		private float m_InAnimationTime = 2f;

		[HideInInspector]
		[SerializeField]
		private float m_FadeInValue = 1f;
		[HideInInspector]
		[SerializeField]
		private float m_FadeOutValue = 0.3f;

		private Vector2 m_CorrectPosition;
		/// <summary>
		/// Start of the slide in and end of the slide out: the correct position shifted by the
		/// parent's full width or height.
		/// </summary>
		private Vector2 m_OffscreenPosition;

		private bool m_FirstAnimation = true; // Is this the first animation for this config?

		public AnimationType animationType
		{
			get { return m_AnimationType; }
		}

		public AnimationDirection animationDirection
		{
			get { return m_AnimationDirection; }
			set { m_AnimationDirection = value; }
		}

		public float outAnimationTime
		{
			get { return m_OutAnimationTime; }
			set { m_OutAnimationTime = value; }
		}

		public float inAnimationTime
		{
			get { return m_InAnimationTime; }
			set { m_InAnimationTime = value; }
		}

		public bool sendPlayMakerEvents
		{
			get{ return m_SendPlayMakerEvents; }
			set{ m_SendPlayMakerEvents = value; }
		}

		public PlayMakerFSM playMakerFSM
		{
			get{ return m_PlayMakerFSM; }
			set{ m_PlayMakerFSM = value; }
		}

		public string presentCompleteEvent
		{
			get{ return m_PresentCompleteEvent; }
			set{ m_PresentCompleteEvent = value; }
		}

		public string removeCompleteEvent
		{
			get{ return m_RemoveCompleteEvent; }
			set{ m_RemoveCompleteEvent = value; }
		}
		public float fadeInValue
		{
			get{ return m_FadeInValue; }
			set{ m_FadeInValue = value; }
		}

		public float fadeOutValue
		{
			get{ return m_FadeOutValue; }
			set{ m_FadeOutValue = value; }
		}

		/// <summary>
		/// Caches the current anchored position as on-screen and moves an off-screen copy one
		/// parent rect height or width along the chosen direction. Example: parent height 1080 and
		/// correct position (0, 0) with SOUTH gives (0, -1080); EAST with width 1920 gives (1920,
		/// 0). Needs a parent with a RectTransform.
		/// </summary>
		private void SetupPositions ()
		{
			m_CorrectPosition = gameObject.GetComponent<RectTransform>().anchoredPosition;

			if (m_AnimationDirection == AnimationDirection.SOUTH) {
				m_OffscreenPosition = new Vector2 (m_CorrectPosition.x, m_CorrectPosition.y - gameObject.transform.parent.GetComponent<RectTransform>().rect.height);
				return;
			}

			if (m_AnimationDirection == AnimationDirection.NORTH) {
				m_OffscreenPosition = new Vector2 (m_CorrectPosition.x, m_CorrectPosition.y + gameObject.transform.parent.GetComponent<RectTransform>().rect.height);
				return;
			}

			if (m_AnimationDirection == AnimationDirection.WEST) {
				m_OffscreenPosition = new Vector2 (m_CorrectPosition.x - gameObject.transform.parent.GetComponent<RectTransform>().rect.width, m_CorrectPosition.y);
				return;
			}

			if (m_AnimationDirection == AnimationDirection.EAST) {
				m_OffscreenPosition = new Vector2 (m_CorrectPosition.x + gameObject.transform.parent.GetComponent<RectTransform>().rect.width, m_CorrectPosition.y);
				return;
			}
		}

		internal void AnimateIn(AnimationEvent callback)
		{
			//Disable interaction during screen transitions.
			if (ModuleManager.eventSystem != null) {
				ModuleManager.eventSystem.enabled = false;
			}

			if (animateInStartCallback != null) {
				animateInStartCallback ();
			}

			animateInCompleteCallback = callback;

			switch (m_AnimationType)
			{
			case AnimationType.NONE:
				AnimateInCompleted ();
				break;
			case AnimationType.FADE:
				CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
				if(canvasGroup == null)
					canvasGroup = gameObject.AddComponent<CanvasGroup>();
				
				// Alpha is forced to 0 first so the fade always starts from invisible, rising to
				// m_FadeInValue (default 1) over m_InAnimationTime (default 2 seconds).
				canvasGroup.alpha = 0f;
				
				Debug.LogWarning("Animation time : " + m_InAnimationTime);
				
				canvasGroup.DOFade(m_FadeInValue,m_InAnimationTime).OnComplete(() => 
				                                                               {
					AnimateInCompleted();
				});
				break;
			case AnimationType.TWEEN:
				// Positions are measured only once, so later changes to the parent size or
				// anchored position are not picked up.
				if (m_FirstAnimation) {
					SetupPositions ();
					m_FirstAnimation = false;
				}
				gameObject.GetComponent<RectTransform> ().anchoredPosition = m_OffscreenPosition;
				// iTween calls AnimateInCompleted and MoveGuiElement by name on this GameObject,
				// so renaming either breaks the slide or its completion.
				iTween.ValueTo (gameObject, 
					iTween.Hash ("from", gameObject.GetComponent<RectTransform> ().anchoredPosition,
						"to", m_CorrectPosition,
						"time", m_InAnimationTime,
						"oncomplete", "AnimateInCompleted",
						"onupdate", "MoveGuiElement"));
				break;
			}

		}

		internal void AnimateOut(AnimationEvent callback)
		{
			//Disable interaction during screen transitions.
			if (ModuleManager.eventSystem != null) {
				ModuleManager.eventSystem.enabled = false;
			}

			if (animateOutStartCallback != null) {
				animateOutStartCallback ();
			}

			// Unlike AnimateIn, positions are measured before the switch, so a first fade or NONE
			// transition also caches them.
			if (m_FirstAnimation) {
				SetupPositions ();
				m_FirstAnimation = false;
			}

			animateOutCompleteCallback = callback;

			switch (m_AnimationType)
			{
			case AnimationType.NONE:
				AnimateOutCompleted();
				break;
			case AnimationType.FADE:
				CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
				if(canvasGroup == null)
					canvasGroup = gameObject.AddComponent<CanvasGroup>();
				
				// Fade out always starts from full alpha and ends at m_FadeOutValue, by default
				// 0.3 after 0.5 seconds, not fully transparent.
				canvasGroup.alpha = 1f;
				
				Debug.LogWarning("Animation time : " + m_OutAnimationTime);
				
				canvasGroup.DOFade(m_FadeOutValue,m_OutAnimationTime).OnComplete(() => 
				                                                               {
					AnimateOutCompleted();
				});
				break;
			case AnimationType.TWEEN:
				// The slide out starts from the cached correct position rather than the current
				// one and uses the same by-name callbacks as the slide in.
				iTween.ValueTo (gameObject, 
					iTween.Hash ("from", m_CorrectPosition,
						"to", m_OffscreenPosition,
						"time", m_OutAnimationTime,
						"oncomplete", "AnimateOutCompleted",
						"onupdate", "MoveGuiElement"));
				break;
			}
		}

		/// <summary>
		/// Runs in a fixed order: input back on, then the caller's callback, then the PlayMaker
		/// event only if sending is enabled, an FSM is set and the event name is not empty.
		/// </summary>
		private void AnimateInCompleted()
		{
			//Re-enable interaction after screen transitions.
			if (ModuleManager.eventSystem != null) {
				ModuleManager.eventSystem.enabled = true;
			}

			if (animateInCompleteCallback != null) {
				animateInCompleteCallback ();
			}

			if (m_SendPlayMakerEvents && m_PlayMakerFSM && !string.IsNullOrEmpty (m_PresentCompleteEvent)) {
				m_PlayMakerFSM.SendEvent (m_PresentCompleteEvent);
			}
		}

		private void AnimateOutCompleted()
		{
			//Re-enable interaction after screen transitions.
			if (ModuleManager.eventSystem != null) {
				ModuleManager.eventSystem.enabled = true;
			}

			if (animateOutCompleteCallback != null) {
				animateOutCompleteCallback ();
			}

			if (m_SendPlayMakerEvents && m_PlayMakerFSM && !string.IsNullOrEmpty (m_RemoveCompleteEvent)) {
				m_PlayMakerFSM.SendEvent (m_RemoveCompleteEvent);
			}
		}

		/// <summary>
		/// iTween update target that writes each interpolated value to the anchored position.
		/// </summary>
		private void MoveGuiElement(Vector2 position)
		{
			gameObject.GetComponent<RectTransform>().anchoredPosition = position;
		}


	}
}
