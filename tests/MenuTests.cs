/*
 * Walks the Menu and Tutorial scenes. The constructor clears PlayerPrefs, so the tutorial counts
 * as not done. Play then leads to the tutorial and stores where it was started from in "tutorial
 * type". The tutorial's five pages switch sprites and canvases, and reaching the last page stores
 * "tutorial complete". Its last page ends in the game when started from Play, and returns to the
 * menu through Back when started from the menu.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    public MenuTests()
    {
        PlayerPrefs.DeleteAll();
        Host.Open("Menu");
    }

    [Fact]
    public void MenuOpensTutorialShopAndGame()
    {
        Host.Click("Play");
        Assert.Equal("Tutorial", Engine.sceneName);
        Assert.Equal("play", PlayerPrefs.GetString("tutorial type"));

        Host.Open("Menu");
        Host.Click("Tutorial");
        Assert.Equal("Tutorial", Engine.sceneName);
        Assert.Equal("menu", PlayerPrefs.GetString("tutorial type"));

        Host.Open("Menu");
        Host.Click("Shop");
        Assert.Equal("Shop", Engine.sceneName);

        PlayerPrefs.SetString("tutorial complete", "yes");
        Host.Open("Menu");
        Host.Click("Play");
        Assert.Equal("Game", Engine.sceneName);
    }

    [Fact]
    public void TutorialFromPlayPagesThroughAndStartsTheGame()
    {
        Host.Click("Play");
        Assert.StartsWith("Tap and hold", Seen.Text("Description"));
        // Host.Click returns text such as "Next can't be pressed" instead of null when a button is
        // refused. So on the first page of the play tutorial neither Previous nor Back can be
        // used.
        Assert.NotNull(Host.Click("Previous"));
        Assert.NotNull(Host.Click("Back"));

        Host.Click("Next");
        Assert.Equal("2/5", Seen.Text("Page"));
        Assert.StartsWith("Blue gems", Seen.Text("Description"));
        Assert.False(Seen.Get<SpriteRenderer>("tut1").enabled);
        Assert.True(Seen.Get<Canvas>("tut3").enabled);
        Assert.True(Seen.Get<SpriteRenderer>("tut4").enabled);
        Host.Click("Previous");
        Assert.Equal("1/5", Seen.Text("Page"));
        Assert.True(Seen.Get<SpriteRenderer>("tut1").enabled);
        Assert.False(Seen.Get<Button>("Previous").interactable);

        // Four Next clicks go from page 1 to 5. The tutorial is marked done on reaching the last
        // page, before any tick is pressed.
        for (int page = 2; page <= 5; page++)
        {
            Host.Click("Next");
        }
        Assert.Equal("5/5", Seen.Text("Page"));
        Assert.StartsWith("At the end of a game", Seen.Text("Description"));
        Assert.True(Seen.Get<SpriteRenderer>("tut8").enabled);
        Assert.False(Seen.Get<SpriteRenderer>("tut7").enabled);
        Assert.Equal("tick", Seen.Get<Image>("Next").sprite.name);
        Assert.Equal("yes", PlayerPrefs.GetString("tutorial complete"));

        Host.Click("Previous");
        Assert.Equal("4/5", Seen.Text("Page"));
        Assert.Equal("next", Seen.Get<Image>("Next").sprite.name);
        // The first Next returns to page 5; the second presses the tick, which opens the game for
        // a tutorial started from Play.
        Host.Click("Next");
        Host.Click("Next");
        Assert.Equal("Game", Engine.sceneName);
    }

    [Fact]
    public void TutorialFromMenuStopsOnTheLastPageAndGoesBack()
    {
        Host.Click("Tutorial");
        Assert.True(Seen.Get<Image>("Back").enabled);
        for (int page = 2; page <= 5; page++)
        {
            Host.Click("Next");
        }
        Assert.Equal("5/5", Seen.Text("Page"));
        Assert.Equal("yes", PlayerPrefs.GetString("tutorial complete"));
        // A tutorial started from the menu has no way forward from its last page; only Back leaves
        // it.
        Assert.Equal("Next can't be pressed", Host.Click("Next"));

        Host.Click("Previous");
        Assert.True(Seen.Get<Button>("Next").interactable);
        Host.Click("Back");
        Assert.Equal("Menu", Engine.sceneName);
    }
}
