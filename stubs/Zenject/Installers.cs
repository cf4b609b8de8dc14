// Stand-in for Zenject's MonoInstaller and ScriptableObjectInstaller: bindings added to the context's container.
using UnityEngine;

namespace Zenject
{
	public abstract class MonoInstaller : MonoBehaviour, IInstaller
	{
		[Inject]
		protected DiContainer Container { get; private set; }

		public virtual bool IsEnabled => enabled;

		public abstract void InstallBindings();
	}

	public abstract class ScriptableObjectInstaller : ScriptableObject, IInstaller
	{
		[Inject]
		protected DiContainer Container { get; private set; }

		public virtual bool IsEnabled => true;

		public abstract void InstallBindings();
	}

	public abstract class ScriptableObjectInstaller<TDerived> : ScriptableObjectInstaller where TDerived : ScriptableObjectInstaller<TDerived>
	{
	}
}
