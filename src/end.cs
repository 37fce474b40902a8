/*
 * Game Over screen. Start may show an advert, then loads the saved score and coins and immediately
 * saves the new gem coin total. Retry and Home either leave at once or start a countdown that
 * converts score and coins into gem coins. The countdown animates each gem coin earned; the chosen
 * scene loads once the counts finish and the displayed gem coins reach the saved total.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class end : MonoBehaviour
{

    public GameObject animatedGemCoin;
    public GameObject animatedGemCoinFromCoin;

    public Text scoreText;
    public Text highScoreText;
    public Text gemCoinText;
    public Text coinText;

    public Button retryButton;
    public Button homeButton;

    private float time;
    private int gemCoins;

    private float scoreTimeCheck;
    private int score;
    private int startScore;
    private int scoreReduction;
    private int scoreCheckpoint;

    private float coinsTimeCheck;
    private int coins;
    private int startCoins;
    private float coinsTimeCheckIncrease;
    private int coinsCheckpoint;

    private bool buttonClicked;
    private bool scoreFinished;
    private bool coinsFinished;
    private int actualGemCoinCount;
    private bool notChangingScene = true;

    private string scene = string.Empty;

    void Start()
    {
        
        
        float advertTime = PlayerPrefs.GetFloat("adverttime");
        // Play time is summed across runs by Ball. The counter is reset here whether or not an
        // advert was ready.
        if(advertTime > 120)
        {
            if (Advertisement.IsReady("video"))
            {
                Advertisement.Show("video");
            }
            PlayerPrefs.SetFloat("adverttime" , 0);
        }
        highScoreText.text = "High Score  " + PlayerPrefs.GetInt("highscore").ToString();
        gemCoins = PlayerPrefs.GetInt("gemcoins");
        gemCoinText.text = gemCoins.ToString();
        coins = PlayerPrefs.GetInt("coins");
        coinText.text = coins.ToString();
        startCoins = coins;
        // The next multiple of 10 at or below the coin count; the countdown awards a gem coin each
        // time it drops below.
        coinsCheckpoint = (coins / 10) * 10;
        // The per-coin delay is 2 / coins seconds, so the whole coin countdown takes about 2
        // seconds; 27 coins gives about 0.074 seconds each.
        coinsTimeCheckIncrease = 0.2f / (coins / 10f);
        score = PlayerPrefs.GetInt("score");
        scoreText.text = score.ToString();
        startScore = score;
        scoreCheckpoint = (score / 1000) * 1000;
        // Score 3450 gives checkpoint 3000 and a step of 86 every 0.05 seconds, so that countdown
        // also takes about 2 seconds.
        scoreReduction = (int)(25 * (score / 1000f));
        // One gem coin per 1000 score and per 10 coins, saved up front: score 3450 and 27 coins
        // add 5.
        actualGemCoinCount = gemCoins + score / 1000 + coins / 10;
        PlayerPrefs.SetInt("gemcoins", actualGemCoinCount);

    }

    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime;
        // Waits for the last delayed GemCoinTextUpdate, so the scene changes only after the
        // display reaches the saved total.
        if (scoreFinished == true && coinsFinished == true && gemCoins == actualGemCoinCount && notChangingScene == true)
        {
            StartCoroutine(ChangeScene());
            notChangingScene = false;
        }
        if (buttonClicked == true)
        {
            if (startCoins >= 10)
            {
                if (coins > 0)
                {
                    if (time > coinsTimeCheck)
                    {
                        coins -= 1;
                        // With 27 coins, drops to 19 and 9 cross checkpoints 20 and 10, matching
                        // the two gem coins saved.
                        if (coins < coinsCheckpoint)
                        {
                            GameObject animatedGem = Instantiate(animatedGemCoinFromCoin);
                            Destroy(animatedGem, 1);
                            StartCoroutine(GemCoinTextUpdate());

                            coinsCheckpoint -= 10;
                        }

                        coinText.text = coins.ToString();
                        coinsTimeCheck = time + coinsTimeCheckIncrease;
                    }
                }

                else
                {
                    coinsFinished = true;
                }
            }
            else
            {
                coinsFinished = true;
            }



            if (startScore >= 1000)
            {
                if (score > 0)
                {
                    if (time > scoreTimeCheck)
                    {

                        // Clamps at zero, so a final step larger than the remaining score cannot
                        // go negative.
                        if (score > scoreReduction)
                        {
                            score -= scoreReduction;
                        }
                        else
                        {
                            score = 0;
                        }
                        // From a score of 40000 a step is 1000 or more, so one step can pass several
                        // checkpoints.
                        while (score < scoreCheckpoint)
                        {
                            GameObject animatedGem = Instantiate(animatedGemCoin);
                            Destroy(animatedGem, 1);
                            StartCoroutine(GemCoinTextUpdate());

                            scoreCheckpoint -= 1000;
                        }

                        scoreText.text = score.ToString();
                        scoreTimeCheck = time + 0.05f;
                    }
                }
                else
                {
                    scoreFinished = true;
                }
            }
            else
            {
                scoreFinished = true;
            }

        }

    }

    /// <summary>
    /// Bumps the displayed gem count 0.9 seconds after each animation starts, close to its
    /// one-second lifetime.
    /// </summary>
    IEnumerator GemCoinTextUpdate()
    {

        yield return new WaitForSeconds(0.9f);
        gemCoins += 1;
        gemCoinText.text = gemCoins.ToString();

    }

    IEnumerator ChangeScene()
    {
        yield return new WaitForSeconds(0.1f);
        SceneManager.LoadScene(scene);
    }

    /// <summary>
    /// Disables both buttons so only one destination is chosen. These are the same thresholds
    /// Update uses, so the countdown runs only when something will be converted.
    /// </summary>
    public void RetryClick()
    {
        retryButton.interactable = false;
        homeButton.interactable = false;
        if (startScore >= 1000 || startCoins >= 10)
        {
            buttonClicked = true;
            scene = "Game";
        }
        else
        {
            SceneManager.LoadScene("Game");
        }
    }

    public void HomeClick()
    {
        retryButton.interactable = false;
        homeButton.interactable = false;
        if (startScore >= 1000 || startCoins >= 10)
        {
            buttonClicked = true;
            scene = "Menu";
        }
        else
        {
            SceneManager.LoadScene("Menu");
        }
    }


}
