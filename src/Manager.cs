/*
 * Lazily resolves one shared instance of T. The getter takes the first T in the scene and logs an
 * error if several exist. If there is none, it creates a hidden GameObject with a new T, and in
 * play mode it sends Init to the result. Awake destroys the GameObject of any copy that isn't that
 * instance and keeps the survivor across scene loads.
 */
using UnityEngine;

/// <summary>
/// Base class for all managers.
/// </summary>
public class Manager<T> : MonoBehaviour where T : Component {
    private static T _instance = null;
    
    public static T instance { 
    	get {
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
	            	if (Debug.isDebugBuild) Debug.Log("Manager Initialized: " + _instance.name);
					_instance.gameObject.SendMessage("Init", SendMessageOptions.DontRequireReceiver);    
	            }
	        }
	        
	        return _instance; 
        }
        
        set {
    		_instance = value;            
        }
    }
    
    public virtual void Awake() {
        // If no instance is cached yet, this read runs the lookup, sending Init before
        // DontDestroyOnLoad is reached.
        if (Manager<T>.instance != this as T) {
            Destroy(this.gameObject);
            return;
        }
            
        DontDestroyOnLoad(this.gameObject);
    }
}
