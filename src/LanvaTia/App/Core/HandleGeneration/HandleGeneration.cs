/*
 * A Handle stores an object name and, in its constructor, registers itself under an id in a
 * HandleCollection. Lookups return the handle, or null for an unknown id. HandleGenerator is an
 * abstract component that reports a handle class name.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LanvaTia.App.Core.HandleGeneration
{
    public class Handle
    {
        private readonly string m_ObjectName;
        public string objectName { get { return m_ObjectName; } }

        /// <summary>
        /// Registration uses Dictionary.Add, so a second handle with the same id in one collection
        /// throws ArgumentException.
        /// </summary>
        public Handle(string handleId, string value, HandleCollection collection)
        {
            m_ObjectName = value;
            collection.AddHandle(handleId, this);
        }

        public override string ToString()
        {
            return m_ObjectName;
        }
    }

    public class HandleCollection
    {
        private Dictionary<string, Handle> m_Handles = new Dictionary<string, Handle>();
        public Dictionary<string, Handle> handles { get { return m_Handles; } }

        public void AddHandle(string handleId, Handle handle) { m_Handles.Add(handleId, handle); }

        public Handle GetHandleForId(string handleId) { if (m_Handles.ContainsKey(handleId) == false) return null; return m_Handles[handleId]; }
    }

    public abstract class HandleGenerator : MonoBehaviour
    {
        public abstract string GetHandleClassName();
    }
}
