/*
 * Starts level 1 through GameManager's loading coroutine, then destroys the window holding this
 * button.
 */
using UnityEngine;

public class ButtonTapHere : MonoBehaviour
{
	public GameObject parentWindow;
	
	void Start()
	{
		
	}
	
	public void playButton()
	{
		Singleton<GameManager>.Instance.LoadLevel(1);
		Destroy(parentWindow);
	}
}
