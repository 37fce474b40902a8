/*
 * Main menu button handlers. Play loads the game directly only when "tutorial complete" is "yes".
 * Otherwise it opens the tutorial with "tutorial type" set to "play"; the Tutorial button sets
 * that key to "menu".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class menu : MonoBehaviour
{
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void PlayClick()
    {
        if (PlayerPrefs.GetString("tutorial complete") == "yes")
        {
            SceneManager.LoadScene("Game");
        }
        else
        {
            PlayerPrefs.SetString("tutorial type", "play");
            SceneManager.LoadScene("Tutorial");
        }
    }

    public void ShopClick()
    {
        SceneManager.LoadScene("Shop");
    }

    public void HomeClick()
    {
        SceneManager.LoadScene("Menu");
    }
    public void TutorialClick()
    {
        
        PlayerPrefs.SetString("tutorial type", "menu");
        SceneManager.LoadScene("Tutorial");
    }
}
