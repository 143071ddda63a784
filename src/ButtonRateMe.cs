using UnityEngine;

public class ButtonRateMe : MonoBehaviour
{
	public string packageName = "";
	
	public void exitRateMeButton()
	{
		// Opens the Android store page for the app with this package name.
		string appId =  "market://details?id=" + packageName;  
		Application.OpenURL (appId);
		
	}
	
}
