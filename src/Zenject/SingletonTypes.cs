/*
 * Sixteen ways to source a singleton binding, from a concrete type or a method through instances,
 * prefabs, resources, factories, getters and sub-containers.
 */
namespace Zenject
{
    public enum SingletonTypes
    {
        To,
        ToMethod,
        ToSubContainerMethod,
        ToSubContainerInstaller,
        ToInstance,
        ToPrefab,
        ToPrefabResource,
        ToFactory,
        ToGameObject,
        ToComponent,
        ToComponentGameObject,
        ToGetter,
        ToResolve,
        ToResource,
        ToSubContainerPrefab,
        ToSubContainerPrefabResource
    }
}
