using UnityEngine;
using UnityEngine.SceneManagement;

public class startScript : MonoBehaviour {

    // Use this for initialization
    void Start () {
	}

    // Update is called once per frame
    void Update()
    {
    }

    public void startgame()
    {
        // The scene name must match a scene included in the build.
        SceneManager.LoadScene("game");
    }
}
