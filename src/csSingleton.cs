/*
 * Gives each MonoBehaviour type T one shared instance that survives scene loads. The instance
 * getter finds an existing component or creates a GameObject that holds one, and Awake destroys
 * any later copy.
 */
using UnityEngine;

public class csSingleton<T> : MonoBehaviour where T : MonoBehaviour {
    /// <summary>
    /// The field is static per closed generic type, so every T has its own slot.
    /// </summary>
    public static T _instance;
    public static T instance {
        get {
            if (!_instance) {
                _instance = FindObjectOfType( typeof(T) ) as T;
            }
            if (!_instance) {
                GameObject obj = new GameObject( typeof(T).Name );
                _instance = obj.AddComponent( typeof(T) ) as T;
            }
            if (!_instance) {
                Debug.LogError( "Can't find singleton " + typeof(T).Name );
            }
            return _instance;
        }
    }
    protected virtual void Awake() {
        if (_instance && _instance != this) {
            Debug.LogWarning( name + " is same singleton. Destroy this" );
            Destroy( gameObject );
            return;
        }
        _instance = this as T;
        DontDestroyOnLoad( this );
    }
    protected virtual void OnDestroy() {
        // Clears the slot only when the destroyed object is the registered one, so destroying a
        // duplicate leaves it intact.
        if (_instance == this) _instance = null;
    }
}
