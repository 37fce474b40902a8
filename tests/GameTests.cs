/*
 * Plays the Game scene through Host. The constructor clears PlayerPrefs and marks the tutorial
 * done, so Play opens Game. Each test steps frames, moves objects by hand and reads the shield
 * slider, texts and stored prefs. The helpers pin the ship at (-400, 0) for a frame so it can't
 * fall, set an object on the ship so they collide, and push belts away so new ones spawn. The
 * tests cover start, climbing and falling, collisions with asteroids, gems and coins, the laser
 * and swipe, and the frame-rate label.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        // Without this key, Play opens the Tutorial scene, as MenuTests checks.
        PlayerPrefs.SetString("tutorial complete", "yes");
        Host.Open("Menu");
        Host.Click("Play");
    }

    static GameObject Ship()
    {
        return GameObject.Find("Ship");
    }

    static float Shield()
    {
        return Seen.Get<Slider>("Shield").value;
    }

    static void LiftOff()
    {
        Host.Hold(true);
        Host.Step();
        Host.Hold(false);
    }

    /// <summary>
    /// A frame with the ship put back at the middle of the screen, so that it can't fall off.
    /// </summary>
    static void Hover()
    {
        Ship().transform.position = new Vector2(-400, 0);
        Host.Step();
    }

    /// <summary>
    /// Puts an object where the ship is, so that they touch in the next frame.
    /// </summary>
    static void Touch(GameObject gameObject)
    {
        gameObject.transform.position = new Vector2(-400, 0);
        Hover();
    }

    /// <summary>
    /// Moves every asteroid and gem past x = 0, far from the ship: the next belt spawns and the
    /// old one leaves.
    /// </summary>
    static void ClearBelts()
    {
        foreach (GameObject gameObject in Seen.Tagged("Asteroid").Concat(Seen.Tagged("Gem")))
        {
            gameObject.transform.position = new Vector2(-1000, 3000);
        }
        Hover();
        Hover();
    }

    [Fact]
    public void PlayStartsOnAKeyClimbsFallsScoresAndEndsOffScreen()
    {
        GameObject asteroid = Seen.Tagged("Asteroid").First();
        float x = asteroid.transform.position.x;
        // Before the first key press nothing moves: the ship stays at y = 0 and the asteroid keeps
        // its x.
        Host.Wait(0.5f);
        Assert.Equal(0, Ship().transform.position.y);
        Assert.Equal(x, asteroid.transform.position.x);

        Host.Hold(true);
        Host.Wait(0.3f);
        float climbed = Ship().transform.position.y;
        Assert.True(climbed > 0);
        Host.Hold(false);
        Host.Wait(0.8f);
        Assert.True(Ship().transform.position.y < climbed);
        Assert.True(asteroid.transform.position.x < x);
        Assert.Equal("10", Seen.Text("Score"));

        // x = -1 is just past 0, and after a single frame the next belt already has an object
        // beyond x = 700.
        foreach (GameObject passed in Seen.Tagged("Asteroid"))
        {
            passed.transform.position = new Vector2(-1, 3000);
        }
        Host.Step();
        Assert.Contains(Seen.Tagged("Asteroid").Concat(Seen.Tagged("Gem")), o => o.transform.position.x > 700);

        // Two seconds without a key let the ship fall off screen. Prefs were cleared, so the high
        // score equals this game's score, and the advert timer has grown by the time played.
        Host.Wait(2);
        Assert.Equal("Game Over", Engine.sceneName);
        Assert.True(PlayerPrefs.GetInt("score") >= 10);
        Assert.Equal(PlayerPrefs.GetInt("score"), PlayerPrefs.GetInt("highscore"));
        Assert.True(PlayerPrefs.HasKey("coins"));
        Assert.True(PlayerPrefs.GetFloat("adverttime") > 1);
    }

    [Fact]
    public void AsteroidAsStrongAsTheShieldEndsTheGame()
    {
        // Play only starts on a key press, so the collision tests lift off first.
        LiftOff();
        Touch(Seen.Tagged("Asteroid").First());
        Assert.Equal("Game Over", Engine.sceneName);
    }

    [Fact]
    public void GemsRaiseTheShieldWeakerAsteroidsLowerItAndCoinsCount()
    {
        LiftOff();
        // Gems come only while the shield is 95 or less; above that, an asteroid of size 8 or less
        // (power 89 at most, drawn at 1.8 times or less) is weaker.
        for (int belts = 0; belts < 200 && (Shield() <= 0.95f || !Seen.Tagged("Asteroid").Any(a => a.transform.localScale.x < 1.85f)); belts++)
        {
            // Not every belt has a gem, so a round may only clear the belt.
            GameObject gem = Seen.Tagged("Gem").FirstOrDefault();
            if (gem != null)
            {
                float before = Shield();
                Touch(gem);
                Assert.True(Shield() > before);
            }
            ClearBelts();
        }
        float shield = Shield();
        Assert.True(shield > 0.95f);

        // Touching an asteroid weaker than the shield keeps the game going: it removes the
        // asteroid and lowers the shield.
        GameObject asteroid = Seen.Tagged("Asteroid").First(a => a.transform.localScale.x < 1.85f);
        Touch(asteroid);
        Assert.Equal("Game", Engine.sceneName);
        Assert.DoesNotContain(asteroid, Engine.sceneObjects);
        Assert.True(Shield() < shield);

        // Only one coin exists at a time. After it is taken, it comes back near the right edge,
        // between x = 690 and 700, after its frame.
        GameObject coin = Seen.Tagged("Coin").Single();
        Touch(coin);
        Assert.Equal("1", Seen.Text("Coins"));
        Assert.InRange(Seen.Tagged("Coin").Single().transform.position.x, 690, 700);
    }

    [Fact]
    public void LaserCostsTenCoinsAndDestroysTheNearestAsteroidAhead()
    {
        LiftOff();
        ClearBelts();
        // Each Touch steps one frame, taking the single coin once.
        for (int coins = 0; coins < 9; coins++)
        {
            Touch(Seen.Tagged("Coin").Single());
        }
        GameObject[] asteroids = Seen.Tagged("Asteroid").ToArray();
        // Ahead of the ship at x = -400: asteroids[0] at 0 is nearer than asteroids[1] at 300.
        asteroids[0].transform.position = new Vector2(0, 0);
        asteroids[1].transform.position = new Vector2(300, 0);
        // With 9 coins the laser is below its price of 10, so nothing is spent and nothing is
        // destroyed.
        Host.Laser();
        Assert.Equal("9", Seen.Text("Coins"));
        Assert.Contains(asteroids[0], Engine.sceneObjects);

        for (int coins = 9; coins < 20; coins++)
        {
            Touch(Seen.Tagged("Coin").Single());
        }
        Host.Laser();
        Assert.Equal("10", Seen.Text("Coins"));
        Assert.True(Seen.Get<LineRenderer>("Laser").enabled);
        Assert.DoesNotContain(asteroids[0], Engine.sceneObjects);
        Assert.Contains(asteroids[1], Engine.sceneObjects);

        // The swipe spends the remaining ten coins and removes the asteroid at x = 300 as well.
        Host.Swipe();
        Assert.Equal("0", Seen.Text("Coins"));
        Assert.DoesNotContain(asteroids[1], Engine.sceneObjects);
    }

    [Fact]
    public void FpsOverlayShowsFrameTimeAndRate()
    {
        Host.Wait(2);
        // 16.7 ms matches frames of a sixtieth of a second: 1000 / 60 ≈ 16.7.
        Assert.Equal("16.7 ms (60 fps)", Assert.Single(GUI.labels));
    }
}
