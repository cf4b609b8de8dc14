/*
 * A UI component, limited to one per GameObject, that holds an inspector-set audio key, receives
 * the AudioManager through Zenject injection and is called by the EventSystem on pointer clicks.
 */
namespace LanvaTia.App.Core.Sound
{
using UnityEngine;
using UnityEngine.EventSystems;
using Zenject;

/// <summary>
/// Audio button.
/// </summary>
[DisallowMultipleComponent]
public class AudioButton : MonoBehaviour, IPointerClickHandler
{
    [SerializeField]
    private AudioKeys _audioKey;
    [Inject]
    private LanvaTia.App.Core.Sound.AudioManager _audioManager;

    #region IPointerClickHandler implementation

    public void OnPointerClick(PointerEventData eventData)
    {
    }
    #endregion
}
}
