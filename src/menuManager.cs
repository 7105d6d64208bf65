using UnityEngine;
using UnityEngine.UI;

public class menuManager : MonoBehaviour {
    public GameObject[] balls;
    public string[] ballsdesc;
    public bool[] isLocked;
    public int[] price;
    public Button startBtn;
    /// <summary>
    /// GameManager reads this when the game scene opens; it holds the prefab name, so it must match
    /// a file under Resources/Prefabs.
    /// </summary>
    public static string ballname = string.Empty;
    public static bool mute;
    /// <summary>
    /// Static, so returning to the menu shows the ball last picked.
    /// </summary>
    public static int currball;//should be static cuz we change it around other classes


    public Text txtScore; // retrieves from the items inside of the ballsdesc and txtscore is the text object what we wanna get
    public Text txtGold;
    public Text txtHiScore;

    public Button btnUnlock;
    int gold;
    int hiscore;



    public Image dollarCost;

    // Use this for initialization

    

    void Start () { //on start

        Instantiate(balls[currball], new Vector2(0.02f, -0.18f), Quaternion.identity);
        // The preview ball is shown only, so aiming and shooting are turned off.
        GameObject.FindGameObjectWithTag("player").GetComponent<ballScript>().enabled = false;
        GameObject.FindGameObjectWithTag("player").transform.GetChild(0).gameObject.SetActive(false);// hide line initially

        txtScore.text = ballsdesc[currball];

        ballname = GameObject.FindGameObjectWithTag("player").name;
        ballname = ballname.Replace("(Clone)", string.Empty);
        // Removes the "(Clone)" suffix so the name can load the prefab again.
        ballname = ballname.Trim();

        // On first launch only, 25 starting gold is granted.
        if (PlayerPrefs.GetInt("firsttime") != 1)
        {
            PlayerPrefs.SetInt("Gold", 25);
            PlayerPrefs.SetInt("firsttime", 1);
        }

        gold = PlayerPrefs.GetInt("Gold");
        txtGold.text = gold.ToString();

        hiscore = PlayerPrefs.GetInt("hiscore");

        txtHiScore.text = "TOP: " + hiscore.ToString();
        
         
    }
	
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            Application.Quit();
    }

	 public void changeBall(int i)
    {
        if (currball + i < balls.Length && currball + i >= 0) //if we reache the balls array so we dont wanna go over it with the forescoming command
        { //on each change, firsst check if the ball is already unlocked
            int ballNumber = currball + i;
            if (PlayerPrefs.GetInt("Ball" + ballNumber) == 1)
                isLocked[ballNumber] = false;
             //on each change needs to destroy current ball and spawn a new one --- instan is spawn function
             DestroyImmediate(GameObject.FindGameObjectWithTag("player")); //immediate otherwise sometimes will deletes the new one
             Instantiate(balls[currball + i], new Vector2(0.02f, -0.18f), Quaternion.identity); // position vector2

            if (GameObject.FindGameObjectWithTag("player").name == "goatball(Clone)" && mute) { //occur mute while choosing goat
                 GameObject.FindGameObjectWithTag("player").GetComponent<AudioSource>().volume = 0;
            }


            GameObject.FindGameObjectWithTag("player").GetComponent<ballScript>().enabled = false;
            GameObject.FindGameObjectWithTag("player").transform.GetChild(0).gameObject.SetActive(false);//hide line
            txtScore.text = ballsdesc[currball + i];//change ball names

            ballname = GameObject.FindGameObjectWithTag("player").name;

            ballname = ballname.Replace("(Clone)", string.Empty);
            ballname = ballname.Trim();
            currball += i; //adjust the gameobject correct position in the array

            if (isLocked[currball])
            {
                startBtn.interactable = false;
                txtScore.text += " (LOCKED)";

                btnUnlock.interactable = true; //make the btn true and on the display things
                btnUnlock.GetComponentInChildren<Text>().text = ("UNLOCK: " + price[currball]);
                


                Color c = dollarCost.color;
                // Copies the flashing text alpha so the dollar icon shows together with the price.
                c.a = btnUnlock.GetComponentInChildren<Text>().color.a;

                dollarCost.color = c;

            }
            else //if door open then open it
            {
                startBtn.interactable = true;
                btnUnlock.interactable = false;//disable it
                btnUnlock.GetComponentInChildren<Text>().text = string.Empty; //we dont show dollar off button

                Color c = dollarCost.color;
                c.a = 0;
                dollarCost.color = c;
            }
        }
    }

    public void buyBall()
    {
        // Enough gold, the price or more, buys the ball on show.
        if(gold >= price[currball])
        {
            gold -= price[currball];
            txtGold.text = gold.ToString();

            PlayerPrefs.SetInt("Gold", gold);

            isLocked[currball] = false;
            // This unlock is read back in changeBall through the key "Ball" + index.
            PlayerPrefs.SetInt("Ball" + currball, 1);

            changeBall(0);
        }
    }
}
