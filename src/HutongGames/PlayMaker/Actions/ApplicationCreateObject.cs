/*
 * PlayMaker action that instantiates a prefab through the injected Zenject container, so the new
 * object's injected members are filled. It can optionally copy a spawn point's position and
 * rotation and store the result, then finishes in the same frame.
 */
using UnityEngine;
using Zenject;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("LanvaTia/Core")]
	[Tooltip("Create a Gameobject.")]
	public class ApplicationCreateObject : FsmStateAction
	{
		[Inject][SerializeField] DiContainer _container = null;

		[RequiredField]
		[Tooltip("GameObject to create. Usually a Prefab.")]
		public FsmGameObject gameObject;
		
		[Tooltip("Optional Spawn Point.")]
		public FsmGameObject spawnPoint;

		[UIHint(UIHint.Variable)]
		[Tooltip("Optionally store the created object.")]
		public FsmGameObject storeObject;

		public override void Reset()
		{
			gameObject = null;
			spawnPoint = null;
			storeObject = null;
		}

		public override void OnEnter()
		{
			var go = gameObject.Value;
			
			if (go != null)
            {            
                var goObject = _container.InstantiatePrefab(go);            
                // Placement is copied only when a spawn point object is set; otherwise the
                // instance keeps the prefab's own transform.
                if (spawnPoint != null && spawnPoint.Value != null && goObject != null)
                {
                    goObject.transform.position = spawnPoint.Value.transform.position;
                    goObject.transform.eulerAngles = spawnPoint.Value.transform.eulerAngles;
                }
                storeObject.Value = goObject;
                
            }
            Finish();
		}
	}
}
