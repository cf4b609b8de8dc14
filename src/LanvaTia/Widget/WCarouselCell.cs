/*
 * Represents one carousel cell. It tracks its own size in world and canvas units and animates its
 * x and y localScale toward a target along an ease-out sine curve. WCarousel supplies the canvas
 * scale factor and calls SetScale and Intersects. UpdateWidget refreshes the sizes each frame
 * before advancing the scale animation, so Intersects uses the sizes from the cell's latest
 * update.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace LanvaTia.Widget
{
    [ExecuteInEditMode]
    [RequireComponent(typeof(LayoutElement))]
	public class WCarouselCell : UIWidget
	{
        private RectTransform m_RectTransform;
        /// <summary>
        /// m_ScaleSrc, m_ScaleCur and m_ScaleDst are the start, current and target scale of the
        /// animation. m_Step runs from 0 to 1, and 1 means idle.
        /// </summary>
        private float m_ScaleDst = 1.0f;
        private float m_ScaleCur = 1.0f;
        private float m_ScaleSrc = 1.0f;
        private float m_Step = 1.0f;
        private float m_TimeToScale = 1.0f;
        /// <summary>
        /// Defaults to 1, so world size equals canvas size until the carousel supplies the real
        /// factor.
        /// </summary>
        private float m_CanvasScaleFactor = 1;

        public Vector3 WorldSize { get; private set; }

        public Vector3 CanvasSize { get; private set; }

        /// <summary>
        /// A rect centred on the transform's world position. Example: a world size of 100x50 at
        /// (300, 200) spans x 250 to 350 and y 175 to 225.
        /// </summary>
        public Rect WorldDimensions { get
            {
                return new Rect(this.transform.position.x - (WorldSize.x / 2.0f),
                                this.transform.position.y - (WorldSize.y / 2.0f),
                                WorldSize.x, WorldSize.y);
            }
        }

        /// <summary>
        /// Centred on the world position but sized in canvas units.
        /// </summary>
        public Rect CanvasDimensions {
            get
            {
                return new Rect(this.transform.position.x - (CanvasSize.x / 2.0f),
                                this.transform.position.y - (CanvasSize.y / 2.0f),
                                CanvasSize.x, CanvasSize.y);
            }
        }

        public void SetCanvasScaleFactor(float scaleFactor)
        {
            m_CanvasScaleFactor = scaleFactor;
        }

        /// <summary>
        /// Restarts only when the target changes. It starts from the current scale, so reversing in
        /// mid-animation does not jump. A repeated call for the same target keeps the running
        /// duration.
        /// </summary>
        public void SetScale(float scale, float timeToScale)
        {
            if(scale != m_ScaleDst)
            {
                m_TimeToScale = timeToScale;
                m_ScaleSrc = m_ScaleCur;
                m_ScaleDst = scale;
                m_Step = 0;
            }
        }

        public bool Intersects(Vector2 worldPoint)
        {
            return WorldDimensions.Contains(worldPoint);
        }

        internal override void OnWidgetAwake()
        {
            m_RectTransform = (RectTransform)(this.transform);
        }

        internal override void OnWidgetStart()
        {
            
        }

        internal override void UpdateWidgetSkin(WidgetSkin aWidgetSkin)
        {
            
        }

        internal override void UpdateWidget()
        {
            // Sizes come from sizeDelta, which localScale does not affect, so a scaled-up cell
            // keeps its unscaled hit area.
            WorldSize = new Vector3(m_RectTransform.sizeDelta.x * m_CanvasScaleFactor, m_RectTransform.sizeDelta.y * m_CanvasScaleFactor, 0);
            CanvasSize = new Vector3(m_RectTransform.sizeDelta.x, m_RectTransform.sizeDelta.y, 0);

            //draw the scale snap
            if (m_Step < 1)
            {
                m_Step = m_Step + Time.deltaTime / m_TimeToScale;

                // Clamping makes the final frame land exactly on the target scale.
                if (m_Step > 1)
                {
                    m_Step = 1;
                }

                float curve = Mathf.Sin(Mathf.PI / 2 * m_Step);

                m_ScaleCur = Mathf.Lerp(m_ScaleSrc, m_ScaleDst, curve);

                // Only x and y are scaled; z keeps its existing value.
                Vector3 scale = (this.transform as RectTransform).localScale;
                scale.x = m_ScaleCur;
                scale.y = m_ScaleCur;
                (this.transform as RectTransform).localScale = scale;
            }
        }
	}
}
