/*
 * Supplies the Unity object to use as a prefab.
 */
using System;
namespace Zenject
{
    public interface IPrefabProvider
    {
        UnityEngine.Object GetPrefab();
    }
}
