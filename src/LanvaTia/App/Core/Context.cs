/*
 * A scene object that reports itself to the application hub on Start and relays each lifecycle
 * step to an injected delegate, passing itself as the context.
 */
using UnityEngine;
using Zenject;

namespace LanvaTia.App.Core
{
	public class Context : MonoBehaviour, IInitializable
	{
		[Inject]
		private AppHub m_Application;

		[Inject]
		private AbstractContextDelegate m_ContextDelegate;

		[Inject]
		public void Initialize()
		{
		}

		void Start()
		{
			m_Application.ContextInitialized(this);
		}

		/// <summary>
		/// Destruction always triggers the destroyed callback, whether or not the hub unloaded this
		/// context first.
		/// </summary>
		void OnDestroy()
		{
			OnContextDestroyed();
		}

		public void OnContextInitialize(LoadingScreen loadingScreen, OnLoadProgressComplete onLoadComplete)
		{
			m_ContextDelegate.OnContextInitialize(this, loadingScreen, onLoadComplete);
		}

		public void OnContextLoaded()
		{
			m_ContextDelegate.OnContextLoaded(this);
		}

		public void OnContextUnloaded()
		{
			m_ContextDelegate.OnContextUnloaded(this);
		}

		public void OnContextDestroyed()
		{
			m_ContextDelegate.OnContextDestroyed(this);
		}
	}
}
