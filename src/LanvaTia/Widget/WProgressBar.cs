/*
 * Animates a filled Image from its current value toward a target with a sine ease-out, showing the
 * fraction of the maximum as a whole percent. Initialize sets the current, source and destination
 * values to the initial value and gives the fill Image a 1x1 white sprite in Filled mode.
 * UpdateWidgetSkin also assigns the fill sprite, so whichever runs later wins. SetProgress
 * restarts the animation from wherever the bar currently is. Each UpdateWidget call advances it,
 * and updates stop once the current value reaches the maximum.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Assertions;

namespace LanvaTia.Widget
{
    public class WProgressBar : UIWidget
    {
        [SerializeField]
        private Text m_TextLabel;

        [SerializeField]
        private Image m_ImageBackground;

        [SerializeField]
        private Image m_ImageFill;

        [SerializeField]
        private float m_InitalValue;

        [SerializeField]
        private float m_MaxValue;

        [SerializeField]
        private bool m_EnableText;

        [SerializeField]
        private float m_FillTime = 5f;

        [SerializeField]
        private float m_Scale = 1f;

        /// <summary>
        /// Animation progress from 0 to 1, reset by SetProgress.
        /// </summary>
        private float m_Step;

        private float m_CurrentValue;

        private float m_SourceValue;

        private float m_DestinationValue;

        public float ValueCurrent
        {
            get
            {
                return m_CurrentValue;
            }
        }

        public float Scale
        {
            get
            {
                return m_Scale;
            }
        }

        public float FillTime
        {
            get
            {
                return m_FillTime;
            }
        }

        public float ValueMax
        {
            get
            {
                return m_MaxValue;
            }
        }

        /// <summary>
        /// When the value has changed
        /// </summary>
        public event ActionProgressBarChanged OnProgressBarChanged;

        public event ActionProgressBarAnimationFinished OnProgressBarAnimationFinished;

        public void Initialize()
        {
            m_TextLabel.enabled = m_EnableText;
            m_CurrentValue = m_InitalValue;
            m_SourceValue = m_InitalValue;
            m_DestinationValue = m_InitalValue;
            m_Step = 0f;

            var imageTexture = new Texture2D(1, 1, TextureFormat.ARGB32, false);
            imageTexture.SetPixel(0, 0, Color.white);

            var sprite = Sprite.Create(imageTexture, new Rect(0, 0, imageTexture.width, imageTexture.height), new Vector2(0.5f, 0.5f), 1);
            m_ImageFill.sprite = sprite;
            m_ImageFill.type = Image.Type.Filled;
        }

        public void SetProgress(float progress)
        {
            // Repeating the current target is ignored, so an animation in flight is not restarted.
            if (progress != m_DestinationValue)
            {
                m_Step = 0f;
                m_SourceValue = m_CurrentValue;
                m_DestinationValue = progress;
                if (OnProgressBarChanged != null)
                {
                    OnProgressBarChanged(this, m_CurrentValue, m_DestinationValue, m_MaxValue);
                }
            }
        }

        public float GetProgressAsPercent()
        {
            // Returns a fraction, current over max, not a percent; a zero max reads as full.
            if (m_MaxValue == 0)
            {
                return 1f;
            }
            return (float)m_CurrentValue / m_MaxValue;
        }

        internal override void OnWidgetAwake()
        {
        }

        internal override void OnWidgetStart()
        {
        }

        internal override void UpdateWidgetSkin(WidgetSkin aWidgetSkin)
        {
            m_ImageBackground.color = aWidgetSkin.widgetColors.colorWidgetBackground;
            m_ImageBackground.sprite = aWidgetSkin.progressBarSkin.progressBarBackground;
            m_ImageFill.sprite = aWidgetSkin.progressBarSkin.progressBarForeground;
            m_ImageFill.color = aWidgetSkin.progressBarSkin.progressBarFillColor;
        }

        internal override void UpdateWidget()
        {
            if (m_CurrentValue < m_MaxValue)
            {
                // A full animation takes FillTime / Scale seconds; with the defaults 5 and 1 and a
                // 0.02 s frame, the step grows 0.004 per call.
                m_Step += m_Scale * (Time.deltaTime / m_FillTime);
                if (m_Step >= 1f)
                {
                    m_Step = 1f;
                }
                // Sine ease-out: at step 0.5 the eased value is sin(π/4) ≈ 0.71, so halfway
                // through the time the bar is about 71% of the way to the target.
                float easingStep = Mathf.Sin((Mathf.PI / 2) * m_Step);
                m_CurrentValue = Mathf.Lerp(m_SourceValue, m_DestinationValue, easingStep);
                m_ImageFill.fillAmount = GetProgressAsPercent();
                // Truncates, so 0.999 shows as 99%.
                m_TextLabel.text = String.Format("{0}%", (int)(GetProgressAsPercent() * 100f));
                // Fires from the call that reaches the max; after that the outer check skips all
                // updates.
                if (m_CurrentValue >= m_MaxValue && OnProgressBarAnimationFinished != null)
                {
                    OnProgressBarAnimationFinished(this);
                }
            }
        }

        public delegate void ActionProgressBarChanged(WProgressBar src, float currentValue, float newValue, float maxValue);

        public delegate void ActionProgressBarAnimationFinished(WProgressBar src);
    }
}
