/*
 * A serializable parameterless UnityEvent, so completion callbacks can be assigned in the Unity
 * inspector.
 */
using UnityEngine.Events;

namespace ProgressBar.Utils
{
    [System.Serializable]
    public class OnCompleteEvent : UnityEvent { }
}
