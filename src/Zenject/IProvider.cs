using System;
using System.Collections.Generic;
using ModestTree;

namespace Zenject
{
    // Note that any instances can be returned from these methods
    // Typically this would be of type T, but it can also return subclasses of T,
    // Or even null if that's not desired
    public interface IProvider
    {
        /// <summary>
        /// Type that would be produced, available without creating an instance.
        /// </summary>
        Type GetInstanceType(InjectContext context);

        /// <summary>
        /// The enumerator split lets injection finish after the instances are returned.
        /// </summary>
        IEnumerator<List<object>> GetAllInstancesWithInjectSplit(
            InjectContext context, List<TypeValuePair> args);
    }
}
