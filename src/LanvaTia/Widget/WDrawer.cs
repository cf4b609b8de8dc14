/*
 * Slides a panel between an off-screen anchored position and an on-screen one. The off-screen
 * position is wherever the panel sits at awake; the on-screen one is offset from it by the panel's
 * own size in the direction set by the orientation. DrawerButtonPressed starts a transition,
 * Update advances it along an ease-out sine curve, and OnDrawerChanged fires once when the
 * transition completes. Presses made during a transition are ignored.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LanvaTia.Widget
{
	public class WDrawer : UIWidget
    {
        public delegate void ActionOnDrawerChanged(WDrawer src, bool open);

        /// <summary>
        /// Names the side the drawer moves in from. WEST and SOUTH move it by plus its width or
        /// height; EAST and NORTH move it by minus its width or height.
        /// </summary>
        public enum ORIENTATION
        {
            EAST = 0,
            WEST = 1,
            SOUTH = 2,
            NORTH = 3,
        }

        private enum State
        {
            SHOWING = 0,
            TRANSITION_OUT = 1,
            TRANSITION_IN = 2,
            HIDDEN = 3,
        }

        /// <summary>
        /// Transition progress from 0 to 1, reset to 0 whenever a transition starts.
        /// </summary>
        private float m_Step;
        private State m_State;

        private RectTransform m_RectTransform;
        private Vector3 m_OffScreenPos;

        /// <summary>
        /// Serialized, but OnWidgetAwake replaces it for every orientation.
        /// </summary>
        [SerializeField]
        private Vector2 m_OnScreenPos;

        [SerializeField]
        private ORIENTATION m_ORIENTATION = ORIENTATION.SOUTH;

        /// <summary>
        /// Multiplies Time.deltaTime, so it acts as a rate: 2.0 completes a transition in 0.5 s.
        /// </summary>
        [SerializeField]
        private float m_TimeToTransition = 2.0f;

        [SerializeField]
        private Button m_DrawerButton;

        public event ActionOnDrawerChanged OnDrawerChanged;

        void Update()
        {
            switch(m_State)
            {
                case State.HIDDEN:
                    break;
                case State.SHOWING:
                    break;
                case State.TRANSITION_IN:
                    // Example: at 60 fps with a rate of 2.0, the step grows by about 0.033 per
                    // frame.
                    m_Step += m_TimeToTransition * Time.deltaTime;
                    if(m_Step > 1.0f)
                    {
                        m_Step = 1.0f;
                        m_State = State.SHOWING;
                        // The event fires once, on the frame the step passes 1. That frame still
                        // writes the final position below.
                        if(null != OnDrawerChanged)
                        {
                            OnDrawerChanged(this, true);
                        }
                    }

                    float curveIn = Mathf.Sin(Mathf.PI / 2 * m_Step);

                    float x = Mathf.Lerp(m_OffScreenPos.x, m_OnScreenPos.x, curveIn);
                    float y = Mathf.Lerp(m_OffScreenPos.y, m_OnScreenPos.y, curveIn);

                    Vector2 pos = m_RectTransform.anchoredPosition;
                    pos.x = x;
                    pos.y = y;
                    m_RectTransform.anchoredPosition = pos;
                    break;
                // Mirrors TRANSITION_IN, lerping from the on-screen position back to the
                // off-screen one.
                case State.TRANSITION_OUT:
                    m_Step += m_TimeToTransition * Time.deltaTime;
                    if (m_Step > 1.0f)
                    {
                        m_Step = 1.0f;
                        m_State = State.HIDDEN;
                        if (null != OnDrawerChanged)
                        {
                            OnDrawerChanged(this, false);
                        }
                    }

                    float curveOut = Mathf.Sin(Mathf.PI / 2 * m_Step);

                    float x2 = Mathf.Lerp(m_OnScreenPos.x, m_OffScreenPos.x, curveOut);
                    float y2 = Mathf.Lerp(m_OnScreenPos.y, m_OffScreenPos.y, curveOut);

                    Vector2 pos2 = m_RectTransform.anchoredPosition;
                    pos2.x = x2;
                    pos2.y = y2;
                    m_RectTransform.anchoredPosition = pos2;
                    break;
            }
        }

        /// <summary>
        /// Only the resting states respond: HIDDEN starts sliding in and SHOWING starts sliding
        /// out.
        /// </summary>
        public void DrawerButtonPressed()
        {
            switch (m_State)
            {
                case State.HIDDEN:
                    m_State = State.TRANSITION_IN;
                    m_Step = 0;
                    break;
                case State.SHOWING:
                    m_State = State.TRANSITION_OUT;
                    m_Step = 0;
                    break;
                case State.TRANSITION_IN:
                    break;
                case State.TRANSITION_OUT:
                    break;
            }
        }

        internal override void OnWidgetAwake()
        {
            m_RectTransform= this.GetComponent<RectTransform>();
            // Starting as HIDDEN assumes the panel is placed at its off-screen position in the
            // editor.
            m_State = State.HIDDEN;

            switch(m_ORIENTATION)
            {
                case ORIENTATION.WEST:
                    m_OffScreenPos = m_RectTransform.anchoredPosition;
                    m_OnScreenPos = m_RectTransform.anchoredPosition;
                    m_OnScreenPos.x += m_RectTransform.sizeDelta.x;
                    break;
                case ORIENTATION.EAST:
                    m_OffScreenPos = m_RectTransform.anchoredPosition;
                    m_OnScreenPos = m_RectTransform.anchoredPosition;
                    m_OnScreenPos.x -= m_RectTransform.sizeDelta.x;
                    break;
                case ORIENTATION.NORTH:
                    m_OffScreenPos = m_RectTransform.anchoredPosition;
                    m_OnScreenPos = m_RectTransform.anchoredPosition;
                    m_OnScreenPos.y -= m_RectTransform.sizeDelta.y;
                    break;
                // Example: an anchored position of (0, -300) with a height of 300 gives an
                // on-screen position of (0, 0).
                case ORIENTATION.SOUTH:
                    m_OffScreenPos = m_RectTransform.anchoredPosition;
                    m_OnScreenPos = m_RectTransform.anchoredPosition;
                    m_OnScreenPos.y += m_RectTransform.sizeDelta.y;
                    break;
            }
        }

        internal override void OnWidgetStart()
        {
            
        }

        /// <summary>
        /// Applies the skin's default button background to the drawer button's Image, when both
        /// exist.
        /// </summary>
        internal override void UpdateWidgetSkin(WidgetSkin aWidgetSkin)
        {
            if (null != m_DrawerButton)
            {
                Image image = m_DrawerButton.GetComponent<Image>();
                if (null != image)
                {
                    image.sprite = aWidgetSkin.defaultButtonBackground;
                }
            }
        }

        internal override void UpdateWidget()
        {

        }
    }
}
