using UnityEngine;

/// <summary>
/// Instance is the one T in the scene. Its object outlives level loads, since GameManager's
/// coroutines span them.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	static T instance;

	public static T Instance {
		get {
			if (instance == null) {
				instance = (T)FindObjectOfType (typeof(T));
			}
			return instance;
		}
	}

	// GameManager declares Awake itself, so this uses OnEnable.
	void OnEnable () {
		DontDestroyOnLoad (gameObject);
	}
}
