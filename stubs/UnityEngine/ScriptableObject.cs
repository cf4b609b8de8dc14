// Stand-in for UnityEngine.ScriptableObject (Unity engine, headless): a data asset with Awake/OnEnable/OnDisable/OnDestroy.
using System;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
		public static ScriptableObject CreateInstance(Type type) => Engine.CreateScriptableObject(type, true);
		public static ScriptableObject CreateInstance(string className) => Engine.CreateScriptableObject(Engine.FindType(className), true);
	}
}
