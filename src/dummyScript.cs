using UnityEngine;
using UnityEngine.UI;

public class dummyScript : MonoBehaviour
{
	Text myText;
	float count;
	bool check;

	// Use this for initialization
	void Start ()
	{
		myText = GetComponent<Text> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		myText.text = "" + (int)count;

		if (count < 100) {
			// Scaled by frame time, so about ten per second at any frame rate.
			count += Time.deltaTime * 10;
			if (count % 2 == 0) {
				count++;
			}
		}
	}
}
