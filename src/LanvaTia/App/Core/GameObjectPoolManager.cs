/*
 * Keeps instances of one prefab, each with a GameObjectPoolElement, parked inactive under this
 * manager. Start fills the pool one element per frame. AcquireInstantiate hands out an idle
 * element, moving it under m_Parrent, or grows the pool when that is allowed. ReturnInstance parks
 * an element again. An element is in use when its pool-activation flag is set, not when its
 * GameObject is active. TrimPool and Clear destroy instances, and the list drops destroyed entries
 * before each acquire.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Zenject;
using System.Collections;

namespace LanvaTia.App.Core
{
    /// <summary>
    /// Controls a collection of small and similar game objects. The objects are pooled and/or re-recycled for better performance.
    /// </summary>
    public class GameObjectPoolManager : MonoBehaviour
    {
        /// <summary>
        /// Only used by CreateElement, and only when m_UseInjection is set.
        /// </summary>
        [Inject]
        private DiContainer _container;   // used to inject dependancies into the Type

        #region Private members
        [SerializeField]
        GameObject m_PrefabType = null;

        [SerializeField]
        private Transform m_Parrent = null;

        [SerializeField]
        private bool m_UseInjection = true;

        /// <summary>
        /// Number of elements built after Start, one per frame. An acquire made before they exist
        /// can only grow the pool or get null.
        /// </summary>
        [SerializeField]
        private int m_InitializeSize = 8;

        /// <summary>
        /// Growth needs both m_Grow and an m_GrowSize above zero.
        /// </summary>
        [SerializeField]
        private bool m_Grow;

        [SerializeField]
        private int m_GrowSize;

        /// <summary>
        /// Written to localScale on every acquire, replacing any scale left from earlier use.
        /// </summary>
        [SerializeField]
        private Vector3 m_Scale = new Vector3(1f, 1f, 1f);

        [SerializeField]
        private List<GameObjectPoolElement> m_ObjectsInPool = new List<GameObjectPoolElement>();
        #endregion

        private void Start()
        {
            StartCoroutine(CreatePoolLazy(m_InitializeSize));
        }

        private IEnumerator CreatePoolLazy(int size)
        {
            for (int i = 0; i < size; i++)
            {
                // The yield comes before each creation, so with size 8 the first element exists
                // one frame after Start and the last eight frames after it.
                yield return null;
                CreateElement();
            }
        }

        private void CreatePool(int size)
        {
            for (int i = 0; i < size; i++)
            {
                CreateElement();
            }
        }

        /// <summary>
        /// Injection runs on the prefab's own components before a missing GameObjectPoolElement is
        /// added, so an added element is not injected. Passing false to SetParent keeps the local
        /// transform values.
        /// </summary>
        private void CreateElement()
        {
            GameObject tInstantiatedPrefab = (GameObject)Instantiate(m_PrefabType);
            if (m_UseInjection)
            {
                _container.InjectGameObject(tInstantiatedPrefab);
            }

            GameObjectPoolElement tGameObjectPoolElement = tInstantiatedPrefab.GetComponent<GameObjectPoolElement>();
            if (tGameObjectPoolElement == null)
            {
                tGameObjectPoolElement = tInstantiatedPrefab.AddComponent<GameObjectPoolElement>() as GameObjectPoolElement;
            }

            tGameObjectPoolElement.SetPoolManager(this);
            tGameObjectPoolElement.SetPoolObjectActivation(false);
            tInstantiatedPrefab.SetActive(false);
            tInstantiatedPrefab.transform.SetParent(this.transform, false);
            m_ObjectsInPool.Add(tGameObjectPoolElement);
        }

        /// <summary>
        /// Runs backwards so RemoveAt does not shift entries that have not been checked yet.
        /// Elements in use are kept.
        /// </summary>
        [ContextMenu("Trim")]
        public void TrimPool()
        {
            // Remove destroyed and inactive elements from the list, destroying the inactive ones
            for (int i = m_ObjectsInPool.Count - 1; i >= 0; i--)
            {
                GameObjectPoolElement tGameObjectPoolElement = m_ObjectsInPool[i];
                // Unity's bool conversion makes a destroyed component compare as false, so this
                // catches both null and destroyed elements.
                if (tGameObjectPoolElement == false || tGameObjectPoolElement.GetPoolObjectActivation() == false)
                {
                    m_ObjectsInPool.RemoveAt(i);
                    if (tGameObjectPoolElement)
                    {
                        GameObject.Destroy(tGameObjectPoolElement.gameObject);
                    }
                }
            }
        }

        /// <summary>
        /// Only takes back elements listed in this pool. It returns false for null or for an
        /// element from another pool. An element that is already idle is deactivated again.
        /// </summary>
        public bool ReturnInstance(GameObjectPoolElement aGameObjectPoolElement)
        {
            if (aGameObjectPoolElement == null)
            {
                return false;
            }

            if (m_ObjectsInPool.Contains(aGameObjectPoolElement))
            {
                PrepareInstanceForDeactivation(aGameObjectPoolElement);
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool ReturnInstance(GameObject aGameObject)
        {
            // A GameObject without a GameObjectPoolElement gives null here and so returns false.
            return ReturnInstance(aGameObject.GetComponent<GameObjectPoolElement>());
        }

        public GameObject AcquireInstantiate(Vector3 position)
        {
            return AcquireInstantiate(position, Quaternion.identity);
        }

        /// <summary>
        /// Destroyed elements are dropped first; idle elements are reused before the pool grows.
        /// </summary>
        public GameObject AcquireInstantiate(Vector3 position, Quaternion rotation)
        {
            // Remove destroyed elements from the pool
            m_ObjectsInPool.RemoveAll(e => e == null);

            //Try to find any instance which is deactivated
            foreach (var tGameObjectPoolElement in m_ObjectsInPool)
            {
                // The first idle element in list order is reused.
                if (tGameObjectPoolElement.GetPoolObjectActivation() == false)
                {
                    PrepareInstanceForActivation(tGameObjectPoolElement, position, rotation);
                    return tGameObjectPoolElement.gameObject;
                }
            }

            // if we have not found an available game object instance, check if we can grow the list then just grab the last one inside and return it
            if (m_Grow && m_GrowSize > 0)
            {
                // New elements are added to the end, so the last one is fresh and idle. For
                // example, with 8 elements in use and m_GrowSize 4, the count becomes 12, element
                // 11 is handed out and 3 stay idle.
                CreatePool(m_GrowSize);
                GameObjectPoolElement tGameObjectPoolElement = m_ObjectsInPool[m_ObjectsInPool.Count - 1];
                PrepareInstanceForActivation(tGameObjectPoolElement, position, rotation);
                return tGameObjectPoolElement.gameObject;
            }

            // Couldn't find any, thats a shame.
            return null;
        }

        /// <summary>
        /// The element is moved and activated, and OnPoolElementActivation runs before position,
        /// rotation and scale are set. The callback therefore still sees the old transform.
        /// </summary>
        private void PrepareInstanceForActivation(GameObjectPoolElement aGameObjectPoolElement, Vector3 position, Quaternion rotation)
        {
            aGameObjectPoolElement.SetPoolObjectActivation(true);
            aGameObjectPoolElement.transform.SetParent(m_Parrent, false);
            aGameObjectPoolElement.gameObject.SetActive(true);
            aGameObjectPoolElement.OnPoolElementActivation();
            aGameObjectPoolElement.transform.position = position;
            aGameObjectPoolElement.transform.rotation = rotation;
            aGameObjectPoolElement.transform.localScale = m_Scale;
        }

        /// <summary>
        /// OnPoolElementDeactivation runs while the GameObject is still active, before
        /// SetActive(false).
        /// </summary>
        private void PrepareInstanceForDeactivation(GameObjectPoolElement aGameObjectPoolElement)
        {
            aGameObjectPoolElement.SetPoolObjectActivation(false);
            aGameObjectPoolElement.transform.SetParent(this.transform, false);
            aGameObjectPoolElement.OnPoolElementDeactivation();
            aGameObjectPoolElement.gameObject.SetActive(false);
        }

        /// <summary>
        /// Destroys every element, including those in use, and empties the list. Unity destroys
        /// them at the end of the frame.
        /// </summary>
        public void Clear()
        {
            for (int i = m_ObjectsInPool.Count - 1; i >= 0; i--)
            {
                GameObjectPoolElement tGameObjectPoolElement = m_ObjectsInPool[i];
                if (tGameObjectPoolElement)
                {
                    GameObject.Destroy(tGameObjectPoolElement.gameObject);
                }
            }
            m_ObjectsInPool.Clear();
        }
    }
}
