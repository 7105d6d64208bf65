using UnityEngine;

public class GameManager : MonoBehaviour {

    /// <summary>
    /// Prefab name under Resources/Prefabs; taken from the menu so the game spawns whatever ball
    /// was last shown there.
    /// </summary>
    public static string chosenball; // parameter that will change around on class to class in say the ball spawn
    public static int score;
    public static int lives;
    public static int gold;
    public static int firstround;
    // Use this for initialization
    void Start () {
        firstround = 0;
        score = 0;
        lives = 20;
        // Gold persists across sessions through PlayerPrefs, while score and lives restart every
        // time this scene loads.
        gold = PlayerPrefs.GetInt("Gold");

        chosenball = menuManager.ballname;//if the menu is true it's selected in game manager and we don't need to select it manually
        // Empty when the game scene is opened without passing through the menu, so it falls back
        // to the default ball.
        if (chosenball == string.Empty)
            chosenball = "normball";
        GameObject.Find("Spawner").GetComponent<Spawner>().spawn();
        // Obstacles are spawned before the ball, so the first board is ready when the ball
        // appears.
        GameObject myball = (GameObject)Resources.Load("Prefabs/" + chosenball);
        GameObject clone = Instantiate(myball);
        if (chosenball == "blackholeball")
            clone.GetComponent<ConstantForce2D>().torque = 0;
        if (chosenball == "goatball" && menuManager.mute)
            GameObject.FindGameObjectWithTag("player").GetComponent<AudioSource>().volume = 0;
        if (chosenball == "goatball" && !menuManager.mute)
            GameObject.FindGameObjectWithTag("player").GetComponent<AudioSource>().volume = 0.5f;
    }
	
	// Update is called once per frame
	void Update () {
       
	}
}
