/*
 * A demo behaviour that, on Start, fills the assigned list box with eleven fixed text rows.
 */
using UnityEngine;
using LanvaTia.Widget;
using LanvaTia.App.Core;

public class UIExample : MonoBehaviour
{
    [SerializeField]
    private WProgressBar m_ProgressBar;
    
    [SerializeField]
    private float m_ProgressBarTargetMax;
    
    [SerializeField]
    private float m_ProgressBarTarget;
    
    [SerializeField]
    private WListBox m_ListBox;
    
    void Start()
    {
        TestPopulateListBox();
    }
	
	void Update ()
    {
        
    }

    /// <summary>
    /// Rows are added one per call, in the order listed. m_ListBox must be assigned in the
    /// inspector, or the first AddRow throws.
    /// </summary>
    void TestPopulateListBox()
    {
        m_ListBox.AddRow("CARTMAN");
        m_ListBox.AddRow("STAN");
        m_ListBox.AddRow("KYLE");
        m_ListBox.AddRow("RANDY");
        m_ListBox.AddRow("TOKEN");
        
        m_ListBox.AddRow("TIMMY");
        m_ListBox.AddRow("TWEAK");
        m_ListBox.AddRow("KENNY");
        m_ListBox.AddRow("CHEIF");        
        m_ListBox.AddRow("MR. HANKY");
        m_ListBox.AddRow("MR. GARRISON");
    }   
}
