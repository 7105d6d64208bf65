using UnityEngine;
using UnityEngine.SceneManagement;

public class btnPause : MonoBehaviour {

    public GameObject diepanel; // the end screen, hidden in the scene until the last life is lost

    /// <summary>
    /// Keeps the score as the top score when it beats the stored one, then shows the end screen.
    /// </summary>
    public void showdie()
    {
        if (GameManager.score > PlayerPrefs.GetInt("hiscore"))
            PlayerPrefs.SetInt("hiscore", GameManager.score);
        diepanel.SetActive(true);
    }

    public void gomenu()
    {
        SceneManager.LoadScene("menu");
    }
}
