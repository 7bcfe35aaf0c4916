using UnityEngine;

namespace GeneralPackage.Scripts.Common.Singleton
{
    /// <summary>
    /// Creates instances of T from a loaded resource held in a static field shared per T.
    /// </summary>
    public class Factory<T>:MonoBehaviour where T : MonoBehaviour
    {
    
	private static Object LoadedResource;

	public static T Instantiate()
	{
		return null;
	}
    }
}
