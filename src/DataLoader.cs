/*
 * Requests the page at url when the scene starts and puts the response text in the assigned label,
 * or logs the error instead if the request fails.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DataLoader : MonoBehaviour {

	string answer;
	public Text myTextGameObject;

	string url = "http://www.studio-games.example";
	
	// Use this for initialization
	void Start () {
		WWW www = new WWW (url);
		StartCoroutine(WaitForRequest(www));
	}
	
	IEnumerator WaitForRequest(WWW www){
		yield return www;
		if (www.error == null) {
			answer = www.text;
			myTextGameObject.text = answer;
		} else {
			
			Debug.Log ("WWW Error: " + www.error);
		}
	}
}
