/*
 * Wraps the pass-card panel: two methods fire Animator triggers, and a button click is forwarded
 * to onClickPassCard if one is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class PassCardUI : MonoBehaviour
{
    [SerializeField]
    private Animator animator;

    [SerializeField]
    private Button btnPassCard;

    public System.Action onClickPassCard;

    public void Show()
    {
        animator.SetTrigger("SHOW");
    }

    public void PassCard()
    {
        animator.SetTrigger("PASS_CARD");
    }

    public void OnClickPassCard()
    {
        onClickPassCard?.Invoke();
    }
}
