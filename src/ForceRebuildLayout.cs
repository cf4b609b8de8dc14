/*
 * Forces an immediate layout rebuild of this RectTransform on every enable and at Start, so its
 * layout is settled without waiting for the next layout pass.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
public class ForceRebuildLayout : MonoBehaviour
{
    private void OnEnable()
    {
        LayoutRebuilder.ForceRebuildLayoutImmediate(GetComponent<RectTransform>());
    }

    private void Start()
    {
        LayoutRebuilder.ForceRebuildLayoutImmediate(GetComponent<RectTransform>());
    }
}
