using UnityEngine;

public class Window : MonoBehaviour {
}
