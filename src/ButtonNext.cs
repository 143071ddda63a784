/*
 * Dismisses the pre-close window, clears its flag and unpauses time; destruction requests the GUI
 * icons back.
 */
using UnityEngine;

public class ButtonNext : MonoBehaviour
{
	public GameObject parentWindow;
	
	public void exitNoButton()
	{
		Destroy(parentWindow);
		Singleton<GameManager>.Instance.setPreClose(false);
		Time.timeScale = 1;
	}
	
	void OnDestroy()
	{
		Singleton<GameManager>.Instance.guiCheck = true;
	}
}
