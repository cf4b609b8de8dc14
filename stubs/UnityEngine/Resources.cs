// Stand-in for UnityEngine.Resources (Unity engine, headless): assets under <data>/Resources, as prefab/asset JSON files.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path) => Load(path, typeof(Object));
		public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
		public static Object Load(string path, Type systemTypeInstance)
		{
			var file = AssetFiles.DataFile(Path.Combine("Resources", path));
			return file != null ? AssetFiles.LoadFile(file, systemTypeInstance) : null;
		}
	}
}
