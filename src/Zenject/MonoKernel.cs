/*
 * Mouse buttons numbered None through Middle, and the scope choices: transient, singleton or
 * cached.
 */
using ModestTree;
using UnityEngine;

namespace Zenject
{
    public enum MouseButtons
    {
        None = 0,
        Left = 1,
        Right = 2,
        Middle = 3,
    }

    public enum ScopeTypes
    {
        Transient,
        Singleton,
        Cached,
    }
}
