/*
 * Shows a list of text rows instantiated from a prefab under m_Content and keeps one selected
 * index. Rows are identified by their position in GetRows order, so m_SelectedIndex is just a
 * number. InsertRow shifts it to follow the selected row, while RemoveRowAtIndex leaves it
 * unchanged. ListBoxItemSelected moves the highlight and raises OnListBoxRowSelected, and a skin
 * refresh re-applies the highlight by index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace LanvaTia.Widget
{
	public class WListBox : UIWidget, IPointerDownHandler, IPointerUpHandler
    {
        public delegate void ActionListBoxRowSelected(WListBox src, WListBoxRow selectedRow);
        public delegate void ActionListBoxRowAdded(WListBox src, WListBoxRow rowAdded, int index);

        public event ActionListBoxRowSelected OnListBoxRowSelected;
        public event ActionListBoxRowAdded OnListBoxRowAdded;


        private Image m_ImageWidgetBackground;

        /// <summary>
        /// Serialized, so a starting selection can be set in the inspector. A negative or
        /// out-of-range value makes GetSelectedRow return null.
        /// </summary>
        [SerializeField]
        private int m_SelectedIndex;

        [SerializeField]
        private GameObject m_WListBoxRowPrefab;

        [SerializeField]
        private GameObject m_Content;

        [SerializeField]
        private Image m_ImageScrollBarBackground;

        [SerializeField]
        private Image m_ImageScrollBarHandle;

        //-----------------------

        public WListBoxRow[] GetRows()
        {
            // Searches the whole hierarchy below this widget in depth-first order, active objects
            // only. Positions here match sibling indices under m_Content only while m_Content
            // holds nothing but rows.
            return GetComponentsInChildren<WListBoxRow>();
        }

        public WListBoxRow GetSelectedRow()
        {
            return GetRowAtIndex(m_SelectedIndex);
        }

        /// <summary>
        /// An empty list falls back to AddRow. Otherwise the index is clamped to the last child.
        /// Example: with 3 rows, an index of 7 becomes 2, so the new row goes before the current
        /// last row.
        /// </summary>
        public void InsertRow(string rowText, int index)
        {
            if (m_Content.transform.childCount == 0)
            {
                AddRow(rowText);
            }
            else
            {
                // The bound is the child count of m_Content, where rows are parented.
                if (index >= m_Content.transform.childCount)
                {
                    index = (m_Content.transform.childCount - 1);
                }

                GameObject cloned = UnityEngine.Object.Instantiate(m_WListBoxRowPrefab);
                WListBoxRow row = cloned.GetComponent<WListBoxRow>();
                row.SetText(rowText);
                row.transform.SetParent(m_Content.transform, false);
                // SetParent appends at the end, so the sibling index is set afterwards to move the
                // row into place.
                row.transform.SetSiblingIndex(index);
                // Rows from index on move down one, the selected one with them.
                if (index <= m_SelectedIndex)
                {
                    // Example: inserting at 1 while row 2 is selected makes the selection 3, which
                    // is still the same row.
                    m_SelectedIndex++;
                }
                if (OnListBoxRowAdded != null)
                {
                    OnListBoxRowAdded(this, row, index);
                }
            }
        }

        public void AddRows(string[] rowText)
        {
            foreach(string text in rowText)
            {
                AddRow(text);
            }
        }

        /// <summary>
        /// Appends the row as the last child of m_Content.
        /// </summary>
        public void AddRow(string rowText)
        {
            GameObject cloned = UnityEngine.Object.Instantiate(m_WListBoxRowPrefab);
            WListBoxRow row = cloned.GetComponent<WListBoxRow>();
            row.SetText(rowText);
            row.transform.SetParent(m_Content.transform, false);
            if (OnListBoxRowAdded != null)
            {
                // The reported index is the child count of m_Content minus one, the new row's
                // position among the rows parented there.
                OnListBoxRowAdded(this, row, (m_Content.transform.childCount - 1));
            }
        }

        /// <summary>
        /// Looks only at direct children of m_Content. With destroyRow false the detached row is
        /// left to the caller.
        /// </summary>
        public void RemoveRowAtIndex(int index, bool destroyRow = true)
        {
            // Stops right after detaching, so the loop never continues enumerating children that
            // have just changed.
            foreach(Transform transform in m_Content.transform)
            {
                if(transform.GetSiblingIndex() == index)
                {
                    // Detaching first takes the row out of m_Content at once. Destroy only takes
                    // effect at the end of the frame, so without this the row would still be
                    // counted this frame.
                    transform.SetParent(null, false);
                    if (destroyRow)
                    {
                        UnityEngine.Object.Destroy(transform.gameObject);
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Appends to the given list without clearing it.
        /// </summary>
        public void GetRows(List<WListBoxRow> result)
        {
            result.AddRange(GetRows());
        }

        /// <summary>
        /// Rebuilds the rows array on every call, so each lookup scans the hierarchy.
        /// </summary>
        public WListBoxRow GetRowAtIndex(int index)
        {
            WListBoxRow[] rows = GetRows();
            if (index < 0 || index >= rows.Length)
            {
                return null;
            }

            return rows[index];
        }

        public string GetTextForRowAtIndex(int index)
        {
            WListBoxRow selectedRowAtIndex = GetRowAtIndex(index);
            if (null != selectedRowAtIndex)
            {
                return selectedRowAtIndex.GetText();
            }

            return null;
        }

        public int GetIndexForRowWithText(string aRowText)
        {
            int rowIndex = 0;
            WListBoxRow[] rows = GetRows();
            foreach(WListBoxRow row in rows)
            {
                // Returns the first row whose text compares equal using string.CompareTo, which is
                // culture-sensitive; -1 means no row matched.
                if(0 == row.GetText().CompareTo(aRowText))
                {
                    return rowIndex;
                }
                rowIndex++;
            }

            return -1;
        }

        public int GetIndexForRow(WListBoxRow aListBoxRow)
        {
            int rowIndex = 0;
            WListBoxRow[] rows = GetRows();
            foreach (WListBoxRow row in rows)
            {
                if (row == aListBoxRow)
                {
                    return rowIndex;
                }
                rowIndex++;
            }

            return -1;
        }

        /// <summary>
        /// A row that is not found yields -1. The old row is unhighlighted and the selection
        /// cleared, with no event raised. Reselecting the current row still raises the event.
        /// </summary>
        internal void ListBoxItemSelected(WListBoxRow aListBoxRow)
        {
            int index = GetIndexForRow(aListBoxRow);
            if(m_SelectedIndex != index)
            {
                WListBoxRow currentRow = GetSelectedRow();
                if (null != currentRow)
                {
                    currentRow.ConfigureRowSelected(false);
                }
            }
            
            m_SelectedIndex = index;
            if (-1 != index)
            {
                WListBoxRow row = GetRowAtIndex(index);
                if (null != row)
                {
                    row.ConfigureRowSelected(true);
                }

                if (OnListBoxRowSelected != null)
                {
                    OnListBoxRowSelected(this, row);
                }
            }
        }

        void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
        {
            
        }

        void IPointerUpHandler.OnPointerUp(PointerEventData eventData)
        {
            
        }

        /// <summary>
        /// Relies on the background Image fetched in OnWidgetAwake, then re-applies the selected
        /// state to every row by its position.
        /// </summary>
        internal override void UpdateWidgetSkin(WidgetSkin aWidgetSkin)
        {
            m_ImageWidgetBackground.sprite = aWidgetSkin.listBoxBackground;
            m_ImageScrollBarBackground.sprite = aWidgetSkin.scrollBarVerticalBG;
            m_ImageScrollBarHandle.sprite = aWidgetSkin.scrollBarVerticalNub;

            int index = 0;
            WListBoxRow[] rows = GetRows();
            foreach (WListBoxRow row in rows)
            {
                row.ConfigureRowSelected(index == m_SelectedIndex);
                index++;
            }
        }
        internal override void OnWidgetAwake()
        {
            m_ImageWidgetBackground = GetComponent<Image>();
        }

        internal override void OnWidgetStart()
        {
            
        }

        internal override void UpdateWidget()
        {
            
        }
    }
}
