using Zenject;
using UnityEngine;

namespace Hearts.InGame
{
    /// <summary>
    /// CURERNTLY UNIMPLEMENTED / UNUSED : This installer will be used to bind objects to a Level scene context. A Context is any GameObject that has a MonoInstaller code file attached.
    /// This should be used to bind references of objects in or related to a particular Context. So this exists to handle how we bind references of
    /// single, or a small limited set of world scenes. Which are more localized in scope compared to loftier global objects such as Game Managers.
    /// 
    /// Note: The level installer is declared in the First Scene file the DependencyRoot.
    /// 
    /// https://github.com/modesttree/Zenject#scene-context
    /// </summary>
    public class LevelContextInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {

        }
    }
}
