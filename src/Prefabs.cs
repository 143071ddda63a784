using UnityEngine;

[System.Serializable]
public struct Prefabs {
	public GameObject windowMainMenu;
	public GameObject windowPreClose;
}
