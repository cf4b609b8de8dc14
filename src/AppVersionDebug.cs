/*
 * Puts the app bundle version and the DarkMatter game version into a hidden label at start, and
 * shows that label once a hidden button has been pressed five times.
 */
using UnityEngine;
using UnityEngine.UI;
using LanvaTia.App.Core;
using Zenject;

public class AppVersionDebug : MonoBehaviour
{
    [Inject]
	private AppConfig _appConfig;

    public Text _hiddenText;

    private int count;
    private const string STR_TEMPLATE = "App version: {0}\nManifest version: {1}";

    private void Start()
    {
        var str = string.Format(STR_TEMPLATE, _appConfig.BundleVersion, Jalnodor.Libraries.DarkMatter.DarkMatter.Instance.gameVersion);

        _hiddenText.text = str;
        count = 0;
    }

    public void OnHiddenButton()
    {
        count++;

        // count is only reset in Start, so every press from the fifth on keeps the label shown.
        if (count >= 5)
        {
            _hiddenText.gameObject.SetActive(true);
        }
    }
}
