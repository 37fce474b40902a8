/*
 * Walks the player through five tutorial pages, with description holding the current page from 1
 * to 5. The Next and Previous handlers step that index, then ChangeDescription sets the page text
 * and shows only that page's images, while the handlers adjust the buttons at the ends of the
 * range. PlayerPrefs "tutorial type" picks the mode: in "play" the last Next becomes a tick that
 * starts the Game scene, any other mode disables Next there, and "menu" also shows a back button
 * to the Menu scene. Reaching page 5 stores "tutorial complete" as "yes".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Tutorial : MonoBehaviour
{
    public Text descriptionText;
    public Text descriptionCountText;
    public Button nextButton;
    public Button previousButton;
    public Button backButton;
    public Sprite tick;
    public Sprite next;

    // tutorial images 1-8
    public GameObject tut1;
    public GameObject tut2;
    public GameObject tut3;
    public GameObject tut4;
    public GameObject tut5;
    public GameObject tut6;
    public GameObject tut7;
    public GameObject tut8;

    /// <summary>
    /// Current page, kept within 1 to 5 by the two button handlers; starts at 1 so Start shows the
    /// first page.
    /// </summary>
    private int description = 1;


    void Start()
    {
        ChangeDescription(description);
        // The back button's Image is only enabled here; in any other mode it stays as the scene
        // left it.
        if (PlayerPrefs.GetString("tutorial type") == "menu")
        {
            backButton.GetComponent<Image>().enabled = true;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Each case writes all eight objects, so the result depends only on descId and not on the page
    /// shown before; an id outside 1 to 5 changes nothing. tut3 is toggled through its Canvas
    /// rather than a SpriteRenderer, and page 2 shows three objects (tut2, tut3, tut4) while page 3
    /// shows two (tut5, tut6).
    /// </summary>
    private void ChangeDescription(int descId)
    {
        switch (descId)
        {
            case 1:
                descriptionText.text = "Tap and hold the screen to move your ship up, release to move down. Avoid incoming asteroids while collecting gems and coins.";
                tut1.GetComponent<SpriteRenderer>().enabled = true;
                tut2.GetComponent<SpriteRenderer>().enabled = false;
                tut3.GetComponent<Canvas>().enabled = false;
                tut4.GetComponent<SpriteRenderer>().enabled = false;
                tut5.GetComponent<SpriteRenderer>().enabled = false;
                tut6.GetComponent<SpriteRenderer>().enabled = false;
                tut7.GetComponent<SpriteRenderer>().enabled = false;
                tut8.GetComponent<SpriteRenderer>().enabled = false;
                break;
            case 2:
                descriptionText.text = "Blue gems increase your ships shield, which ranges from yellow (weak) to red (strong). The stronger your shield, the more points you earn every second.";
                tut2.GetComponent<SpriteRenderer>().enabled = true;
                tut3.GetComponent<Canvas>().enabled = true;
                tut4.GetComponent<SpriteRenderer>().enabled = true;
                tut1.GetComponent<SpriteRenderer>().enabled = false;
                tut5.GetComponent<SpriteRenderer>().enabled = false;
                tut6.GetComponent<SpriteRenderer>().enabled = false;
                tut7.GetComponent<SpriteRenderer>().enabled = false;
                tut8.GetComponent<SpriteRenderer>().enabled = false;
                break;
            case 3:
                descriptionText.text = "Colliding with an asteroid that is weaker than your shield will destroy it and reduce your shield. Colliding with an asteroid stronger than your shield will end the game.";
                tut5.GetComponent<SpriteRenderer>().enabled = true;
                tut6.GetComponent<SpriteRenderer>().enabled = true;
                tut1.GetComponent<SpriteRenderer>().enabled = false;
                tut2.GetComponent<SpriteRenderer>().enabled = false;
                tut3.GetComponent<Canvas>().enabled = false;
                tut4.GetComponent<SpriteRenderer>().enabled = false;
                tut7.GetComponent<SpriteRenderer>().enabled = false;
                tut8.GetComponent<SpriteRenderer>().enabled = false;
                break;
            case 4:
                descriptionText.text = "Collecting green coins does not affect your score, however swiping right on the screen will use 10 coins to fire a laser, destroying the closest asteroid.";
                tut7.GetComponent<SpriteRenderer>().enabled = true;
                tut1.GetComponent<SpriteRenderer>().enabled = false;
                tut2.GetComponent<SpriteRenderer>().enabled = false;
                tut3.GetComponent<Canvas>().enabled = false;
                tut4.GetComponent<SpriteRenderer>().enabled = false;
                tut5.GetComponent<SpriteRenderer>().enabled = false;
                tut6.GetComponent<SpriteRenderer>().enabled = false;
                tut8.GetComponent<SpriteRenderer>().enabled = false;
                break;
            case 5:
                descriptionText.text = "At the end of a game you receive a purple coin for every 1000 points earned and every 10 green coins saved. Purple coins can be used in the shop to unlock new ships.";
                tut8.GetComponent<SpriteRenderer>().enabled = true;
                tut1.GetComponent<SpriteRenderer>().enabled = false;
                tut2.GetComponent<SpriteRenderer>().enabled = false;
                tut3.GetComponent<Canvas>().enabled = false;
                tut4.GetComponent<SpriteRenderer>().enabled = false;
                tut5.GetComponent<SpriteRenderer>().enabled = false;
                tut6.GetComponent<SpriteRenderer>().enabled = false;
                tut7.GetComponent<SpriteRenderer>().enabled = false;
                break;
        }

    }

    public void NextButtonClick()
    {
        // At page 5 the click falls to the else and loads the Game scene; e.g. from page 4 one
        // click shows "5/5" and, in play mode, a tick, and a second click starts the game.
        if (description < 5)
        {
            description++;
            ChangeDescription(description);
            descriptionCountText.text = "" + description + "/5";
            if (description == 5)
            {
                if (PlayerPrefs.GetString("tutorial type") == "play")
                {
                    nextButton.GetComponent<Image>().sprite = tick;
                }
                else
                {
                    // Outside play mode Next is disabled on the last page, so the branch that
                    // loads Game can't be reached from there.
                    nextButton.interactable = false;
                }
                // Set on every arrival at page 5, not only the first.
                PlayerPrefs.SetString("tutorial complete", "yes");
            }
            else
            {
                // Pages 2 to 4 need a way back; page 5 keeps the state set on the way there, since
                // it can only be reached from page 4.
                previousButton.interactable = true;
            }
        }
        else
        {
            SceneManager.LoadScene("Game");
        }

    }

    public void PreviousButtonClick()
    {
        // Page 1 is the lower bound; a click there does nothing.
        if (description > 1)
        {
            description--;
            ChangeDescription(description);
            descriptionCountText.text = "" + description + "/5";
            if (description == 1)
            {
                previousButton.interactable = false;
            }
            else
            {
                // Leaving page 5 undoes what NextButtonClick did there, restoring the next sprite
                // and re-enabling the button in either mode.
                nextButton.GetComponent<Image>().sprite = next;
                nextButton.interactable = true;
            }
        }
    }

    /// <summary>
    /// Wired to the button that Start shows in menu mode.
    /// </summary>
    public void BackButtonClick()
    {
        SceneManager.LoadScene("Menu");
    }
}
