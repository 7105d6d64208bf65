using UnityEngine;

public class BarMove : MonoBehaviour {

    private float _edge = 2f;
    private int _ypos = -1;
    
    
	// Use this for initialization
	void Start () {
        newPosition();
    }

	// Update is called once per frame
	void Update () {
       
	}

    /// <summary>
    /// Places the bar at a random x in [-2, 2) on the fixed row y = -1; called again on every
    /// reload so each shot meets a new bar spot.
    /// </summary>
    public void newPosition()
    {
        float xpos = UnityEngine.Random.Range(-_edge, _edge);
        transform.position = new Vector2(xpos, _ypos);
    }

    
}
