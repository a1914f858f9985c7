/*
 * Lazily resolves one shared instance of T. The getter takes the first T in the scene, logs an
 * error if several exist, or else creates a hidden GameObject holding a new T. In play mode it
 * then sends Init to that object. There is no Awake here, so extra copies are not destroyed.
 */
using UnityEngine;

/// <summary>
/// Base class of all singletons. (Also creates it if it is missing)
/// </summary>
public class Singleton<T> : MonoBehaviour where T : Component {
    private static T _instance = null;
    
    public static T instance { 
    	get {
	        // A destroyed instance compares equal to null here, so the next read searches again.
	        if (_instance == null) {
				_instance = FindObjectOfType<T>();
				T[] allOfType = FindObjectsOfType(typeof(T)) as T[];				
				if (allOfType.Length > 0) {
					_instance = allOfType[0];
				}
	
				if (allOfType.Length > 1) {
					Debug.LogError("There is more than one " + typeof(T).Name + " in the scene.");
				}
				            
	            if (_instance == null) {
	                GameObject go = new GameObject();
	                go.hideFlags = HideFlags.HideAndDontSave;
	                _instance = go.AddComponent<T>();
	            }
	            
	            // Fire Init if the game is running
	            if (Application.isPlaying) {
	            	if (Debug.isDebugBuild) Debug.Log("Singleton Initialized: " + _instance.name);
					_instance.gameObject.SendMessage("Init", SendMessageOptions.DontRequireReceiver);    
	            }
	        }
	        
	        return _instance; 
        }
        
        set {
    		_instance = value;            
        }
    }
}
