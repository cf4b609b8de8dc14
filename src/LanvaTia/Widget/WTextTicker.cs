/*
 * Shows queued text messages one at a time in a single label, sliding each in from one side,
 * holding it, then sliding it out. UpdateWidget runs a state machine that goes from DEQUEUE to
 * TEXT_TRANSITION_IN to TEXT_PRESENTING to TEXT_TRANSITION_OUT and back, with m_Timer counting
 * down the current stage. Requests come from the serialized initial list on awake and from
 * QueueTextRequest at any time. A finished request can be queued again a set number of times or
 * forever. Nothing moves until OnWidgetStart switches the state away from its default, PAUSED,
 * which no case handles.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

namespace LanvaTia.Widget
{
    public class WTextTicker : UIWidget
    {
        /// <summary>
        /// Durations of zero or less are replaced by the widget defaults when the request is
        /// dequeued. m_TextColor is applied as given, so a request built in code needs a color with
        /// nonzero alpha to be visible.
        /// </summary>
        [System.Serializable]
        public struct TextTickerRequest {
            
            public Transition   m_TransitionIn;
            public Transition   m_TransitionOut;

            public string       m_Message;

            public float        m_DurationPresent;
            public float        m_DurationTransitionIn;
            public float        m_DurationTransitionOut;
            public Color        m_TextColor;

            /// <summary>
            /// -1 requeues forever and a positive n adds n more showings; 0 or any other negative
            /// value shows the message only once.
            /// </summary>
            public int          m_RequeueWhenFinishedCount;
        }

        /// <summary>
        /// Side the text enters from or leaves toward; GetPositionEntry turns it into a point.
        /// </summary>
        public enum Transition 
        {
            EAST,
            WEST,
            NORTH,
            SOUTH
        }

        private enum State
        {
            PAUSED,
            DEQUEUE,
            TEXT_TRANSITION_IN,
            TEXT_PRESENTING,
            TEXT_TRANSITION_OUT
        }

        /// <summary>
        /// Wait between messages, and before the first message after awake.
        /// </summary>
        [SerializeField]
        private float               m_DequeueDelay              = 2.0f;

        /// <summary>
        /// Fallbacks for any request duration of zero or less, which also keeps the progress
        /// division from dividing by zero.
        /// </summary>
        [SerializeField]
        private float               m_DefaultDurationPresent    = 3.0f;
        [SerializeField]
        private float               m_DefaultDurationTransitionIn = 1.0f;
        [SerializeField]
        private float               m_DefaultDurationTransitionOut = 0.5f;

        [SerializeField]
        private List<TextTickerRequest> m_InitialRequestList;

        [SerializeField]
        private bool                m_UseCustonScreenPositions;

        /// <summary>
        /// The label's anchored position from the layout at awake; every slide ends or starts here.
        /// </summary>
        private Vector2             m_ScreenPosOnScreen;

        /// <summary>
        /// Serialized, but overwritten in OnWidgetAwake from the widget width: start lies one width
        /// to the right, end one width to the left, both at the on-screen height.
        /// </summary>
        [SerializeField]
        private Vector2             m_ScreenPosStart;
        [SerializeField]
        private Vector2             m_ScreenPosEnd;

        [SerializeField]
        private Text                m_TextLabel;

        /// <summary>
        /// First-in first-out queue of pending requests. A finished repeating request goes back on
        /// its tail, behind anything queued in the meantime.
        /// </summary>
        private Queue<TextTickerRequest> m_TextTickerReqeust = new Queue<TextTickerRequest>();

        private RectTransform       m_TextRectTransform;
        private RectTransform       m_RectTransform;

        /// <summary>
        /// A copy of the dequeued struct. Defaults filled into it stay with it, including in any
        /// requeued copy.
        /// </summary>
        private TextTickerRequest   m_CurrentTextTickerRequest;

        private State               m_State;
        
        /// <summary>
        /// Seconds left in the current stage. In DEQUEUE it keeps falling below zero while the
        /// queue is empty, so a request queued later is shown on the next update.
        /// </summary>
        private float               m_Timer;

        private Image               m_Image;

        public void QueueTextRequest(TextTickerRequest aTextTickerRequest)
        {
            
            // Accepted in any state; the request is shown after those ahead of it.
            m_TextTickerReqeust.Enqueue(aTextTickerRequest);
        }

        internal override void OnWidgetAwake()
        {
            m_Image                     = GetComponent<Image>();
            m_TextRectTransform         = m_TextLabel.GetComponent<RectTransform>();
            m_RectTransform             = GetComponent<RectTransform>();
            m_Timer                     = m_DequeueDelay;

            // The label's layout position is taken as the resting point before any slide moves it,
            // so awake must run before the first update.
            m_ScreenPosOnScreen         = m_TextRectTransform.anchoredPosition;

            m_ScreenPosStart.x          = m_RectTransform.sizeDelta.x;
            m_ScreenPosStart.y          = m_ScreenPosOnScreen.y;

            m_ScreenPosEnd.x            = -m_RectTransform.sizeDelta.x;
            m_ScreenPosEnd.y            = m_ScreenPosOnScreen.y;
            

            // Appended in list order, after anything already queued.
            foreach (TextTickerRequest request in m_InitialRequestList)
            {
                m_TextTickerReqeust.Enqueue(request);
            }

        }

        internal override void OnWidgetStart()
        {
            // Starts the cycle; the first message still waits for the dequeue delay set in awake.
            m_State = State.DEQUEUE;
        }

        private Vector2 GetPositionEntry(Transition aTransition)
        {
            // EAST is one widget width along +x and WEST one width along -x; NORTH and SOUTH use
            // the height along y in the same way. The other coordinate stays at the on-screen
            // value, and any unlisted value counts as SOUTH. The offsets are absolute, not added
            // to the resting point: with a width of 400 and a resting point of (10, 20), EAST
            // gives (400, 20).
            Vector2 entry;
            switch (aTransition)
            {
                case Transition.EAST:
                {
                    entry.x     = m_RectTransform.sizeDelta.x;
                    entry.y     = m_ScreenPosOnScreen.y;
                    break;
                }

                case Transition.WEST:
                {
                    entry.x     = -m_RectTransform.sizeDelta.x;
                    entry.y     = m_ScreenPosOnScreen.y;
                    break;
                }

                case Transition.NORTH:
                {
                    entry.x     = m_ScreenPosOnScreen.x;
                    entry.y     = m_RectTransform.sizeDelta.y;
                    break;
                }

                case Transition.SOUTH:
                default:
                {
                    entry.x     = m_ScreenPosOnScreen.x;
                    entry.y     = -m_RectTransform.sizeDelta.y;
                    break;
                }
            }

            return entry;
        }

        internal override void UpdateWidget()
        {
            switch (m_State)
            {

                case State.DEQUEUE:
                {
                    m_Timer -= Time.deltaTime;	
                    // Dequeues only once the delay has run out and something is waiting.
                    if (m_Timer <= 0.0f && m_TextTickerReqeust.Count > 0)
                    {
 
                        m_CurrentTextTickerRequest = m_TextTickerReqeust.Dequeue();

                        if (m_CurrentTextTickerRequest.m_DurationPresent <= 0.0f)
                        {
                            m_CurrentTextTickerRequest.m_DurationPresent = m_DefaultDurationPresent;
                        }

                        if (m_CurrentTextTickerRequest.m_DurationTransitionIn <= 0.0f)
                        {
                            m_CurrentTextTickerRequest.m_DurationTransitionIn = m_DefaultDurationTransitionIn;
                        }

                        if (m_CurrentTextTickerRequest.m_DurationTransitionOut <= 0.0f)
                        {
                            m_CurrentTextTickerRequest.m_DurationTransitionOut = m_DefaultDurationTransitionOut;
                        }


                        // Timer is set to the duration of the transition.
                        m_Timer                                 = m_CurrentTextTickerRequest.m_DurationTransitionIn;

                        m_TextLabel.text                        = m_CurrentTextTickerRequest.m_Message;

                        m_TextLabel.color                       = m_CurrentTextTickerRequest.m_TextColor;

                        // Placed at the default start point for one frame; the first
                        // TEXT_TRANSITION_IN update moves it toward the chosen side's entry point.
                        m_TextRectTransform.anchoredPosition = m_ScreenPosStart;

                        m_State = State.TEXT_TRANSITION_IN;

                    }

                    

                    break;
                }

                case State.TEXT_TRANSITION_IN:
                {
                    m_Timer                                        -= Time.deltaTime;	
                    // Clamped to exactly zero so that progress ends at 1 and the equality test
                    // below can end the stage.
                    if (m_Timer <= 0.0f)
                    {
                        m_Timer                                     = 0.0f;
                    }

                    // Progress runs from 0 to 1; with a 1 second transition and 0.25 s left, delta
                    // is 0.75.
                    float delta                                     = 1.0f - (m_Timer/m_CurrentTextTickerRequest.m_DurationTransitionIn);

                    // A quarter sine eases out: 0.75 maps to sin(0.375π), about 0.92, so the
                    // motion is fast at first and slows near the end.
                    float sinusoideProgress                         = Mathf.Sin(delta * Mathf.PI * 0.5f);         

                    Vector2 entryPoint                              = GetPositionEntry(m_CurrentTextTickerRequest.m_TransitionIn);

                    float posX                                      = Mathf.Lerp(entryPoint.x, m_ScreenPosOnScreen.x, sinusoideProgress);
                    float posY                                      = Mathf.Lerp(entryPoint.y, m_ScreenPosOnScreen.y, sinusoideProgress);

                    Vector2 screenPos                               = m_TextRectTransform.anchoredPosition;
                    screenPos.x                                     = posX; 
                    screenPos.y                                     = posY; 
                    
                    m_TextRectTransform.anchoredPosition = screenPos;

                    // Stage done; the text is then held for its presenting time.
                    if (m_Timer == 0.0f)
                    {
                        m_Timer                                     = m_CurrentTextTickerRequest.m_DurationPresent;
                        m_State                                     = State.TEXT_PRESENTING;
                    }

                    break;
                }

                case State.TEXT_TRANSITION_OUT:
                {
                    m_Timer                                        -= Time.deltaTime;	
                    if (m_Timer <= 0.0f)
                    {
                        m_Timer                                     = 0.0f;
                    }

                    float delta                                     = 1.0f - (m_Timer/m_CurrentTextTickerRequest.m_DurationTransitionOut);

                    float sinusoideProgress                         = Mathf.Sin(delta * Mathf.PI * 0.5f);         

                    // Same progress and easing as the entry, but heading toward the exit point of
                    // m_TransitionOut, so a message can enter from one side and leave toward
                    // another.
                    Vector2 entryPoint                              = GetPositionEntry(m_CurrentTextTickerRequest.m_TransitionOut);

                    float posX                                      = Mathf.Lerp(m_ScreenPosOnScreen.x, entryPoint.x, sinusoideProgress);
                    float posY                                      = Mathf.Lerp(m_ScreenPosOnScreen.y, entryPoint.y, sinusoideProgress);

                    Vector2 screenPos                               = m_TextRectTransform.anchoredPosition;
                    screenPos.x                                     = posX; 
                    screenPos.y                                     = posY; 

                    m_TextRectTransform.anchoredPosition = screenPos;
                    

                    if (m_Timer == 0.0f)
                    {
                        // The counter is decremented before the copy is queued, so the queued copy
                        // carries the lower count; e.g. a count of 1 is queued again with 0 and
                        // shown once more.
                        if (m_CurrentTextTickerRequest.m_RequeueWhenFinishedCount > 0 || m_CurrentTextTickerRequest.m_RequeueWhenFinishedCount == -1)
                        {
                            if (m_CurrentTextTickerRequest.m_RequeueWhenFinishedCount != -1)
                            {
                                m_CurrentTextTickerRequest.m_RequeueWhenFinishedCount--;
                            }
                            m_TextTickerReqeust.Enqueue(m_CurrentTextTickerRequest);
                        }

                        // The next message waits the dequeue delay, including a requeued message
                        // that is the only entry.
                        m_State                                     = State.DEQUEUE;
                        m_Timer                                     = m_DequeueDelay;
                    }
                    

                    break;
                }

                case State.TEXT_PRESENTING:
                {
                    m_Timer                                        -= Time.deltaTime;	
                    if (m_Timer <= 0.0f)
                    {
                        m_Timer                                     = 0.0f;
                    }

                    // Presenting only waits; the label stays where the entry slide left it.
                    if (m_Timer == 0.0f)
                    {
                        m_Timer                                     = m_CurrentTextTickerRequest.m_DurationTransitionOut;
                        m_State                                     = State.TEXT_TRANSITION_OUT;
                    }

                    break;
                }

            }
        }

        internal override void UpdateWidgetSkin(WidgetSkin aWidgetSkin)
        {
            // Uses the Image found in awake, so awake must run before a skin is applied. The
            // background takes the skin's widget background color and label sprite.
            m_Image.color = aWidgetSkin.widgetColors.colorWidgetBackground;
            m_Image.sprite = aWidgetSkin.labelBackground;
        }
    }

}
