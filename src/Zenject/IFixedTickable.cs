/*
 * Offers a FixedTick hook for updates on the fixed time step.
 */
namespace Zenject
{
    public interface IFixedTickable
    {
        void FixedTick();
    }
}
