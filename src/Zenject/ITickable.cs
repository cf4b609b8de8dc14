/*
 * Offers a Tick hook for per-frame updates.
 */
namespace Zenject
{
    public interface ITickable
    {
        void Tick();
    }
}
