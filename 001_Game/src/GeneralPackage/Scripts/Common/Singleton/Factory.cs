/*
 * Creates a copy of T's prefab from Resources, at the path named by T's [Prefab] attribute or else
 * T's type name. The loaded asset is cached per closed generic type, and a failed load is tried
 * again on the next call.
 */
using UnityEngine;

namespace GeneralPackage.Scripts.Common.Singleton
{
    public class Factory<T>:MonoBehaviour where T : MonoBehaviour
    {
    
	private static Object LoadedResource;

	public static T Instantiate()
	{
		if (LoadedResource == null)
		{
			var prefabAttribute = (PrefabAttribute)System.Attribute.GetCustomAttribute(typeof(T), typeof(PrefabAttribute), true);
			LoadedResource = Resources.Load(prefabAttribute?.Name ?? typeof(T).Name);
		}

		if (LoadedResource == null)
		{
			Debug.LogError($"No prefab resource for {typeof(T).Name}");
		return null;
		}

		var instance = Instantiate(LoadedResource);
		// The asset may be the component itself or a GameObject; for a GameObject, T is fetched
		// from the copy, giving null if it has none.
		return instance as T ?? (instance as GameObject)?.GetComponent<T>();
	}
    }
}
