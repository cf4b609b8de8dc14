/*
 * Whether a binding targets its own type or a separate concrete type.
 */
namespace Zenject
{
    public enum ToChoices
    {
        Self,
        Concrete,
    }
}
