/*
 * Each frame, copies the rotation of the scene object named MainCamera onto this object.
 */
using UnityEngine;

public class RealSky : MonoBehaviour {

    

    private GameObject mainCamera;

    void Start()
    {
        mainCamera = GameObject.Find("MainCamera");
    }

	// Update is called once per frame
	void Update () {
        if(mainCamera != null){
            transform.rotation = mainCamera.transform.rotation;
        }else{
            // A camera found here is first used on the next frame.
            mainCamera = GameObject.Find("MainCamera");
        }
	}
}
