/*
 * Keeps the shared menuManager.mute flag and the opacity of the image named unmute in step: Start
 * shows the image when muted, and switchmute flips both together, showing the image for any alpha
 * other than 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class mutescript : MonoBehaviour {

    // Use this for initialization
    void Start () {
	    if (menuManager.mute) {
            Color c = GameObject.Find("unmute").GetComponent<Image>().color;
            c.a = 1f;
            GameObject.Find("unmute").GetComponent<Image>().color = c;
        }
	}

    // Update is called once per frame
    void Update() {
    }

    public void switchmute()
    {
        menuManager.mute = !menuManager.mute;

        Color c = GameObject.Find("unmute").GetComponent<Image>().color;
        if (c.a == 1f)
            c.a = 0f;
        else
            c.a = 1f;
        GameObject.Find("unmute").GetComponent<Image>().color = c;
    }
}
