/*
 * Fetches a MonoBehaviour component from a GameObject, logging an error with that object as
 * context and returning null when absent.
 */
using UnityEngine;

public static class MonoBehaviourExtension {		
	public static T GetSafeComponent<T>(this GameObject obj) where T : MonoBehaviour {
		T comp = obj.GetComponent<T>();
		if (comp == null) {
			Debug.LogError("Expected to find component of type " + typeof(T) + " but found none", obj);
		}
		
		return comp;
	}
}
