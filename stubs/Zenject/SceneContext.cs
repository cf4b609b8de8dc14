// Stand-in for Zenject's SceneContext and ZenjectSceneLoader: one container per loaded scene, nested as the loader asks.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Zenject
{
	// Awake runs before every other object's Awake in its scene: installs bindings, then injects the whole scene.
	[DefaultExecutionOrder(-9999)]
	public class SceneContext : MonoBehaviour
	{
		// Parent containers asked for by ZenjectSceneLoader, by scene name, in load order.
		static readonly Dictionary<string, Queue<DiContainer>> s_PendingParents = new Dictionary<string, Queue<DiContainer>>();

		[SerializeField]
		List<MonoInstaller> _monoInstallers = new List<MonoInstaller>();

		[SerializeField]
		List<ScriptableObjectInstaller> _scriptableObjectInstallers = new List<ScriptableObjectInstaller>();

		public DiContainer Container { get; private set; }

		void Awake()
		{
			var scene = gameObject.scene;
			DiContainer parent = null;
			if (s_PendingParents.TryGetValue(scene.name, out var queue))
			{
				parent = queue.Dequeue();
				if (queue.Count == 0) s_PendingParents.Remove(scene.name);
			}
			// Without a parent from ZenjectSceneLoader, the scene gets a root container with no
			// parent. Zenject instead makes scene containers children of the ProjectContext
			// container.
			Container = parent != null ? parent.CreateSubContainer() : new DiContainer();
			Container.BindInstance(this);
			Container.BindInstance(new ZenjectSceneLoader(Container));

			var installers = new List<IInstaller>();
			if (_monoInstallers != null) installers.AddRange(_monoInstallers);
			if (_scriptableObjectInstallers != null) installers.AddRange(_scriptableObjectInstallers);
			foreach (var installer in installers)
			{
				if (installer is null || installer is Object o && o == null) continue;
				Container.Inject(installer);
				if (installer.IsEnabled) installer.InstallBindings();
			}

			foreach (var root in scene.GetRootGameObjects())
				Container.InjectGameObject(root);
		}

		internal static void ExpectScene(string sceneName, DiContainer parent)
		{
			if (!s_PendingParents.TryGetValue(sceneName, out var queue))
				s_PendingParents[sceneName] = queue = new Queue<DiContainer>();
			queue.Enqueue(parent);
		}
	}

	public class ZenjectSceneLoader
	{
		readonly DiContainer m_Container;

		public ZenjectSceneLoader(DiContainer container) { m_Container = container; }

		public void LoadSceneAdditive(string sceneName, LoadSceneContainerMode containerMode = LoadSceneContainerMode.None)
		{
			DiContainer parent = containerMode switch
			{
				LoadSceneContainerMode.Child => m_Container,
				LoadSceneContainerMode.Sibling => m_Container.ParentContainer,
				_ => null,
			};
			SceneContext.ExpectScene(System.IO.Path.GetFileNameWithoutExtension(sceneName), parent);
			SceneManager.LoadScene(sceneName, LoadSceneMode.Additive);
		}
	}
}
