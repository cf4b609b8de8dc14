/*
 * Component with empty Start and Update; it holds no state and has no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LanvaTia.Widget
{
    public class WDrawerContextPanel : MonoBehaviour
    {
        void Start()
        {
        
        }

        void Update()
        {

        }
    }
}
