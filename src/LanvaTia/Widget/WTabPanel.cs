/*
 * Shows one of several sub panels, chosen through a row of tab buttons. The buttons are the WTab
 * children of the header panel and the sub panels are the WPanel children of the context panel; a
 * tab and its panel belong together by sharing the same child position and the same object name.
 * Selecting by tab, by name or by index all end in SetSelectedTabAtIndex, which stores the new
 * index and lets the old panel animate out. PanelAnimateOutComplete then hides every other panel,
 * shows the chosen one, raises OnPanelChanged and animates it in. AddTab, RemoveTab, ReorderTab
 * and RenameTab change both lists together to keep that pairing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LanvaTia.App.Core.ScreenManagement;

namespace LanvaTia.Widget
{
    public class WTabPanel : UIWidget
    {

        /// <summary>
        /// Raised after the newly chosen sub panel has been activated, with this widget, that panel
        /// and its index. It is not raised when the chosen tab's panel was already the one shown.
        /// </summary>
        public event Action<UIWidget, WPanel, int> OnPanelChanged;

        /// <summary>
        /// Index of the tab shown on awake; -1 means no tab is selected at start.
        /// </summary>
        [SerializeField]
        private int m_DefaultSelectedTab = -1;

        [SerializeField]
        private GameObject m_TabButtonPrefab;

        [SerializeField]
        private GameObject m_TabSubPanelPrefab;

        /// <summary>
        /// Parent whose direct WTab children are the tab buttons, in sibling order.
        /// </summary>
        [SerializeField]
        private WPanel  m_HeaderPanel;

        /// <summary>
        /// Parent whose direct WPanel children are the sub panels, matched by index with the tabs.
        /// </summary>
        [SerializeField]
        private WPanel  m_ContextPanel;
        
        /// <summary>
        /// Tab whose panel is currently shown. It is set only when PanelAnimateOutComplete
        /// activates a panel, so during an out animation it still names the old tab while
        /// m_SelectedTabIndex already holds the new index.
        /// </summary>
        private WTab                                        m_SelectedTab;
        private UnityEngine.UI.Text                         m_TextLabel;


        // The selected tab index.
        private int m_SelectedTabIndex = -1;
        
        /// <summary>
        /// True only while SelectDefaultTab runs. Both animation checks read it, and while it is
        /// set the whole switch happens synchronously inside that call.
        /// </summary>
        private bool m_AnimationTemporarilyDisabled;

        /// <summary>
        /// Reads and writes m_DefaultSelectedTab without reselecting anything; the value only
        /// matters at the next SelectDefaultTab call.
        /// </summary>
        public int defaulSelectedTab
        {
            get { return m_DefaultSelectedTab; }
            set { m_DefaultSelectedTab = value; }
        }

        // Utility function
        public int GetIndexOfTab(WTab aTab)
        {
            // Searches only the direct WTab children of the header, in sibling order; returns -1
            // when the tab is not one of them.
            var tabs = GetTabs();
            for (int i = 0; i < tabs.Length; ++i)
            {
                if (tabs[i] == aTab)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Parents the panel under this widget itself, not under the context panel, and hides it.
        /// It keeps its local position, rotation and scale because worldPositionStays is false.
        /// GetSubPanels only looks at context panel children.
        /// </summary>
        public void AddSubPanel(UIWidget aPanel)
        {
            aPanel.transform.SetParent(this.transform, false);
            aPanel.gameObject.SetActive(false);
        }

        public bool IsSelected(WTab aTab)
        {
            // Compares against the tab whose panel was last shown, which during an out animation
            // is not yet the newly requested one.
            return m_SelectedTab == aTab;
        }

        public void SetDefaultTab(WTab aTab)
        {
            // Counts active WTab components anywhere under the header, nested ones included. The
            // stored index therefore matches GetTabs' index only while every tab is an active
            // direct child. A tab that is not found leaves the default unchanged.
            int i = 0;
            var wTabs = m_HeaderPanel.GetComponentsInChildren<WTab>();
            foreach (var wTab in wTabs) 
            {
                if (wTab == aTab)
                {
                    defaulSelectedTab = i;
                    break;
                }
                ++i;
            }
        }
        
        /// <summary>
        /// Appends to the caller's list without clearing it, and leaves the list untouched when
        /// there is no header.
        /// </summary>
        public void GetTabs(List<WTab> result) {
            if (m_HeaderPanel != null)
            {
                var tabs = GetTabs();
                result.AddRange(tabs);
            }
        }
        

        /// <summary>
        /// Counts every direct child of the header, with or without a WTab, so AddTab's names and
        /// new index assume the header holds only tabs.
        /// </summary>
        public int GetNumTabs() {

            if (m_HeaderPanel == null) {
                return 0;
            }
            return m_HeaderPanel.transform.childCount;

        }

        /// <summary>
        /// The name is matched against sub panel names, not tab names.
        /// </summary>
        public void SelectTabWithName(string aTabName)
        {
            SetActivePanelWithName(aTabName);
        }

        /// <summary>
        /// Works only when the tab's object name equals its sub panel's name, which AddTab and
        /// RenameTab arrange.
        /// </summary>
        public void SelectTab(WTab aTab)
        {
            SelectTabWithName(aTab.name);
        }

        public void SelectDefaultTab()
        {

            // With -1 nothing is selected. Any other index is shown with neither an out nor an in
            // animation.
            if (m_DefaultSelectedTab != -1) {

                m_AnimationTemporarilyDisabled = true;
                SetSelectedTabAtIndex(m_DefaultSelectedTab);
                m_AnimationTemporarilyDisabled = false;
            }
        }

        public void AddTab() {

            GameObject tabButtonGameObject = GameObject.Instantiate(m_TabButtonPrefab);

            GameObject tabPanelGameObject = GameObject.Instantiate(m_TabSubPanelPrefab);

            // Both names are taken before either object is parented. With two tabs present, both
            // new objects become TAB_2, and the pair can later be found by that shared name.
            tabButtonGameObject.name = "TAB_" + GetNumTabs ();
            tabPanelGameObject.name  = "TAB_" + GetNumTabs ();

            // The button prefab needs a WTab on its root object; its label starts as the object
            // name.
            WTab wTab = tabButtonGameObject.GetComponent<WTab> ();
            wTab.SetTextLabel (tabButtonGameObject.name);
            wTab.SetTabPanel (this);

            // Add to Header.
            wTab.transform.SetParent(m_HeaderPanel.transform, false);

            tabPanelGameObject.transform.SetParent(m_ContextPanel.transform, false);


            // After parenting, the count has grown by one, so count minus one is the new tab's
            // index (2 in the example above), and the new tab becomes selected.
            SetSelectedTabAtIndex (GetNumTabs () - 1);

        }

        public void RemoveTab(string aTabLabel) {

            // Fetch context sub panels.
            var subpanels = GetSubPanels ();
            // Only the first sub panel whose name equals the label is removed, and likewise only
            // the first tab below. CompareTo is a culture-aware comparison.
            foreach (WPanel subpanel in subpanels) {

                string name = subpanel.gameObject.name;

                if (name.CompareTo (aTabLabel) == 0) {

                    // detach from parent and destroy.
                    subpanel.transform.parent = null;
                    // Detached from the context panel, then destroyed at once rather than at the
                    // end of the frame, so lookups later in the same frame no longer find it.
                    GameObject.DestroyImmediate(subpanel.gameObject);
                    break;
                }
                
            }

            // Fetch tabs.
            var tabs = m_HeaderPanel.GetComponentsInChildren<WTab>();
            // Tabs are found with GetComponentsInChildren, so inactive tabs are skipped and nested
            // ones are included.
            foreach (WTab tab in tabs) {
                
                string name = tab.gameObject.name;
                
                if (name.CompareTo (aTabLabel) == 0) {
                
                    tab.transform.parent = null;
                    GameObject.DestroyImmediate(tab.gameObject);
                    break;
                }
                
            }

        }

        public void SetActivePanelWithName(string aTabName) {
            
            var subpanels = GetSubPanels ();

            int index = 0;
            // Every match triggers a selection, so with duplicate panel names each is selected in
            // turn and the last one ends up chosen. With no match, nothing changes.
            foreach (WPanel subpanel in subpanels) {
                
                string name = subpanel.gameObject.name;
                
                if (name.CompareTo (aTabName) == 0) {

                    SetSelectedTabAtIndex(index);
                }
                index++;
            }
        }

        public int GetIndexForSubPanel(WPanel subPanel) {
            
            // Identity search over the direct WPanel children of the context panel; returns -1
            // when the panel is not one of them.
            var subpanels = GetSubPanels ();

            int index = 0;
            foreach (WPanel subpanel in subpanels) {
                
                if (subpanel == subPanel) {
                    
                    return index;
                    
                }
                index++;
            }

            return -1;
        }

        public WTab GetTabAtIndex(int index) {
            // An index outside 0 to tab count minus one throws, as any array access does.
            var tabs = GetTabs ();

            return tabs[index];            
        }

        public WPanel GetSubPanelAtIndex(int index) {

            WPanel[] subPanels = GetSubPanels ();
            return subPanels [index];
        }

        public WTab GetTabForSubPanel(WPanel subPanel) {

            // The panel must be a direct child of the context panel; otherwise the -1 index makes
            // GetTabAtIndex throw.
            int index = GetIndexForSubPanel (subPanel);
            WTab wTab = GetTabAtIndex (index);
            return wTab;
        }
        public bool SetSelectedTab(WTab aTab)
        {

            // Returns false, with no change to the selection, for a tab that is not a direct
            // header child.
            int index = GetIndexOfTab(aTab);
            if (index == -1)
            {
                return false;
            }

            // Trigger animation to open the subtab.
            SetSelectedTabAtIndex(index);

            return true;
        }



        public void SetSelectedTabAtIndex(int index)
        {


            // If we've selected the same tab there is nothing to do.
            if (m_SelectedTabIndex == index) {
                // Reselecting the current index does nothing, so it cannot be used to refresh the
                // shown panel.
                return;
            }


            // If already selected, there is an active panel that needs to be closed.
            if (m_SelectedTabIndex > -1 && m_SelectedTabIndex < GetSubPanels ().Length) {
                
                // The old panel is looked up before the index changes. The new index is stored
                // before AnimateOut because PanelAnimateOutComplete reads m_SelectedTabIndex to
                // decide which panel to show.
                WPanel currentSelected = GetSubPanelAtIndex (m_SelectedTabIndex);
                m_SelectedTabIndex = index;

                AnimationConfig animationConfig = currentSelected.GetComponent<AnimationConfig>();
                // Without an AnimationConfig, or while animations are disabled, the switch
                // completes synchronously here.
                if (animationConfig && m_AnimationTemporarilyDisabled == false) {
                    animationConfig.AnimateOut(PanelAnimateOutComplete);
                } else {
                    PanelAnimateOutComplete();
                }

            } else {

                // There is no valid previous panel, as on the first selection when the index is
                // still -1, so the new panel is shown straight away.
                m_SelectedTabIndex = index;
                PanelAnimateOutComplete();

            }
        }

        /// <summary>
        /// Handle the closing of panel.
        /// </summary>
        private void PanelAnimateOutComplete() {

            // Reads the index that SetSelectedTabAtIndex stored before the out animation began.
            int index = m_SelectedTabIndex;

            var subpanels = GetSubPanels ();

            int localIndex = 0;
            foreach (WPanel subpanel in subpanels) {
                
                // Hides every panel except the chosen one; the chosen one keeps whatever active
                // state it had.
                if (index != localIndex) {

                    subpanel.gameObject.SetActive(false);

                }
                localIndex++;
            }
            

            if (subpanels.Length > 0) {

                // Once any panel exists, the index must be in range for both tabs and panels, and
                // the two lists must be aligned by position for the pair to be right.
                WTab wTab = GetTabAtIndex (index);

                // If this tab's panel is already the one shown, nothing more happens, so the event
                // and the in animation fire only on a real change.
                if (m_SelectedTab != wTab) {
                    
                    m_SelectedTab = wTab;
                    // Activated before the event is raised, so handlers receive an active panel.
                    subpanels[index].gameObject.SetActive(true);
                    
                    if (OnPanelChanged != null) {
                        OnPanelChanged(this, subpanels[index], index);
                    }

                    AnimationConfig animationConfig = subpanels [index].GetComponent<AnimationConfig> ();
                    if (animationConfig && m_AnimationTemporarilyDisabled == false) {
                        animationConfig.AnimateIn (PanelAnimateInComplete);
                    }
                }
            }
        }
        
        /// <summary>
        /// Passed to AnimateIn as its completion callback; nothing needs doing once a panel has
        /// animated in.
        /// </summary>
        private void PanelAnimateInComplete() {
            
        }
        
        

        public void ReorderTab(int oldIndex, int newIndex) {

            // Moves the panel and its tab to the same sibling index so the pairing by position
            // holds. Sibling indices count every child, with or without the component.
            WPanel subPanelAtPosition = GetSubPanelAtIndex (oldIndex);
            subPanelAtPosition.transform.SetSiblingIndex (newIndex);

            WTab tabAtPosition = GetTabAtIndex (oldIndex);
            tabAtPosition.transform.SetSiblingIndex (newIndex);
        }

        public void RenameTab(int index, string newName) {

            // Renames the panel and the tab together so that name lookups still pair them, and
            // shows the new name on the button.
            WPanel panelAtPosition = GetSubPanelAtIndex (index);
            panelAtPosition.name = newName;

            WTab tabAtPosition = GetTabAtIndex (index);
            tabAtPosition.name = newName;
            tabAtPosition.SetTextLabel (newName);
        }

        private WPanel[] GetSubPanels()
        {
            // Built fresh on each call from the context panel's direct children in sibling order.
            // Unlike GetComponentsInChildren, this includes inactive panels, which matters because
            // all panels but one are inactive.
            List<WPanel> tabs = new List<WPanel> ();

            foreach (Transform trans in m_ContextPanel.transform) {
                
                if (trans.GetComponent<WPanel> ()) {
                    tabs.Add (trans.GetComponent<WPanel> ());    
                }
                    
            }

            return tabs.ToArray ();
        }

        private WTab[] GetTabs()
        {
            // Same rule for the tabs under the header: direct children only, inactive ones
            // included.
            List<WTab> tabs = new List<WTab> ();

            foreach (Transform trans in m_HeaderPanel.transform) {
            
                if (trans.GetComponent<WTab> ()) {
                    tabs.Add (trans.GetComponent<WTab> ());    
                }
            
            }

            return tabs.ToArray();
        }
        

        private void ListBoxItemSelected()
        {
        }

        internal override void OnWidgetAwake() 
        {
            // Gives each tab under the header a reference to this panel, then shows the default
            // tab without animation.
            var wTabs = m_HeaderPanel.GetComponentsInChildren<WTab>();
            foreach (var wTab in wTabs) 
            {
                wTab.SetTabPanel(this);
            }

            SelectDefaultTab();
        }

        internal override void OnWidgetStart() 
        {
        }

        internal override void UpdateWidgetSkin(WidgetSkin aWidgetSkin) 
        {
            // Passes the skin to both containers and to each active tab under the header.
            m_HeaderPanel.UpdateWidgetSkin(aWidgetSkin);
            m_ContextPanel.UpdateWidgetSkin(aWidgetSkin);

            var wTabs = m_HeaderPanel.GetComponentsInChildren<WTab>();
            foreach (var wTab in wTabs) 
            {
                wTab.UpdateWidgetSkin(aWidgetSkin);
            }
        }

        internal override void UpdateWidget() 
        {

        }
    }
}
