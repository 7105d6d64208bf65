using UnityEngine;

public class changeBallScript : MonoBehaviour {

    // Use this for initialization
    void Start () {
	}

	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// These are UI button handlers that forward to the menuManager on the "menumgr" object; right
    /// steps +1 through the balls and left steps -1.
    /// </summary>
    public void changeright()
    {
        GameObject.Find("menumgr").GetComponent<menuManager>().changeBall(1);
    }

    public void changeleft()
    {
        GameObject.Find("menumgr").GetComponent<menuManager>().changeBall(-1);
    }

    /// <summary>
    /// The purchase is made on whichever ball is on show at the time.
    /// </summary>
    public void buyball()
    {
        GameObject.Find("menumgr").GetComponent<menuManager>().buyBall();
    }
}
