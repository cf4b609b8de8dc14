/// <summary>
/// A module shown through DialogManager. The back key reaches the top dialog; by default it closes it.
/// </summary>
public class BaseDialog : BaseModule
{
	public virtual void OnBackKeyPressed()
	{
		Hide();
	}
}
