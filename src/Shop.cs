/*
 * Shows a shop of ship buttons whose state is saved in PlayerPrefs under keys "<index> ship
 * state". State 0 shows the ship greyed out with its price, 1 leaves it plain, and 2 marks the
 * ship in use by running its Animator. Start builds that display once from the saved state and
 * seeds defaults on a first run. The per-ship click handlers all call ShipClick, which either
 * hands a purchase to the Buy scene or moves the selection. "ship selected" holds the index of the
 * ship in state 2, so the old choice can be reset when a new one is picked.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Shop : MonoBehaviour
{
    /// <summary>
    /// Read once in Start; PlayerPrefs.GetInt returns 0 when "gemcoins" is absent, so a new player
    /// sees 0.
    /// </summary>
    private int gemCoins;
    public Text gemCoinText;
    public List<GameObject> ships = new List<GameObject>(6);
    /// <summary>
    /// Indexed alongside ships, so the price of ships[x] is prices[x]; ship 0 costs nothing.
    /// </summary>
    public int[] prices = { 0, 20, 50, 100, 150, 250 };

    void Start()
    {
        gemCoins = PlayerPrefs.GetInt("gemcoins");
        gemCoinText.text = "" + gemCoins;
        // Ship 0 is handled on its own: with no saved state it becomes the selected ship, so a
        // first run always has one ship in state 2 and "ship selected" pointing at it.
        if (PlayerPrefs.HasKey("0 ship state"))
        {
            switch (PlayerPrefs.GetInt("0 ship state"))
            {
                case 1: break;
                case 2:
                    ships[0].GetComponent<Animator>().enabled = true;
                    break;
            }
        }
        else
        {
            PlayerPrefs.SetInt("0 ship state", 2);
            ships[0].GetComponent<Animator>().enabled = true;
            PlayerPrefs.SetInt("ship selected", 0);
        }
        // Starts at 1 because ship 0 was set above; any ship never saved is stored as 0 and shown
        // locked, e.g. on a first run ship 2 dims to 40% alpha and shows "50".
        for (int x = 1; x < ships.Count; x++)
        {
            if (PlayerPrefs.HasKey(x + " ship state"))
            {
                switch (PlayerPrefs.GetInt(x + " ship state"))
                {
                    case 0:
                        ships[x].GetComponent<Image>().color = new Color(1, 1, 1, 0.4f);
                        ships[x].GetComponentInChildren<SpriteRenderer>().enabled = true;
                        ships[x].GetComponentInChildren<Text>().enabled = true;
                        ships[x].GetComponentInChildren<Text>().text = "" + prices[x];
                        break;
                    case 1: break;
                    case 2:
                        ships[x].GetComponent<Animator>().enabled = true;
                        break;
                }
            }
            else
            {
                PlayerPrefs.SetInt(x + " ship state", 0);
                ships[x].GetComponent<Image>().color = new Color(1, 1, 1, 0.4f);
                ships[x].GetComponentInChildren<SpriteRenderer>().enabled = true;
                ships[x].GetComponentInChildren<Text>().enabled = true;
                ships[x].GetComponentInChildren<Text>().text = "" + prices[x];
            }
        }
    }

    void Update()
    {

    }

    private void ShipClick(int i)
    {
        switch (PlayerPrefs.GetInt(i + " ship state"))
        {
            case 0:
                // Gems equal to the price pay for the ship. The purchase itself happens in the Buy
                // scene, which reads "ship buying".
                if (gemCoins >= prices[i])
                {
                    PlayerPrefs.SetInt("ship buying", i);
                    SceneManager.LoadScene("Buy");
                }
                break;
            case 1:
                PlayerPrefs.SetInt(i + " ship state", 2);
                ships[i].GetComponent<Animator>().enabled = true;
                // Read before the write below overwrites it, so the previous ship can go back to
                // state 1 with its animation stopped and its rotation restored to identity.
                int previous = PlayerPrefs.GetInt("ship selected");
                PlayerPrefs.SetInt(previous + " ship state", 1);
                ships[previous].GetComponent<Animator>().enabled = false;
                ships[previous].transform.rotation = Quaternion.identity;
                PlayerPrefs.SetInt("ship selected", i);
                break;
            // Clicking the ship already selected does nothing.
            case 2: break;
        }
    }

    /// <summary>
    /// The six public handlers take no argument so UI buttons can call them; each passes its fixed
    /// list index.
    /// </summary>
    public void GreyShipClick()
    {
        ShipClick(0);
    }

    public void YellowShipClick()
    {
        ShipClick(1);
    }

    public void RedShipClick()
    {
        ShipClick(2);
    }

    public void GreenShipClick()
    {
        ShipClick(3);
    }

    public void PurpleShipClick()
    {
        ShipClick(4);
    }

    public void RainbowShipClick()
    {
        ShipClick(5);
    }

}
