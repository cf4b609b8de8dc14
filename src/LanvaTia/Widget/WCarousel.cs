/*
 * Runs a horizontal carousel inside a ScrollRect. Whichever cell covers a fixed selection point in
 * the viewport is scaled up and reported as focused; once the pointer is released and scrolling
 * slows or stops, that cell is selected and the scroll can be eased so the cell lands on the
 * point. OnWidgetAwake gathers the child cells and copies the layout spacing into the layout
 * group. OnWidgetStart computes the canvas scale factor, the viewport sizes and the selection
 * point that UpdateWidget depends on. UpdateWidget hit-tests cells only while nothing is selected,
 * and it drives the snap animation. Pointer down clears the selection so hit-testing resumes, and
 * NextCell and PreviousCell move the selection in code.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine.UI;


namespace LanvaTia.Widget
{
    [ExecuteInEditMode]
	public partial class WCarousel : UIWidget, IPointerDownHandler, IPointerUpHandler  
	{
        /// <summary>
        /// OnCellSelected is raised from SetCellSelected. The focus and unfocus events are raised
        /// from UpdateWidget when the cell under the selection point changes.
        /// </summary>
        public event OnCarouselCellSelected OnCellSelected;
        public event OnCarouselCellSelected OnCellFocused;
        public event OnCarouselCellSelected OnCellUnFocused;

        /// <summary>
        /// When true, a cell is selected as soon as the absolute horizontal velocity drops below
        /// m_MinVelocityToSnap, and the scroll is animated onto it. When false, selection waits
        /// until the velocity is exactly zero, and no scroll animation starts.
        /// </summary>
        [SerializeField]
        private bool m_SnapEnabled;

        [SerializeField]
        private ScrollRect m_ScrollRect;

        /// <summary>
        /// Target localScale for the focused cell. Unfocused cells return to 1. Both changes take
        /// m_SelectionScaleTime seconds through WCarouselCell.SetScale.
        /// </summary>
        [SerializeField]
        private float m_SelectionScale = 1.2f;

        [SerializeField]
        private float m_SelectionScaleTime = 0.5f;

        /// <summary>
        /// Duration in seconds of the scroll snap. UpdateWidget divides Time.deltaTime by it to
        /// advance m_SelectionSnapScaleStep.
        /// </summary>
        [SerializeField]
        private float m_SelectionSnapScaleTime = 0.5f;

        [SerializeField]
        private float m_MinVelocityToSnap = 10.0f;

        /// <summary>
        /// Position of the selection point as a fraction of the viewport, measured from its
        /// bottom-left corner: (0.5, 0.5) is the centre and (0, 0) the bottom-left corner, as
        /// computed in OnWidgetStart.
        /// </summary>
        [SerializeField]
        private Vector2 m_SelectionPivot = new Vector2(0.5f, 0.5f);

        /// <summary>
        /// Both cycle buttons are shown or hidden in OnWidgetAwake according to
        /// m_EnableCycleButtons, so both must be assigned.
        /// </summary>
        [SerializeField]
        private GameObject m_PreviousCycleButton;

        [SerializeField]
        private GameObject m_NextCycleButton;

        [SerializeField]
        private bool m_EnableCycleButtons = true;

        [SerializeField]
        private RectTransform m_ContentPanelRectTransform;

        [SerializeField]
        private HorizontalOrVerticalLayoutGroup m_LayoutGroup;

        /// <summary>
        /// Copied into m_LayoutGroup's padding and spacing in OnWidgetAwake, replacing whatever
        /// values were set on the group itself.
        /// </summary>
        [SerializeField]
        [Header("Layout Spacing and Padding")]
        private LayoutGroupDimensions m_LayoutSpacing;

        /// <summary>
        /// List order decides which cell wins the hit test when cells overlap, and the order
        /// NextCell and PreviousCell step through. Sort brings sibling order back in line with it.
        /// </summary>
        private List<WCarouselCell> m_Cells;
        /// <summary>
        /// Taken from the parent Canvas in OnWidgetStart. It stays at its default of 0 if no Canvas
        /// is found, and every world size derived from it is then zero.
        /// </summary>
        private float m_CanvasScaleFactor;
        private Vector2 m_ViewportWorldSize;
        private Vector2 m_ViewportCanvasSize;
        /// <summary>
        /// The cell currently scaled up as focused. Comparing against it lets UpdateWidget act only
        /// when focus actually moves.
        /// </summary>
        private WCarouselCell m_PreviousFocusedCell;
        /// <summary>
        /// While non-null, UpdateWidget skips hit-testing, so focus is frozen on the selected cell
        /// until the next pointer down.
        /// </summary>
        private WCarouselCell m_SelectedCell;
        /// <summary>
        /// True from pointer up until the next pointer down. OnWidgetStart sets it to true, so an
        /// untouched carousel can select a cell once it comes to rest.
        /// </summary>
        private bool m_PointerUp;

        /// <summary>
        /// Progress of the scroll snap from 0 to 1. Starting at 1 keeps the animation idle until
        /// SetCellSelected with snapTo resets it to 0.
        /// </summary>
        private float m_SelectionSnapScaleStep = 1;
        private float m_SelectionSnapFrom;
        private float m_SelectionSnapTo;

        /// <summary>
        /// The world point is what cells are hit-tested against. The canvas point feeds the snap
        /// offset in SetCellSelected.
        /// </summary>
        private Vector2 m_SelectionWorldPoint;
        private Vector2 m_SelectionCanvasPoint;

        /// <summary>
        /// Destroys the GameObject of every listed cell, then drops all subscribers so no handler
        /// is kept alive by this widget.
        /// </summary>
        void OnDestroy()
        {
            Clear();
            OnCellSelected = null;
            OnCellFocused = null;
            OnCellUnFocused = null;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            m_PointerUp = true;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            // Clearing the selection here lets UpdateWidget hit-test again during the drag, so
            // focus follows the scroll.
            m_PointerUp = false;
            m_SelectedCell = null;
        }

        /// <summary>
        /// SetScale ignores a request for the scale it is already heading to, so this can be called
        /// every frame without restarting the animation.
        /// </summary>
        private void SetCellFocusedState(WCarouselCell cell)
        {
            cell.SetScale(m_SelectionScale, m_SelectionScaleTime);
        }

        private void SetCellUnFocusedState(WCarouselCell cell)
        {
            cell.SetScale(1.0f, m_SelectionScaleTime);
        }

        /// <summary>
        /// Records the selection and raises OnCellSelected. With snapTo, it resets the snap step to
        /// 0 so that UpdateWidget eases horizontalNormalizedPosition from its current value to
        /// m_SelectionSnapTo.
        /// </summary>
        private void SetCellSelected(WCarouselCell cell, bool snapTo)
        {
            m_SelectedCell = cell;
            if (OnCellSelected != null)
            {
                OnCellSelected(m_SelectedCell);
            }

            if (snapTo)
            {
                m_SelectionSnapScaleStep = 0;
                m_SelectionSnapFrom = m_ScrollRect.horizontalNormalizedPosition;

                // selectionX is the selection point's offset from the viewport centre.
                float selectionX = m_SelectionCanvasPoint.x - this.transform.localPosition.x;
                float adjust = -selectionX;

                // Example: a 400-wide viewport with pivot x 0.25 gives selectionX = -100 and
                // adjust = 100. A cell at local x 500 then gives deltadst = 500 + 100 - 200 = 400.
                float deltadst = (cell.transform.localPosition.x + adjust) - (m_ViewportCanvasSize.x / 2.0f);

                // Converts a pixel distance into horizontalNormalizedPosition by dividing by the
                // scrollable width; for example, content 1000 wide in a 400 viewport with deltadst
                // 300 gives 0.5. Content no wider than the viewport keeps the current position.
                float scrollableWidth = m_ContentPanelRectTransform.sizeDelta.x - m_ViewportCanvasSize.x;
                m_SelectionSnapTo = (scrollableWidth > 0.0f) ? deltadst / scrollableWidth : m_SelectionSnapFrom;
            }
        }
    }

    public partial class WCarousel : UIWidget
    {
        /// <summary>
        /// Cells hands out the live list, so changes made through it skip the canvas-scale and
        /// parenting steps that Add and Insert perform.
        /// </summary>
        public int CellCount { get { return m_Cells.Count; } }

        public List<WCarouselCell> Cells { get { return m_Cells; } }

        /// <summary>
        /// An out-of-range index returns null instead of throwing.
        /// </summary>
        public WCarouselCell ElementAt(int index)
        {
            if (index >= 0 && index < m_Cells.Count)
            {
                return m_Cells[index];
            }

            return null;
        }

        /// <summary>
        /// The canvas scale factor is handed over first so the cell's world size is right from its
        /// next update. SetParent with false keeps the cell's local layout values rather than its
        /// world position.
        /// </summary>
        public void Add(WCarouselCell cell)
        {
            cell.SetCanvasScaleFactor(m_CanvasScaleFactor);
            cell.transform.SetParent(m_ContentPanelRectTransform.transform, false);
            m_Cells.Add(cell);
        }

        public void Insert(int index, WCarouselCell cell)
        {
            cell.SetCanvasScaleFactor(m_CanvasScaleFactor);
            cell.transform.SetParent(m_ContentPanelRectTransform.transform, false);
            m_Cells.Insert(index, cell);
        }

        /// <summary>
        /// Detaches the cell without destroying it. The return value is false when the cell was not
        /// in the list.
        /// </summary>
        public bool Remove(WCarouselCell cell)
        {
            cell.transform.parent = null;
            return m_Cells.Remove(cell);
        }

        public bool RemoveAt(int index)
        {
            WCarouselCell cell = ElementAt(index);
            return Remove(cell);
        }

        /// <summary>
        /// Every listed cell's GameObject is destroyed (Unity does this at the end of the frame)
        /// before the list is emptied.
        /// </summary>
        public void Clear()
        {
            m_Cells.ForEach(cell => { Destroy(cell.gameObject); });
            m_Cells.Clear();
        }

        /// <summary>
        /// After sorting, sibling indices are rewritten so the layout group shows cells in list
        /// order. For example, cells sorted to [C, A, B] get sibling indices 0, 1 and 2.
        /// </summary>
        public void Sort(IComparer<WCarouselCell> comparer)
        {
            m_Cells.Sort(comparer);
            for (int i = 0; i < m_Cells.Count; i++)
            {
                m_Cells[i].transform.SetSiblingIndex(i);
            }
        }

        public void Sort(Comparison<WCarouselCell> comparer)
        {
            m_Cells.Sort(comparer);
            for (int i = 0; i < m_Cells.Count; i++)
            {
                m_Cells[i].transform.SetSiblingIndex(i);
            }
        }
        /// <summary>
        /// With no selection, IndexOf gives -1, so the first cell is selected and no cell is
        /// unfocused. When the last cell is selected, nothing happens.
        /// </summary>
        public void NextCell()
        {
            int index = m_Cells.IndexOf(m_SelectedCell);

            if((index = index + 1) < m_Cells.Count)
            {
                if (index - 1 >= 0)
                {
                    SetCellUnFocusedState(m_Cells[index - 1]);
                }
                WCarouselCell cell = m_Cells[index];
                if (null != cell)
                {
                    SetCellFocusedState(cell);
                    SetCellSelected(cell, true);
                }
            }
        }

        /// <summary>
        /// With no selection the index becomes -2 and nothing happens. Likewise, nothing happens
        /// when the first cell is selected.
        /// </summary>
        public void PreviousCell()
        {
            int index = m_Cells.IndexOf(m_SelectedCell);

            if ((index = index - 1) >= 0)
            {
                SetCellUnFocusedState(m_Cells[index + 1]);
                WCarouselCell cell = m_Cells[index];
                if (null != cell)
                {
                    SetCellFocusedState(cell);
                    SetCellSelected(cell, true);
                }
            }
        }
    }

    //-------------------------------------

    public partial class WCarousel : UIWidget
    {
        internal override void OnWidgetAwake()
        {
            // Collects the active WCarouselCell components below this object in hierarchy order.
            m_Cells = new List<WCarouselCell>(GetComponentsInChildren<WCarouselCell>());
            m_PreviousCycleButton.SetActive(m_EnableCycleButtons);
            m_NextCycleButton.SetActive(m_EnableCycleButtons);
            m_LayoutGroup.padding.left = m_LayoutSpacing.paddingLeft;
            m_LayoutGroup.padding.right = m_LayoutSpacing.paddingRight;
            m_LayoutGroup.padding.top = m_LayoutSpacing.paddingTop;
            m_LayoutGroup.padding.bottom = m_LayoutSpacing.paddingBottom;
            m_LayoutGroup.spacing = m_LayoutSpacing.elementSpacing;
        }

        internal override void OnWidgetStart()
        {
            // Without a Canvas ancestor, m_CanvasScaleFactor keeps its previous value.
            Canvas parent = GetComponentInParent<Canvas>();
            if (null != parent)
            {
                m_CanvasScaleFactor = parent.scaleFactor;
            }

            m_Cells.ForEach(cell => {
                cell.SetCanvasScaleFactor(m_CanvasScaleFactor);
            });
			
            RectTransform rectTransform = (RectTransform)(this.transform);
            // World size is the canvas size times the scale factor. sizeDelta equals the rect size
            // only when the anchors coincide.
            m_ViewportWorldSize = new Vector2(rectTransform.sizeDelta.x * m_CanvasScaleFactor, rectTransform.sizeDelta.y * m_CanvasScaleFactor);
            m_ViewportCanvasSize = new Vector2(rectTransform.sizeDelta.x, rectTransform.sizeDelta.y);

            // Treats the widget's position as its centre to find the bottom-left corner. Example:
            // a world width of 800 at x 1000 gives an origin x of 600, and pivot x 0.25 then puts
            // the selection point at x 800.
            Vector2 origin = new Vector2(this.transform.position.x - (m_ViewportWorldSize.x / 2.0f), this.transform.position.y - (m_ViewportWorldSize.y / 2.0f));
            m_SelectionWorldPoint = new Vector2(origin.x + (m_ViewportWorldSize.x * m_SelectionPivot.x), origin.y + (m_ViewportWorldSize.y * m_SelectionPivot.y));

            // The same calculation in canvas units, using localPosition, so SetCellSelected can
            // compare it with cell local positions.
            Vector2 corigin = new Vector2(this.transform.localPosition.x - (m_ViewportCanvasSize.x / 2.0f), this.transform.localPosition.y - (m_ViewportCanvasSize.y / 2.0f));
            m_SelectionCanvasPoint = new Vector2(corigin.x + (m_ViewportCanvasSize.x * m_SelectionPivot.x), corigin.y + (m_ViewportCanvasSize.y * m_SelectionPivot.y));
            
            m_PointerUp = true;
        }

        /// <summary>
        /// Runs the hit test and selection only while nothing is selected, then advances any
        /// pending scroll snap.
        /// </summary>
        internal override void UpdateWidget()
        {
            if (null == m_SelectedCell)
            {
                // The first cell in list order that contains the selection point wins. The result
                // is null when the point falls in a gap between cells.
                WCarouselCell cell = m_Cells.FirstOrDefault(c => c.Intersects(m_SelectionWorldPoint));
                if (m_PreviousFocusedCell != cell)
                {
                    if (null != m_PreviousFocusedCell)
                    {
                        SetCellUnFocusedState(m_PreviousFocusedCell);
                        if (OnCellUnFocused != null)
                        {
                            OnCellUnFocused(m_PreviousFocusedCell);
                        }
                    }

                    m_PreviousFocusedCell = cell;
                    if (null != cell)
                    {
                        SetCellFocusedState(m_PreviousFocusedCell);
                        if (OnCellFocused != null)
                        {
                            OnCellFocused(m_PreviousFocusedCell);
                        }
                    }
                }

                // Selection only happens after release, so while the user is dragging, cells are
                // focused but never selected.
                if (m_PointerUp && (null != cell))
                {
                    // Snapping accepts any slow speed in either direction, which is why the
                    // absolute value is used.
                    if (m_SnapEnabled && (Mathf.Abs(m_ScrollRect.velocity.x) < m_MinVelocityToSnap))
                    {
                        SetCellSelected(cell, true);
                    }
                    else
                    {
                        if(0.0f == m_ScrollRect.velocity.x)
                        {
                            SetCellSelected(cell, false);
                        }
                    }
                }
            }

            //draw the scale snap
            if (m_SelectionSnapScaleStep < 1)
            {
                // Example: a 0.5 s duration at 60 fps adds about 0.033 per frame, so the snap
                // finishes in about 30 frames. The sine curve eases out, reaching about 0.707 of
                // the distance at step 0.5.
                m_SelectionSnapScaleStep = m_SelectionSnapScaleStep + Time.deltaTime / m_SelectionSnapScaleTime;
                float curve = Mathf.Sin(Mathf.PI / 2 * m_SelectionSnapScaleStep);
                m_ScrollRect.horizontalNormalizedPosition = Mathf.Lerp(m_SelectionSnapFrom, m_SelectionSnapTo, curve);
            }
        }

        internal override void UpdateWidgetSkin(WidgetSkin aWidgetSkin)
        {
            
        }
	}
}
