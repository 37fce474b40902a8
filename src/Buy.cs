/*
 * Purchase confirmation screen. It reads the ship index stored under "ship buying" and shows that
 * ship's price and sprite. Accepting sets "<index> ship state" to 1 and subtracts the price from
 * "gemcoins". Both buttons return to the shop.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Buy : MonoBehaviour
{
    public GameObject ship;
    public int gemCoins;
    public Text gemCoinsText;
    public Text shipPriceText;

    /// <summary>
    /// Index i is the gem coin price of ship i and matches the six entries of `skins`.
    /// </summary>
    public int[] prices = new int[] { 0, 20, 50, 100, 150, 250 };
    public Sprite[] skins = new Sprite[6];
    void Start()
    {
        gemCoins = PlayerPrefs.GetInt("gemcoins");
        gemCoinsText.text = gemCoins.ToString();

        int reference = PlayerPrefs.GetInt("ship buying");
        shipPriceText.text = prices[reference].ToString();

        ship.GetComponent<SpriteRenderer>().sprite = skins[reference];
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void DeclineClick()
    {
        SceneManager.LoadScene("Shop");
    }

    public void AcceptClick()
    {
        int reference = PlayerPrefs.GetInt("ship buying");
        PlayerPrefs.SetInt(reference + " ship state", 1);
        PlayerPrefs.SetInt("gemcoins", gemCoins - prices[reference]);
        SceneManager.LoadScene("Shop");
    }
}
