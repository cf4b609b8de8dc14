/*
 * Offers a LateTick hook for late per-frame updates.
 */
namespace Zenject
{
    public interface ILateTickable
    {
        void LateTick();
    }
}
