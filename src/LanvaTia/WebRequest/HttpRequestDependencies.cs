/*
 * Holder whose CoroutineManager field Zenject fills through field injection, so static request
 * helpers can reach it.
 */
using Zenject;
using LanvaTia.App.Core;

namespace LanvaTia.WebRequest
{
    public class HttpRequestDependencies
    {
        [Inject]
        public CoroutineManager coroutineManager;
    }
}
