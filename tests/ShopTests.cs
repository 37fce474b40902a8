/*
 * Drives the Shop and Buy scenes from stored gems and ship prefs. Ship 0 (Grey) is owned from the
 * first visit, and locked ships show a lock and their price. Clicking a locked ship opens Buy only
 * when the stored gems reach its price. Accept spends the gems and marks the ship owned in
 * "<index> ship state"; Decline changes nothing. Clicking an owned ship selects it through "ship
 * selected" and moves the animation to it.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    public ShopTests()
    {
        PlayerPrefs.DeleteAll();
    }

    [Fact]
    public void FirstVisitOwnsGreyLocksTheRestAndBuysAndSelectsShips()
    {
        PlayerPrefs.SetInt("gemcoins", 19);
        Host.Open("Menu");
        Host.Click("Shop");
        Assert.Equal("19", Seen.Text("Gems"));
        Assert.True(Seen.Get<Animator>("Grey").enabled);
        Assert.False(Seen.Get<SpriteRenderer>("Grey Lock").enabled);
        // A locked ship is drawn at alpha 0.4.
        Assert.Equal(0.4f, Seen.Get<Image>("Yellow").color.a);
        Assert.True(Seen.Get<SpriteRenderer>("Yellow Lock").enabled);
        Assert.True(Seen.Get<Text>("Yellow Lock").enabled);
        Assert.Equal("20", Seen.Text("Yellow Lock"));
        // With 19 gems against a price of 20, the click leaves the scene unchanged.
        Host.Click("Yellow");
        Assert.Equal("Shop", Engine.sceneName);

        // Gems equal to the price pay for the ship.
        PlayerPrefs.SetInt("gemcoins", 20);
        Host.Open("Shop");
        Host.Click("Yellow");
        Assert.Equal("Buy", Engine.sceneName);
        Host.Click("Accept");
        Assert.Equal("Shop", Engine.sceneName);
        Assert.Equal("0", Seen.Text("Gems"));
        // 1 marks a ship as owned; a declined ship stays at 0.
        Assert.Equal(1, PlayerPrefs.GetInt("1 ship state"));
        Assert.False(Seen.Get<SpriteRenderer>("Yellow Lock").enabled);

        Host.Click("Yellow");
        Assert.True(Seen.Get<Animator>("Yellow").enabled);
        Assert.False(Seen.Get<Animator>("Grey").enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("ship selected"));
        Assert.Equal(1, PlayerPrefs.GetInt("0 ship state"));
        Host.Click("Home");
        Assert.Equal("Menu", Engine.sceneName);
    }

    [Fact]
    public void BuyShowsTheShipAndDeclineLeavesItLocked()
    {
        PlayerPrefs.SetInt("gemcoins", 60);
        // Index 2 is the red ship, priced at 50.
        PlayerPrefs.SetInt("ship buying", 2);
        Host.Open("Buy");
        Assert.Equal("red ship", Seen.Get<SpriteRenderer>("Ship").sprite.name);
        Assert.Equal("50", Seen.Text("Price"));
        Assert.Equal("60", Seen.Text("Gems"));

        Host.Click("Decline");
        Assert.Equal("Shop", Engine.sceneName);
        Assert.Equal("60", Seen.Text("Gems"));
        Assert.Equal(0, PlayerPrefs.GetInt("2 ship state"));
    }
}
