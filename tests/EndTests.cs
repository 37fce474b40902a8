/*
 * Checks the Game Over scene. GameOver clears PlayerPrefs, stores a finished game's score, a high
 * score of 3000, its coins, one gem and its play time, then opens the scene. The tests read the
 * shown texts and stored prefs, click Retry or Home, and step frames until the scene changes. The
 * advert test also captures console output.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EndTests
{
    static void GameOver(int score, int coins, float playTime)
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("score", score);
        PlayerPrefs.SetInt("highscore", 3000);
        PlayerPrefs.SetInt("coins", coins);
        PlayerPrefs.SetInt("gemcoins", 1);
        PlayerPrefs.SetFloat("adverttime", playTime);
        Host.Open("Game Over");
    }

    [Theory]
    [InlineData(2500, 25, 5)]
    [InlineData(50000, 0, 51)]
    public void GemsAreCreditedAndCountedBeforeRetryOpensTheGame(int score, int coins, int gemCoins)
    {
        GameOver(score, coins, 0);
        Assert.Equal(score.ToString(), Seen.Text("Score"));
        Assert.Equal("High Score  3000", Seen.Text("High Score"));
        Assert.Equal(coins.ToString(), Seen.Text("Coins"));
        Assert.Equal("1", Seen.Text("Gems"));
        // With one gem stored, 2500 points and 25 coins raise the stored count to 5, and 50000
        // points with no coins raise it to 51. This is already stored when the scene opens, while
        // the Gems text still shows 1.
        Assert.Equal(gemCoins, PlayerPrefs.GetInt("gemcoins"));

        Host.Click("Retry");
        Assert.False(Seen.Get<Button>("Home").interactable);
        string gems = null;
        // The Gems text is read before each frame, so the last value is what the final Game Over
        // frame showed. The count must therefore reach the new total before Retry opens the game.
        // The 600 frames only bound the wait.
        for (int frames = 0; frames < 600 && Engine.sceneName == "Game Over"; frames++)
        {
            gems = Seen.Text("Gems");
            Host.Step();
        }
        Assert.Equal(gemCoins.ToString(), gems);
        Assert.Equal("Game", Engine.sceneName);
    }

    [Fact]
    public void WithNoGemsEarnedHomeOpensTheMenuAtOnce()
    {
        GameOver(999, 9, 0);
        // 999 points and 9 coins earn no gem, so Home switches scene without any frame being
        // stepped.
        Assert.Equal(1, PlayerPrefs.GetInt("gemcoins"));
        Host.Click("Home");
        Assert.Equal("Menu", Engine.sceneName);
    }

    [Fact]
    public void AdvertIsShownAfterMoreThan120SecondsOfPlay()
    {
        // Output is captured and restored in finally, so a failed assertion still leaves later
        // tests printing to the real console. 120 seconds keeps the timer and prints nothing; 121
        // resets it to 0 and prints a line containing "video".
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            GameOver(0, 0, 120);
            Assert.Equal(120, PlayerPrefs.GetFloat("adverttime"));
            Assert.Equal("", printed.ToString());

            GameOver(0, 0, 121);
            Assert.Equal(0, PlayerPrefs.GetFloat("adverttime"));
            Assert.Contains("video", printed.ToString());
        }
        finally
        {
            Console.SetOut(console);
        }
    }
}
