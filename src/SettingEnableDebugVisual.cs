/*
 * Keeps a toggle and its ON/OFF text matched to the debug console's visual flag. It reads the flag
 * each time the object is enabled and writes the toggle's state back when the toggle changes.
 */
using UnityEngine;
using UnityEngine.UI;
using LanvaTia.App.Core;
using LanvaTia.Console;
using TMPro;

public class SettingEnableDebugVisual : MonoBehaviour
{
    [SerializeField]
	private Toggle _tgDebugVisual;
    [SerializeField]
    private TextMeshProUGUI _text;
    
    private void OnEnable() {
        UpdateToggle();        
    }

    public void OnChangeDebugVisual() {
        // Looks up the scene's DebugConsoleView on each call instead of keeping a reference.
        var debugger = GameObject.FindObjectOfType<DebugConsoleView>();
        debugger.Enable(_tgDebugVisual.isOn);
        _text.text = _tgDebugVisual.isOn ? "ON":"OFF";
    }

    private void UpdateToggle()
    {
        var debugger = GameObject.FindObjectOfType<DebugConsoleView>();
        var value = debugger.EnableDebugVisual;
        _tgDebugVisual.isOn = value;
        _text.text = value ? "ON":"OFF";
    }
}
