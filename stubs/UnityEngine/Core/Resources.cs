// Stand-in for UnityEngine.Resources (engine stand-in): nothing is shipped in Resources, so Load finds nothing.
using System;
using System.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		public static T Load<T>(string path) where T : Object { return null; }
		public static Object Load(string path) { return null; }
		public static Object Load(string path, Type type) { return null; }
		/// <summary> Every live object of the type in the loaded scenes, inactive ones too. </summary>
		public static T[] FindObjectsOfTypeAll<T>() where T : Object
		{
			return GameObject.AllObjects().SelectMany(g => g.Live().Cast<Object>().Prepend(g)).OfType<T>().ToArray();
		}
		public static AsyncOperation UnloadUnusedAssets() { GC.Collect(); return new AsyncOperation(); }
		public static void UnloadAsset(Object assetToUnload) { }
	}
}
