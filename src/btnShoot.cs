using UnityEngine;

public class btnShoot : MonoBehaviour {

    public ballScript ball;
	// Use this for initialization
	void Start () {
	}

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Looks up the ball at every press, because it is replaced after each shot.
    /// </summary>
    public void Shoot()
    {
        ball = GameObject.FindGameObjectWithTag("player").GetComponent<ballScript>();
        ball.shootBall();
    }
}
