/*
 * Offers a single Initialize hook for setup work.
 */
namespace Zenject
{
    public interface IInitializable
    {
        void Initialize();
    }
}
