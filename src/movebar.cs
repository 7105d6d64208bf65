/*
 * Moves the bar sideways by _vibratespeed each frame at y -1, reversing once x passes 1.6 (_edge -
 * 0.5) going right or -2.1 going left, so it sweeps about -2.1 to 1.6.
 */
using UnityEngine;

public class movebar : MonoBehaviour {
    private float _vibratespeed = 0.03f;
    private float _edge = 2.1f;
    private bool _goingright = true;
    private int _ypos = -1;

    // Use this for initialization
    void Start () {
	}

    // Update is called once per frame
    void Update()
    {
        float Xpos;
        Xpos = gameObject.transform.position.x;
        gameObject.transform.position = new Vector2(Xpos + _vibratespeed, _ypos);
        if (((Xpos > (_edge - 0.5f)) && _goingright) || ((Xpos < -_edge) && (_goingright != true)))
        {
            _vibratespeed = _vibratespeed * (-1);
            _goingright = !_goingright;
        }
    }
}
