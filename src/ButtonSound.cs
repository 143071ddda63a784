using UnityEngine;

public class ButtonSound : MonoBehaviour {
	// Set when a vehicle comes in, for its sound.
	public static bool gameSoundFunCall;
}
