/*
 * Runs one game session. Nothing moves until the first tap or key press. After that, each frame
 * scrolls the background, applies hold-to-climb movement, and moves both belts and the coin. It
 * also reads swipes and right-clicks to fire the laser, and builds a new belt once the current one
 * has passed. `belt` is the newest wave and `belt2` the one before it; Update removes `belt2`'s
 * members as they leave. Asteroid hits subtract their power from health, and gems add theirs. When
 * a hit's power is not below health, or the ship leaves the screen vertically, `gameState` becomes
 * 1. That state saves the results to PlayerPrefs and loads "Game Over".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Ball : MonoBehaviour
{
    public GameObject asteroidMaster;
    public GameObject gemMaster;
    public GameObject coinMaster;
    public Slider slider;
    public Image sliderFill;
    public GameObject background;
    /// <summary>
    /// Vertical acceleration used by Movement, in units per second per second. It rises by 70 at
    /// each score checkpoint.
    /// </summary>
    public float fallingSpeed = 1750f;
    private bool liftOff;
    private float speed;
    private float y;

    public GameObject laserObject;
    private LineRenderer laser;

    /// <summary>
    /// Endpoints for the health slider colour. Belt uses the same pair to tint asteroids by power.
    /// </summary>
    Color red = new Color(0.7490196f, 0.35686275f, 0.35686275f);
    Color yellow = new Color(0.99215686f, 1, 0.5294118f);

    /// <summary>
    /// 0 covers both waiting for lift-off and play; 1 saves the results and leaves the scene on the
    /// next Update.
    /// </summary>
    private int gameState;
    private const int Player_Start_Health = 0;
    private int health;
    private const int Max_Health = 100;
    /// <summary>
    /// `belt` is the wave still arriving; `belt2` is the previous wave, kept until its last member
    /// scrolls off.
    /// </summary>
    private Belt belt;
    private Belt belt2;
    private Coin coin;


    public ParticleSystem asteroidParticles;
    public ParticleSystem gemParticles;
    public ParticleSystem coinParticles;

    private int score;
    private int coinCount;

    public Text scoreText;
    public Text coinText;

    private bool timerWaiting;

    /// <summary>
    /// Recomputed from zero by CheckBelts every frame. It counts gap members plus members already
    /// left of x 0.
    /// </summary>
    public int asteroidsClear;

    //skins are used for asteroids.
    public Sprite[] skins = new Sprite[5];

    public ParticleSystem shipTrail;
    public ParticleSystem[] shipTrails = new ParticleSystem[6];
    public Sprite[] ships = new Sprite[6];

    /// <summary>
    /// Once score passes this value, CheckBelts raises the difficulty and moves the threshold up by
    /// 100.
    /// </summary>
    public int scoreCheckmark = 100;

    /// <summary>
    /// Both bounds are negative, i.e. leftward speeds passed to Belt and Coin. They grow more
    /// negative at each checkpoint.
    /// </summary>
    public float speedLower = -350f;
    public float speedHigher = -500f;

    /// <summary>
    /// Seconds a touch has been held. It only advances on frames with a touch, and resets when the
    /// touch ends.
    /// </summary>
    public float swipeTimer;
    private bool swipeTimerActive;
    private Vector2 swipeStartPos;
    private Vector2 swipeEndPos;

    private bool laserActive;
    private Vector2 laserTarget;

    /// <summary>
    /// The stored play time plus this run's `advertTimer` is saved at game over. The end scene
    /// shows an advert once that total exceeds 120 seconds.
    /// </summary>
    private float currentAdvertTime;
    private float advertTimer;
    // Start is called before the first frame update

    void Start()
    {

        currentAdvertTime = PlayerPrefs.GetFloat("adverttime");

        laser = laserObject.GetComponent<LineRenderer>();
        // The first wave is always built as a "gap" belt, so one of its members is an empty slot.
        belt = new Belt("gap", speedLower, speedHigher);
        Spawn(belt);
        coin = new Coin(speedLower, speedHigher);
        CoinSpawn();
        // Stores ship 0 when no ship has been chosen yet, so the array lookups below always get an
        // index.
        if (PlayerPrefs.HasKey("ship selected"))
        {

        }
        else
        {
            PlayerPrefs.SetInt("ship selected", 0);
        }
        GetComponent<SpriteRenderer>().sprite = ships[PlayerPrefs.GetInt("ship selected")];
        shipTrail = Instantiate(shipTrails[PlayerPrefs.GetInt("ship selected")]);
        // Parenting the trail to the ship makes it follow the ship's movement.
        shipTrail.transform.SetParent(transform);
        shipTrail.transform.position = transform.position;
        // Syncs the slider with the starting health before the first frame.
        ShipColour();

    }

    // Update is called once per frame
    void Update()
    {

        switch (gameState)
        {
            case 0:
                if (liftOff == false)
                {
                    // The first touch or key press only starts the run; Movement then sees held
                    // input from the next frame on.
                    if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) || Input.anyKeyDown)
                    {
                        liftOff = true;
                    }
                }
                else
                {
                    // Only time after lift-off counts toward the advert total.
                    advertTimer += Time.deltaTime;
                    BackgroundMove();
                    Movement();
                    belt.Move();
                    coin.Move();
                    CheckCoin();
                    SwipeCheck();
                    if (Input.GetKeyDown(KeyCode.Mouse1))
                    {
                        TargetLaser();
                    }
                    if (laserActive)
                    {
                        ShootLaser();
                    }
                    // `timerWaiting` keeps at most one Timer coroutine pending. Timer clears the
                    // flag after adding score, so score ticks once per second.
                    if (timerWaiting == false)
                    {
                        StartCoroutine(Timer());
                        timerWaiting = true;
                    }
                    // Walks backwards so that removing an entry does not skip the next one. Gap
                    // entries have no object and are dropped at once; real ones are destroyed
                    // after passing x -690.
                    if (belt2 != null && belt2.asteroids.Count > 0)
                    {
                        belt2.Move();
                        for (int i = belt2.asteroids.Count - 1; i >= 0; i--)
                        {
                            if (belt2.asteroids[i].type != "gap")
                            {
                                if (belt2.asteroids[i].asteroid.transform.localPosition.x < -690)
                                {
                                    Destroy(belt2.asteroids[i].asteroid);
                                    belt2.asteroids.Remove(belt2.asteroids[i]);
                                }
                            }
                            else if (belt2.asteroids[i].type == "gap")
                            {
                                belt2.asteroids.Remove(belt2.asteroids[i]);
                            }
                        }
                    }
                    CheckBelts();
                }
                break;
            case 1:
                // Writes the results read by the end scene: play time for the advert check, plus
                // score and coins for conversion into gem coins.
                PlayerPrefs.SetFloat("adverttime" , currentAdvertTime + advertTimer);
                PlayerPrefs.SetInt("score" , score);
                PlayerPrefs.SetInt("coins",coinCount);
                if (score > PlayerPrefs.GetInt("highscore"))
                {
                    PlayerPrefs.SetInt("highscore", score);
                }
                SceneManager.LoadScene("Game Over");
                break;
            default:
                break;


        }


    }
    /// <summary>
    /// Scrolls the background at a seventh of `speedLower`; for example, -350 gives -50 units per
    /// second. Past x -4320 it jumps back to 1080 and keeps moving.
    /// </summary>
    void BackgroundMove()
    {
        if (background.transform.position.x >= -4320)
        {
            background.transform.position = new Vector2(background.transform.position.x + ((speedLower / 7) * Time.deltaTime), 0);
        }
        else
        {
            background.transform.position = new Vector2(1080, 0);
            background.transform.position = new Vector2(background.transform.position.x + ((speedLower / 7) * Time.deltaTime), 0);
        }
    }

    /// <summary>
    /// A right swipe fires the laser if it lasts under 0.5 seconds and covers more than an eighth
    /// of the screen width (over 135 pixels on a 1080-wide screen).
    /// </summary>
    void SwipeCheck()
    {
        if (Input.touchCount > 0)
        {

            if (swipeTimerActive == true)
            {
                swipeTimer += Time.deltaTime;
            }

            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                swipeTimerActive = true;
                swipeStartPos = Input.GetTouch(0).position;
            }
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                swipeTimerActive = false;
                swipeEndPos = Input.GetTouch(0).position;

                float swipeDistance = Vector2.Distance(swipeStartPos, swipeEndPos);

                if (swipeTimer < 0.5f && swipeDistance > Screen.width / 8f )
                {
                    // Only the end point's x decides direction; leftward or vertical swipes do
                    // nothing.
                    if (swipeEndPos.x > swipeStartPos.x)
                    {
                        TargetLaser();
                    }
                }
                swipeTimer = 0;

            }

        }


    }

    /// <summary>
    /// Redraws the line from the ship's current position to the fixed target point every frame
    /// while the shot is visible.
    /// </summary>
    void ShootLaser()
    {
        laser.SetPosition(0, transform.position);
        laser.SetPosition(1, laserTarget);
    }

    /// <summary>
    /// Costs 10 coins; with fewer, nothing happens. Scans normal members of both belts whose
    /// estimated left edge is still right of the ship's x of -400. The measure is centre distance
    /// minus an estimated radius of 10 × size + 100; size 5 gives 150. The closest member under 900
    /// is destroyed.
    /// </summary>
    void TargetLaser()
    {
        if (coinCount < 10)
        {
            return;
        }
        Asteroid target = null;
        float shortestDistance = 900;
        // Records which list holds the target, so it is removed from the right belt.
        bool isBeltOne = false;
        for (int i = 0; i < belt.asteroids.Count; i++)
        {
            if (belt.asteroids[i].type == "normal")
            {
                if (belt.asteroids[i].asteroid.transform.position.x - (10 * belt.asteroids[i].size + 100) > -400)
                {


                    float dist = Vector2.Distance(transform.position, belt.asteroids[i].asteroid.transform.position) - (10 * belt.asteroids[i].size + 100);

                    if (dist < shortestDistance)
                    {
                        shortestDistance = dist;
                        target = belt.asteroids[i];
                        isBeltOne = true;
                    }
                }
            }
        }

        for (int i = 0; i < belt2.asteroids.Count; i++)
        {
            if (belt2.asteroids[i].type == "normal")
            {
                if (belt2.asteroids[i].asteroid.transform.position.x - (10 * belt2.asteroids[i].size + 100) > -400)
                {

                    float dist = Vector2.Distance(transform.position, belt2.asteroids[i].asteroid.transform.position) - (10 * belt2.asteroids[i].size + 100);

                    if (dist < shortestDistance)
                    {
                        shortestDistance = dist;
                        target = belt2.asteroids[i];
                        isBeltOne = false;
                    }
                }
            }
        }
        // A hit shows the beam for 0.1 seconds through FireLaser, takes the coins, bursts
        // particles tinted like the asteroid, and removes the asteroid.
        if (target != null)
        {

            laserActive = true;
            laserTarget = target.asteroid.transform.position;
            StartCoroutine(FireLaser());
            laser.enabled = true;
            coinCount -= 10;
            coinText.text = coinCount.ToString();
            ParticleSystem broken = Instantiate(asteroidParticles, target.asteroid.transform.position, asteroidParticles.transform.rotation);
            broken.startColor = target.colour;
            ParticleSystem.ShapeModule shape = broken.shape;
            // The burst area grows with asteroid size: size 9 gives radius 19.
            shape.radius = 10 + target.size;
            Destroy(broken.gameObject, 3);
            Destroy(target.asteroid);

            if (isBeltOne)
            {
                belt.asteroids.Remove(target);
            }
            else
            {
                belt2.asteroids.Remove(target);
            }
        }


    }

    IEnumerator FireLaser()
    {

        yield return new WaitForSeconds(0.1f);
        laser.enabled = false;
        laserActive = false;
    }

    /// <summary>
    /// Holding any input accelerates upward; releasing accelerates downward. Acceleration doubles
    /// while the current velocity still points the other way, so reversals are quicker. At 1750 and
    /// 60 fps, pressing while falling adds about 58 units per second each frame.
    /// </summary>
    void Movement()
    {

        if (Input.touchCount > 0 || Input.anyKey)
        {
            if (speed < 0)
            {
                speed += fallingSpeed * 2 * Time.deltaTime;
            }
            else
            {
                speed += fallingSpeed * Time.deltaTime;
            }

        }
        else
        {
            if (speed > 0)
            {
                speed -= fallingSpeed * 2 * Time.deltaTime;
            }
            else
            {
                speed -= fallingSpeed * Time.deltaTime;
            }
        }
        y = gameObject.transform.localPosition.y;
        y += speed * Time.deltaTime;
        // The ship's x stays pinned at -400; only y changes.
        gameObject.transform.localPosition = new Vector2(-400, y);
        OffScreen();
    }

    /// <summary>
    /// Creates scene objects for normal and gem members; gaps get none. It then lays the belt out,
    /// so PositionAsteroids can set the objects' positions.
    /// </summary>
    void Spawn(Belt spawnBelt)
    {

        foreach (Asteroid asteroid in spawnBelt.asteroids)
        {
            if (asteroid.type == "normal")
            {
                // The int overload excludes 5, so this picks one of the five skins.
                int randomSkin = Random.Range(0, 5);
                asteroid.asteroid = Instantiate(asteroidMaster);
                // Scale is 1 + size/10; size 5 gives 1.5.
                asteroid.asteroid.transform.localScale = new Vector2(asteroid.size * 0.1f + 1, asteroid.size * 0.1f + 1);
                asteroid.asteroid.GetComponent<SpriteRenderer>().sprite = skins[randomSkin];
                asteroid.asteroid.GetComponent<SpriteRenderer>().color = asteroid.colour;
            }
            else if (asteroid.type == "gem")
            {
                asteroid.asteroid = Instantiate(gemMaster);
            }

        }
        spawnBelt.PositionAsteroids();
    }

    /// <summary>
    /// Empties the belt from the front, destroying the objects of non-gap members.
    /// </summary>
    void DestroyAsteroids(Belt pBelt)
    {
        while (pBelt.asteroids.Count > 0)
        {
            if (pBelt.asteroids[0].type != "gap")
            {
                Destroy(pBelt.asteroids[0].asteroid);
                pBelt.asteroids.Remove(pBelt.asteroids[0]);
            }
            else
            {
                pBelt.asteroids.Remove(pBelt.asteroids[0]);
            }
        }

    }

    /// <summary>
    /// Dispatches by the tag of the object touched. Asteroid and gem handlers search the belts to
    /// find the member that owns the collider.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {

        if (collision.gameObject.tag == "Asteroid")
        {
            AsteroidCollision(belt, collision);
            if (belt2 != null && belt2.asteroids.Count > 0)
            {
                AsteroidCollision(belt2, collision);
            }
        }
        else if (collision.gameObject.tag == "Gem")
        {
            GemCollision(belt, collision);
            GemCollision(belt2, collision);
        }
        else if (collision.gameObject.tag == "Coin")
        {
            // Replaces the collected coin with a new one at a new speed and height, and adds one
            // coin.
            ParticleSystem broken = Instantiate(coinParticles, coin.mCoin.transform.localPosition, coinParticles.transform.rotation);
            Destroy(broken.gameObject, 0.5f);
            Destroy(coin.mCoin);
            coin = new Coin(speedLower, speedHigher);
            CoinSpawn();
            coinCount += 1;
            coinText.text = coinCount.ToString();
        }

    }

    /// <summary>
    /// Health 0 shows yellow and 100 shows red, with the slider filled in proportion.
    /// </summary>
    void ShipColour()
    {

        sliderFill.color = Color.Lerp(yellow, red, health / 100f);
        slider.value = health / 100f;
    }
    /// <summary>
    /// Leaving past y ±960 ends the run, the same as a fatal hit.
    /// </summary>
    void OffScreen()
    {
        if (transform.localPosition.y > 960 || transform.localPosition.y < -960)
        {
            gameState = 1;
        }
    }

    /// <summary>
    /// When every member of `belt` is a gap or left of x 0, and `belt2` is empty or absent, `belt`
    /// becomes `belt2` and a new wave is built. For example, at score 110 with checkmark 100:
    /// checkmark becomes 200, `fallingSpeed` rises by 70, and the bounds move to -365 and -525.
    /// </summary>
    void CheckBelts()
    {

        asteroidsClear = 0;
        foreach (Asteroid x in belt.asteroids)
        {
            if (x.type == "gap")
            {
                asteroidsClear += 1;
                continue;
            }
            if (x.asteroid.transform.localPosition.x < 0)
            {
                asteroidsClear += 1;
            }
        }
        if (asteroidsClear == belt.asteroids.Count)
        {
            if (belt2 == null || belt2.asteroids.Count == 0)
            {

                if (score > scoreCheckmark)
                {
                    scoreCheckmark += 100;
                    fallingSpeed += 70;
                    speedLower -= 15;
                    speedHigher -= 25;
                }

                belt2 = belt;
                belt = new Belt(WaveCalculator(), speedLower, speedHigher);
                Spawn(belt);

            }
        }

    }

    /// <summary>
    /// A coin that passes x -700 uncollected is replaced.
    /// </summary>
    void CheckCoin()
    {
        if (coin.mCoin.transform.localPosition.x < -700)
        {
            Destroy(coin.mCoin);
            coin = new Coin(speedLower, speedHigher);
            CoinSpawn();
        }
    }

    /// <summary>
    /// Picks the special member for the next wave. Above 95 health it is always "normal". Between
    /// 50 and 95, values 1 to health/4 - 1 give "normal"; at 80 that is 19%. Otherwise a second
    /// roll of 1 to (100 - health/2) - 1 gives "gem"; at 80 that is 59%, and any other roll gives
    /// "gap".
    /// </summary>
    string WaveCalculator()
    {
        if (health > 50 && health < 95)
        {
            int chancesOfSpawn = Random.Range(0, 100);
            if (chancesOfSpawn > 0 && chancesOfSpawn < health / 4)
            {
                return "normal";
            }

        }
        else if (health > 95)
        {
            return "normal";
        }
        int chancesOfSpawnGem = Random.Range(0, 100);
        int chancesOfSpawnGemSplit = 100 - health / 2;
        if (chancesOfSpawnGem > 0 && chancesOfSpawnGem < chancesOfSpawnGemSplit)
        {
            return "gem";
        }


        return "gap";
    }

    /// <summary>
    /// If the asteroid's power is below health, it is subtracted and the asteroid destroyed;
    /// otherwise the run ends. The break is required because removing from the list while the
    /// foreach continues would throw.
    /// </summary>
    void AsteroidCollision(Belt pBelt, Collider2D collision)
    {
        foreach (Asteroid asteroid in pBelt.asteroids)
        {

            if (collision.gameObject == asteroid.asteroid)
            {

                if (asteroid.power < health)
                {
                    health = health - asteroid.power;
                    ParticleSystem broken = Instantiate(asteroidParticles, asteroid.asteroid.transform.position, asteroidParticles.transform.rotation);
                    broken.startColor = asteroid.colour;
                    ParticleSystem.ShapeModule shape = broken.shape;
                    shape.radius = 10 + asteroid.size;
                    Destroy(broken.gameObject, 3);
                    // Hides the asteroid at once, because Destroy only takes effect at the end of
                    // the frame.
                    asteroid.asteroid.SetActive(false);
                    ShipColour();
                    Destroy(asteroid.asteroid);
                    pBelt.asteroids.Remove(asteroid);
                }
                else
                {
                    gameState = 1;
                }
                break;
            }
        }
    }

    /// <summary>
    /// Adds the gem's power to health, capped at `Max_Health`. The gem is removed either way. The
    /// break is needed because the list was just changed.
    /// </summary>
    void GemCollision(Belt pBelt, Collider2D collision)
    {

        foreach (Asteroid asteroid in pBelt.asteroids)
        {

            if (collision.gameObject == asteroid.asteroid)
            {

                ParticleSystem broken = Instantiate(gemParticles, asteroid.asteroid.transform.position, gemParticles.transform.rotation);
                Destroy(broken.gameObject, 0.5f);
                if (health < Max_Health)
                {
                    health += asteroid.power;
                    if (health > Max_Health)
                    {
                        health = Max_Health;
                    }
                    Destroy(asteroid.asteroid);
                    pBelt.asteroids.Remove(asteroid);
                    ShipColour();
                }
                else
                {
                    Destroy(asteroid.asteroid);
                    pBelt.asteroids.Remove(asteroid);
                }
                break;


            }
        }

    }

    void CoinSpawn()
    {
        // The Coin must already exist and get its object before Position is called, because
        // Position moves `mCoin`.
        coin.mCoin = Instantiate(coinMaster);
        coin.Position();
    }

    IEnumerator Timer()
    {

        yield return new WaitForSeconds(1);
        // Integer division: health 45 adds 10 + 4 = 14 per second.
        score = score + 10 + health / 10;
        scoreText.text = score.ToString();
        timerWaiting = false;
    }
}
