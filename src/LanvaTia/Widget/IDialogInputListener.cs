/*
 * Receives the input that asks a dialog to move on to its next line.
 */
namespace LanvaTia.Widget
{
    public interface IDialogInputListener
    {
        void OnNextLineEvent();
    }
}
