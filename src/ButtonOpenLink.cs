/*
 * Opens the URL stored in the public link field whenever moreGamesButton is called.
 */
using UnityEngine;

public class ButtonOpenLink : MonoBehaviour {
	public string link ;
	
	public void moreGamesButton(){
		Application.OpenURL(link);
	}
}
