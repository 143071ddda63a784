/*
 * Opens a market URL built from packageName when the rate button is used.
 */
using UnityEngine;

public class ButtonRateMe : MonoBehaviour
{
	public string packageName = "";
	
	public void exitRateMeButton()
	{
		Application.OpenURL ("market://details?id=" + packageName);
		
	}
	
}
