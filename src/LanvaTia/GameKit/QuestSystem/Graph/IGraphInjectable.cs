/*
 * Lets a graph object receive Zenject dependencies from the container passed to InvokeInject.
 */
using Zenject;

namespace LanvaTia.GameKit.QuestSystem.Graph
{
    public interface IGraphInjectable
    {
        void InvokeInject(DiContainer container);
    }
}
