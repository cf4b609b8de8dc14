/*
 * Fills a title and message from OnShow's arguments, then hides itself with 0 on OK or 1 on
 * cancel.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;
using ProjectSnake;

public class CommonDialog : BaseDialog
{

  [SerializeField] private TextMeshProUGUI title;
  [SerializeField] private TextMeshProUGUI content;

  public CommonDialog() { }

  public override void OnShow(params object[] args) {
    base.OnShow(args);

    // Needs at least two arguments, title then content; fewer arguments, or non-string ones, throw
    // here.
    string title = (string)args[0], content = (string)args[1];
    this.title.text = title;
    this.content.text = content;
  }

  public void OnTapOK() {
    this.Hide(0);
  }

  public void OnTapCancle() {
    this.Hide(1);
  }

}
