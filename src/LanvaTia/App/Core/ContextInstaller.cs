/*
 * Registers the scene's core objects, assigned in the inspector, with the dependency container,
 * creates the shared game data and lets the game system manager add its own bindings. The manual
 * injections come last, after all bindings, so those objects can receive everything registered
 * here.
 */
using UnityEngine;

using Zenject;

namespace LanvaTia.App.Core
{
	public class ContextInstaller : MonoInstaller
	{
		[SerializeField]
		private AppHub m_Application;

		[SerializeField]
		private AppHubEventGenerator m_AppHubEventGenerator;
        
		[SerializeField]
		private ScreenManagement.GlobalWindowManager m_GlobalDialogManager;

		[SerializeField]
		private ScreenManagement.UIScreenManager m_UIScreenManager;

		[SerializeField]
		private Camera m_MainCamera;

		[SerializeField]
		private MainCanvas m_MainCanvas;
	    
		[SerializeField]
		private Nucleus.Hive.HiveManagerExtension m_Hive;
	    
		[SerializeField]
		private GameSystemManager m_GameSystemManager;

		public override void InstallBindings()
		{
			Container.Bind<AppHub>()
				.FromInstance(m_Application);

			Container.Bind<AppHubEventGenerator>()
				.FromInstance(m_AppHubEventGenerator);

			Container.Bind<MainCanvas>()
				.FromInstance(m_MainCanvas);
			
			Container.Bind<ScreenManagement.GlobalWindowManager>()
				.FromInstance(m_GlobalDialogManager);

			Container.Bind<ScreenManagement.UIScreenManager>()
				.FromInstance(m_UIScreenManager);

			Container.Bind<Camera>()
				.FromInstance(m_MainCamera);

			// The hive extension is registered under its base hive manager type, so any request
			// for the base type receives this instance.
			Container.Bind<Jalnodor.Libraries.DarkMatter.Nucleus.Hive.HiveManager>()
				.FromInstance(m_Hive);

			// Binds the library's existing singleton instance rather than creating a new manifest.
			Container.Bind<Jalnodor.Libraries.DarkMatter.Manifest>()
				.FromInstance(Jalnodor.Libraries.DarkMatter.Manifest.Instance);

			Container.Bind<Data.GameData>()
				.FromInstance(new Data.GameData(new Data.SimpleCrypto("SIMPLE_CRYPTO_KEY_PLACEHOLDER")));
                
			Container.Bind<GameSystemManager>().FromInstance(m_GameSystemManager);
			// The manager adds its own bindings to this same container, after its own instance is
			// bound.
			m_GameSystemManager.InstallBindings(Container);

			Container.Inject(m_Hive);
            
			// Inject manually for socket as it maintains its own independent 
			// instances of request and IOC Dependencies.
			Container.Inject(WebRequest.HttpRequestHelper.Dependencies);
		}
	}
}
