using UnityEngine;
using UnityEngine.Scripting;
using PlayMaker.ConditionalExpression;

namespace LanvaTia.App.Core
{
    /// <summary>
    /// There is no way it is actually executed but soley to assist Unity's Stripping Engine form marking these as unsued by the JIT compile.
    /// Preserves the Playmaker Conditional Expression actions.
    /// </summary>
    [Preserve]
    public class IL2CPPDependancyCollector
    {
        /// <summary>
        /// Referencing the conditional expression action here keeps IL2CPP code stripping from
        /// removing it in builds.
        /// </summary>
        [Preserve]
        void Preserved()
        {
            ConditionalExpression test = new ConditionalExpression();
            test.OnEnter();
        }
    }
}
