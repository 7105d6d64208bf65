/*
 * Drives one ball: the player aims its child line by touch or arrow keys, shootBall launches it
 * once along that line, and hits change the static score, lives and gold in GameManager and
 * refresh the texts. Hitting an enemy or BB, or reaching UU, calls reload, which spawns a fresh
 * ball and rebuilds the field while lives remain, and this ball then destroys itself. Sounds play
 * only when menuManager.mute is false, the goatball always using its own clip.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ballScript : MonoBehaviour {

    public ParticleSystem ballexplode;
    public float ballspeed;
    private Transform _line;
    private Boolean _isShot = false;


    /// <summary>
    /// Rotation step per frame while a touch is held; reset to 0.2 whenever no finger is down and
    /// raised by 0.025 each touched frame until it reaches about 2, so holding longer turns the aim
    /// faster.
    /// </summary>
    private float tiltspeed;

    public AudioClip die;
    public AudioClip coin;
    public AudioClip win;
    public AudioClip bounce;
    public AudioClip baa;
    // Use this for initialization
    void Start () {
        GameObject.Find("txtScore").GetComponent<Text>().text = GameManager.score.ToString();
        GameObject.Find("txtLife").GetComponent<Text>().text = GameManager.lives.ToString();
        GameObject.Find("txtGold").GetComponent<Text>().text = GameManager.gold.ToString();


        _line = transform.Find("line");
        if (gameObject.name == "goatball(Clone)" && menuManager.mute)
            gameObject.GetComponent<AudioSource>().volume = 0;
        if (gameObject.name == "goatball(Clone)" && !menuManager.mute)
            gameObject.GetComponent<AudioSource>().volume = 0.5f;
    }
    // Update is called once per frame
    void Update()
    {


        if (Input.touchCount == 0)
        {
            tiltspeed = 0.2f;
        }


        float prZ;

        // eulerAngles.z reads as 0 to 360, so these two checks keep the aim within 75 degrees
        // either side of straight up: 90 to 285 snaps to 285 and 75 to 90 snaps to 75. The arrow
        // keys below rotate unchecked and rely on this clamp next frame.
        if (_line.eulerAngles.z < 285f && _line.eulerAngles.z > 90f)
            _line.rotation = Quaternion.Euler(0f, 0f, 285f);
        if (_line.eulerAngles.z > 75f && _line.eulerAngles.z < 270f)
            _line.rotation = Quaternion.Euler(0f, 0f, 75f);
        if (Input.touchCount > 0)
        {
            // Hides the two hint texts on the first touch only; firstround is a static flag reset
            // to 0 by GameManager.Start.
            if (GameManager.firstround == 0)
            {
                GameObject.Find("txtl").SetActive(false);
                GameObject.Find("txtr").SetActive(false);
                GameManager.firstround = 1;
            }


            prZ = _line.eulerAngles.z;

            if (tiltspeed < 2f)
                tiltspeed += 0.025f;


            // Touches in the bottom strip, below Screen.height / 9.5, do not steer. Above it, the
            // right half turns the line clockwise (z falls) and the left half anticlockwise.
            if ((Input.GetTouch(0).position.y - Screen.height / 9.5) > 0)
            {
                if (Input.GetTouch(0).position.x - Screen.width / 2 > 0)
                {
                    if (_line.eulerAngles.z > 285f || _line.eulerAngles.z < 80f)
                        _line.rotation = Quaternion.Euler(0f, 0f, prZ - tiltspeed);
                }
                if (Input.GetTouch(0).position.x - Screen.width / 2 < 0)
                {
                    if (_line.eulerAngles.z < 75f || _line.eulerAngles.z > 280f)
                        _line.rotation = Quaternion.Euler(0f, 0f, prZ + tiltspeed);
                }
            }
        }

        if(Input.GetKey(KeyCode.RightArrow))
            _line.rotation = Quaternion.Euler(0f, 0f, (_line.eulerAngles.z - 2));
        if (Input.GetKey(KeyCode.LeftArrow))
            _line.rotation = Quaternion.Euler(0f, 0f, (_line.eulerAngles.z + 2));
    }

    void OnCollisionEnter2D (Collision2D other)
    {
        if(other.gameObject.tag == "enemy")
        {
            Instantiate(ballexplode, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, 0f), Quaternion.identity);
            GameManager.lives--;
            if (!menuManager.mute)
            {
                if (gameObject.name == "goatball(Clone)")
                    AudioSource.PlayClipAtPoint(baa, transform.position);
                else
                    AudioSource.PlayClipAtPoint(die, transform.position);
            }
            reload(GameManager.lives);
            Destroy(gameObject);
        } else
            if (!menuManager.mute)
                if (gameObject.name == "goatball(Clone)")
                    AudioSource.PlayClipAtPoint(baa, transform.position);
                else
                    AudioSource.PlayClipAtPoint(bounce, transform.position);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "coin")
        {
            GameManager.gold++;
            if (!menuManager.mute)
            {
                if (gameObject.name == "goatball(Clone)")
                    AudioSource.PlayClipAtPoint(baa, transform.position);
                else
                    AudioSource.PlayClipAtPoint(coin, transform.position);
            }

            // Saved gold grows with the in-game counter: 1 per coin, and 3 in total for the
            // goldball and goatball.
            PlayerPrefs.SetInt("Gold", (PlayerPrefs.GetInt("Gold") + 1));
            if (gameObject.name == "goldball(Clone)" || gameObject.name == "goatball(Clone)")
            {
                GameManager.gold += 2;
                PlayerPrefs.SetInt("Gold", (PlayerPrefs.GetInt("Gold") + 2));
            }
            Destroy(other.gameObject);
        }
        if (other.tag == "life")
        {
            GameManager.lives++;
            if (!menuManager.mute)
            {
                if (gameObject.name == "goatball(Clone)")
                    AudioSource.PlayClipAtPoint(baa, transform.position);
                else
                    AudioSource.PlayClipAtPoint(coin, transform.position);
            }
            Destroy(other.gameObject);
        }

        // BB costs a life and UU adds a point, two for the scoreball and goatball; both then
        // reload and destroy this ball.
        if (other.name == "BB")
        {
            
            GameManager.lives--;
            reload(GameManager.lives);
            if (!menuManager.mute)
            {
                if (gameObject.name == "goatball(Clone)")
                    AudioSource.PlayClipAtPoint(baa, transform.position);
                else
                    AudioSource.PlayClipAtPoint(die, transform.position);
            }
            Destroy(gameObject);

        }
        if (other.name == "UU")
        {

            GameManager.score++;
            if (!menuManager.mute)
            {
                if (gameObject.name == "goatball(Clone)")
                    AudioSource.PlayClipAtPoint(baa, transform.position);
                else
                    AudioSource.PlayClipAtPoint(win, transform.position);
            }
               

            if (gameObject.name == "scoreball(Clone)" || gameObject.name == "goatball(Clone)")
                GameManager.score++;
            reload(GameManager.lives);
             Destroy(gameObject);

        }

        // Runs after every trigger, including ones matching no tag, so the texts show the current
        // statics.
        GameObject.Find("txtScore").GetComponent<Text>().text = GameManager.score.ToString();
        GameObject.Find("txtLife").GetComponent<Text>().text = GameManager.lives.ToString();
        GameObject.Find("txtGold").GetComponent<Text>().text = GameManager.gold.ToString();
    }

    public void shootBall()
    {
        if (!_isShot)
        {
            // Turns Vector3.right by z + 90 degrees, so z 0 shoots straight up and z 30 shoots
            // up-left at about (-0.5, 0.87); the force is ballspeed times 100.
            Vector3 shootdirection = Quaternion.AngleAxis(_line.eulerAngles.z + 90f, Vector3.forward) * Vector3.right;
            gameObject.GetComponent<Rigidbody2D>().AddForce(shootdirection * (ballspeed * 100));


            for (int i = 0; i < 1; i++)
            {
                GameObject myline = gameObject.transform.GetChild(i).gameObject;
                if (myline != null) myline.SetActive(false);
            }
            // Later calls do nothing for this ball; a fresh ball from reload starts unshot.
            _isShot = true;

            if (gameObject.name == "blackholeball(Clone)")
                gameObject.GetComponent<ConstantForce2D>().torque = 200;
        }
    }

    public void reload(int lives)
    {
        // While lives remain, loads the chosen prefab by name from Resources/Prefabs, clears and
        // refills the field and moves the bar; at zero or below it calls showdie on btnPause and
        // spawns nothing.
        if (lives > 0)
        {
            GameObject myball = (GameObject)Resources.Load("Prefabs/" + GameManager.chosenball);
            GameObject clone = Instantiate(myball);
            if (myball.name == "blackholeball")
                clone.GetComponent<ConstantForce2D>().torque = 0;

            Spawner spawn = GameObject.Find("Spawner").GetComponent<Spawner>();
            spawn.despawn();
            spawn.spawn();

            GameObject.Find("bar").GetComponent<BarMove>().newPosition();
        }
        else {
            GameObject.Find("btnPause").GetComponent<btnPause>().showdie();
        }


    }
}
