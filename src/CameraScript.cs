using UnityEngine;

public class CameraScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Keeps the current screen size and only switches to full screen.
        Screen.SetResolution(Screen.width, Screen.height, true);//when app starts enter full screen
    }
	
	// Update is called once per frame
	void Update () {
       
	}
}
