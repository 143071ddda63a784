using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Distance : MonoBehaviour
{
	[HideInInspector]
	public Transform Target_to_look_at;
	public Transform Object_to_follow;
	float distance;
	public Text textObject;


	//sets all of the necessary functions to calculate distance to the distance variable
	void FixedUpdate()
	{
		Ray ray = new Ray(rigidbody.position, Target_to_look_at.position - rigidbody.position);
		RaycastHit hit;
		// Tests only the target's own collider; on a miss distance keeps its last value, which is
		// 0 before any hit.
		if (Target_to_look_at.collider.Raycast(ray, out hit, Mathf.Infinity))
			this.distance = hit.distance;
	}

	// Update is called once per frame

	//sets the text of the distance object to the distance calculated previously
	//sets the distance object to a position of the player character
	//makes the Distance object position its pivot point to face the Target_to_look_at
	void Update()
	{
		// F1 rounds to one decimal, so 12.345 shows as 12.3.
		this.textObject.text = this.distance.ToString("F1");
		this.transform.LookAt(this.Target_to_look_at);
        // Offset two units up and along x from the followed object.
        this.transform.position = new Vector3(Object_to_follow.position.x + 2f, Object_to_follow.position.y + 2f, Object_to_follow.position.z);
    }
}
