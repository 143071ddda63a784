using UnityEngine;
using UnityEngine.UI;

public class dummyScript : MonoBehaviour
{
	Text myText;
	float x;
	bool check;

	// Use this for initialization
	void Start ()
	{
		myText = GetComponent<Text> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		int value = (int)x;
		myText.text = "" + value;

		if (x < 100) {
			// Scaled by frame time, so about ten per second at any frame rate.
			x += Time.deltaTime * 10;
			if (x % 2 == 0) {
				x++;
			}
		}
	}
}
