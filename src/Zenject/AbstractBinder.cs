/*
 * Shared binding terms: how an invalid bind responds, a condition on the inject context, a
 * finalizer contract, and which containers an injection may search.
 */
namespace Zenject
{
    public enum InvalidBindResponses
    {
        Assert,
        Skip
    }

    public delegate bool BindingCondition(InjectContext c);

    public interface IBindingFinalizer
    {
        bool InheritInSubContainers { get; }
        void FinalizeBinding(DiContainer container);
    }

    public enum InjectSources
    {
        Any,
        Local,
        Parent,
        AnyParent,
    }
}
