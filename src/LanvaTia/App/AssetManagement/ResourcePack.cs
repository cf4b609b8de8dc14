/*
 * A Unity asset that holds a serialized list of objects and can filter that list by type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace LanvaTia.App.AssetManagement
{
    [CreateAssetMenu(fileName = "ResourcePack", menuName = "ResourcePack", order = 1)]
    public class ResourcePack : ScriptableObject
    {
        [SerializeField]
        private List<Object> m_Resources = new List<Object>();

        public List<Object> resources
        {
            get
            {
                return m_Resources;
            }
        }

        public List<T> GetResourcesOfType<T>() where T : Object
        {
            List<T> result = new List<T>();
            for (int i = 0; i < m_Resources.Count; i++)
            {
                // Matches the exact runtime type only, so a subclass of T is left out, and null
                // slots are skipped. A pack with two Sprites and one Texture2D returns the two
                // Sprites for T = Sprite.
                if (m_Resources[i] != null && m_Resources[i].GetType() == typeof(T))
                {
                    result.Add((T)m_Resources[i]);
                }
            }

            return result;
        }
    }
}
