/*
 * Adds bindings through InstallBindings and reports through IsEnabled whether the installer is
 * active.
 */
using ModestTree;

namespace Zenject
{
    public interface IInstaller
    {
        void InstallBindings();

        bool IsEnabled
        {
            get;
        }
    }
}
