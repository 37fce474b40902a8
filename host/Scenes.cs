// The game's six scenes, built in code in place of Unity's scene files: each builder makes the
// objects that its scripts' public fields name, wires them, and sets the starting state. The art
// is missing: each sprite is a blank placeholder named after what it shows.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder runs inside Engine.LoadScene, after the old scene's objects are cleared, so each
/// new GameObject it makes lands in the new scene.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The order here is shared by ShipSprites, the trails, the shop's buttons and its click
    /// handlers, which are matched by index: index 2 is "Red", with sprite "red ship" and "Red
    /// Trail".
    /// </summary>
    static readonly string[] shipNames = { "Grey", "Yellow", "Red", "Green", "Purple", "Rainbow" };

    /// <summary>
    /// The names must match those passed to Host.Open or SceneManager.LoadScene. Engine.LoadScene
    /// looks the builder up with the dictionary's indexer, which throws on an unregistered name.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("Menu", MenuScene);
        Engine.RegisterScene("Tutorial", TutorialScene);
        Engine.RegisterScene("Game", GameScene);
        Engine.RegisterScene("Game Over", GameOverScene);
        Engine.RegisterScene("Shop", ShopScene);
        Engine.RegisterScene("Buy", BuyScene);
    }

    static void MenuScene()
    {
        menu script = new GameObject("Menu").AddComponent<menu>();
        // The object names are the ones typed after "click", since Host.Click finds buttons with
        // GameObject.Find.
        MakeButton("Play", script.PlayClick);
        MakeButton("Shop", script.ShopClick);
        MakeButton("Tutorial", script.TutorialClick);
    }

    static void TutorialScene()
    {
        Tutorial script = new GameObject("Tutorial").AddComponent<Tutorial>();
        script.descriptionText = MakeText("Description", "");
        script.descriptionCountText = MakeText("Page", "1/5");
        script.tick = new Sprite("tick");
        script.next = new Sprite("next");
        script.nextButton = MakeButton("Next", script.NextButtonClick);
        script.nextButton.GetComponent<Image>().sprite = script.next;
        script.previousButton = MakeButton("Previous", script.PreviousButtonClick);
        // Previous can't be used yet, and Back's Image is off. Host.Click refuses either one on
        // the scene's first frame.
        script.previousButton.interactable = false;
        script.backButton = MakeButton("Back", script.BackButtonClick);
        script.backButton.GetComponent<Image>().enabled = false;
        script.tut1 = MakeSprite("tut1", "tutorial image 1");
        script.tut2 = MakeSprite("tut2", "tutorial image 2");
        // This page is a Canvas rather than a sprite, so Show reports it as "Canvas on".
        script.tut3 = new GameObject("tut3");
        script.tut3.AddComponent<Canvas>();
        script.tut4 = MakeSprite("tut4", "tutorial image 4");
        script.tut5 = MakeSprite("tut5", "tutorial image 5");
        script.tut6 = MakeSprite("tut6", "tutorial image 6");
        script.tut7 = MakeSprite("tut7", "tutorial image 7");
        script.tut8 = MakeSprite("tut8", "tutorial image 8");
    }

    static void GameScene()
    {
        GameObject ship = MakeSprite("Ship", null);
        ship.transform.position = new Vector2(-400, 0);
        // At x scale 1 this radius of 60 and an asteroid's 100 make a contact once the centres are
        // closer than 160.
        ship.AddComponent<Collider2D>().radius = 60;
        Ball ball = ship.AddComponent<Ball>();
        // Prefabs are out of the scene, so only their copies made by Instantiate update and
        // collide.
        ball.asteroidMaster = MakePrefab("Asteroid", 100);
        ball.gemMaster = MakePrefab("Gem", 50);
        ball.coinMaster = MakePrefab("Coin", 50);
        ball.asteroidParticles = Prefab<ParticleSystem>("Asteroid Particles");
        ball.gemParticles = Prefab<ParticleSystem>("Gem Particles");
        ball.coinParticles = Prefab<ParticleSystem>("Coin Particles");
        ball.shipTrails = shipNames.Select(n => Prefab<ParticleSystem>(n + " Trail")).ToArray();
        ball.ships = ShipSprites();
        // Range(1, 5) yields 1 to 5, so this makes "asteroid 1" to "asteroid 5".
        ball.skins = Enumerable.Range(1, 5).Select(n => new Sprite("asteroid " + n)).ToArray();
        GameObject laser = new GameObject("Laser");
        // The laser's line starts off.
        laser.AddComponent<LineRenderer>().enabled = false;
        ball.laserObject = laser;
        ball.background = MakeSprite("Background", "background");
        ball.slider = new GameObject("Shield").AddComponent<Slider>();
        ball.sliderFill = new GameObject("Shield Fill").AddComponent<Image>();
        ball.scoreText = MakeText("Score", "0");
        ball.coinText = MakeText("Coins", "0");
        new GameObject("FPS").AddComponent<fps>();
    }

    static void GameOverScene()
    {
        end script = new GameObject("Game Over").AddComponent<end>();
        script.scoreText = MakeText("Score", "");
        script.highScoreText = MakeText("High Score", "");
        script.gemCoinText = MakeText("Gems", "");
        script.coinText = MakeText("Coins", "");
        script.animatedGemCoin = Prefab<SpriteRenderer>("Gem From Score").gameObject;
        script.animatedGemCoinFromCoin = Prefab<SpriteRenderer>("Gem From Coins").gameObject;
        script.retryButton = MakeButton("Retry", script.RetryClick);
        script.homeButton = MakeButton("Home", script.HomeClick);
    }

    static void ShopScene()
    {
        Shop script = new GameObject("Shop").AddComponent<Shop>();
        script.gemCoinText = MakeText("Gems", "");
        // This order must match shipNames, because clicks[i] is wired to the button for
        // shipNames[i].
        Action[] clicks = { script.GreyShipClick, script.YellowShipClick, script.RedShipClick, script.GreenShipClick, script.PurpleShipClick, script.RainbowShipClick };
        Sprite[] sprites = ShipSprites();
        for (int i = 0; i < shipNames.Length; i++)
        {
            Button ship = MakeButton(shipNames[i], clicks[i]);
            ship.GetComponent<Image>().sprite = sprites[i];
            // The Animator, the padlock's SpriteRenderer and its Text all start off, and Show
            // prints each as "off".
            ship.gameObject.AddComponent<Animator>().enabled = false;
            GameObject padlock = MakeSprite(shipNames[i] + " Lock", "lock");
            // Parenting puts the lock in the ship's children, where GetComponentInChildren,
            // Instantiate and TakeOut reach it.
            padlock.transform.SetParent(ship.transform);
            padlock.GetComponent<SpriteRenderer>().enabled = false;
            padlock.AddComponent<Text>().enabled = false;
            script.ships.Add(ship.gameObject);
        }
        // Home's handler comes from a menu script on a separate object named "Menu".
        MakeButton("Home", new GameObject("Menu").AddComponent<menu>().HomeClick);
    }

    static void BuyScene()
    {
        Buy script = new GameObject("Buy").AddComponent<Buy>();
        script.ship = MakeSprite("Ship", null);
        script.gemCoinsText = MakeText("Gems", "");
        script.shipPriceText = MakeText("Price", "");
        script.skins = ShipSprites();
        MakeButton("Accept", script.AcceptClick);
        MakeButton("Decline", script.DeclineClick);
    }

    /// <summary>
    /// Each call makes new Sprite objects, with lower-case names such as "grey ship".
    /// </summary>
    static Sprite[] ShipSprites()
    {
        return shipNames.Select(n => new Sprite(n.ToLower() + " ship")).ToArray();
    }

    static Text MakeText(string name, string text)
    {
        Text label = new GameObject(name).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Button MakeButton(string name, Action click)
    {
        GameObject gameObject = new GameObject(name);
        // The Image comes before the Button, and Host.Click needs an enabled Image to accept a
        // press.
        gameObject.AddComponent<Image>();
        Button button = gameObject.AddComponent<Button>();
        button.onClick.AddListener(click);
        return button;
    }

    static GameObject MakeSprite(string name, string sprite)
    {
        GameObject gameObject = new GameObject(name);
        // A null name leaves the renderer with no sprite, and Show then prints an empty sprite
        // name.
        gameObject.AddComponent<SpriteRenderer>().sprite = sprite == null ? null : new Sprite(sprite);
        return gameObject;
    }

    /// <summary>
    /// An asteroid, gem or coin, tagged with its name, with a placeholder sprite and a circle of
    /// this radius.
    /// </summary>
    static GameObject MakePrefab(string tag, float radius)
    {
        // The tag equals the name, such as "Asteroid". The sprite takes the lower-case form,
        // "asteroid".
        GameObject prefab = Prefab<Collider2D>(tag).gameObject;
        prefab.tag = tag;
        prefab.GetComponent<Collider2D>().radius = radius;
        prefab.AddComponent<SpriteRenderer>().sprite = new Sprite(tag.ToLower());
        return prefab;
    }

    /// <summary>
    /// An object out of the scene, which scripts only instantiate.
    /// </summary>
    static T Prefab<T>(string name) where T : Component, new()
    {
        GameObject prefab = new GameObject(name);
        // The constructor has already added the object to the scene, so it is taken out straight
        // away; the component is added afterwards.
        Engine.TakeOut(prefab);
        return prefab.AddComponent<T>();
    }
}
