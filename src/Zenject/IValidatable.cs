/*
 * Offers a Validate hook for checking setup.
 */
namespace Zenject
{
    public interface IValidatable
    {
        void Validate();
    }
}
