/*
 * Escape closes the pre-close window, clears GameManager's flag and unpauses time.
 */
using UnityEngine;

public class WindowPreClose : Window
{
	public GameObject parentWindow;

	public void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Destroy(parentWindow);
			Singleton<GameManager>.Instance.setPreClose(false);
			Time.timeScale = 1;
		}
	}
}
