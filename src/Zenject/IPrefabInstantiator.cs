/*
 * Creates a prefab instance from the given arguments through an enumerator that yields
 * GameObjects, and exposes its extra arguments, the object and group names it uses, and the prefab
 * itself.
 */
using System;
using ModestTree;
using System.Collections.Generic;

namespace Zenject
{
    public interface IPrefabInstantiator
    {
        List<TypeValuePair> ExtraArguments
        {
            get;
        }

        string GameObjectName
        {
            get;
        }

        string GameObjectGroupName
        {
            get;
        }

        IEnumerator<UnityEngine.GameObject> Instantiate(
            List<TypeValuePair> args);

        UnityEngine.Object GetPrefab();
    }
}
