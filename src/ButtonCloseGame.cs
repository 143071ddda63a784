/*
 * Quits the running application when exitYesButton is called; Start does nothing.
 */
using UnityEngine;

public class ButtonCloseGame : MonoBehaviour {
	void Start () {
	
	}

	public void exitYesButton(){
		Application.Quit();
	}
}
