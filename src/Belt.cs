/*
 * Builds one wave of asteroids stacked vertically. A 100-unit size budget is used up by random
 * members until 30 or less remains. Depending on the belt type, one random member becomes a gap or
 * a gem. The leftover budget becomes equal spacing. Ball.Spawn creates the scene objects and then
 * calls PositionAsteroids; after that, Move advances the members each frame.
 */
using UnityEngine;
using System.Collections.Generic;
public class Belt
{
    public List<Asteroid> asteroids = new List<Asteroid>();
    public int asteroidCount;
    private string type;
    Color red = new Color(0.7490196f, 0.35686275f, 0.35686275f);
    Color yellow = new Color(0.99215686f, 1, 0.5294118f);
    private float gap;
    /// <summary>
    /// 960/50 = 19.2 screen units per size unit, so the 100-unit budget spans y 960 to -960.
    /// </summary>
    private float point = 960f / 50f;

    public Belt(string pType, float speedLower, float speedHigher)
    {

        float size = 100;
        asteroidCount = 0;
        type = pType;
        gap = 0;
        // Each member uses size + 10 units. For sizes 5, 9, 3 and 6, the budget falls 100 → 85 →
        // 66 → 53 → 37 and continues. The loop always runs at least once, so the list is never
        // empty.
        while (size > 30)
        {


            int randomSize = Random.Range(1, 10);
            // Power runs from 10 × size to 10 × size + 9; size 4 gives 40 to 49. Tint goes from
            // yellow toward red as power rises.
            int randomPower = Random.Range(randomSize * 10, randomSize * 10 + 10);
            Color randomColour = Color.Lerp(yellow, red, randomPower / 100f);
            string randomType = "normal";
            float speedDifference = (speedHigher - speedLower) / 10;
            // With bounds -350 and -500, the step is -15, so size 1 moves at -485 and size 9 at
            // -365: larger asteroids are slower.
            float speedValue = speedHigher - (speedDifference * randomSize);
            // The int overload gives whole spin rates from 5 to 49 degrees per second.
            float randomRotation = Random.Range(5, 50);
            Asteroid asteroid = new Asteroid(randomSize, randomPower, randomColour, randomType, speedValue, randomRotation);
            asteroids.Add(asteroid);
            asteroidCount++;
            size -= (randomSize +10);




        }

        int RandomAsteroid = Random.Range(0, asteroids.Count);
        if (type == "gap")
        {
            asteroids[RandomAsteroid].type = "gap";
        }
        else if (type == "gem")
        {
            asteroids[RandomAsteroid].type = "gem";
            // A gem's power is what it heals, from 10 to 24.
            asteroids[RandomAsteroid].power = Random.Range(10, 25);
        }
        // The leftover budget is split into count + 1 equal spaces: above, between and below the
        // members.
        gap = size / (asteroidCount + 1);
    }

    /// <summary>
    /// Walks down from y 960. Each member takes a space, then half its height, then its centre,
    /// then the other half. Gap members keep their room but get no object, which leaves a hole. A
    /// random x between 750 and 1800 staggers when the members enter from the right.
    /// </summary>
    public void PositionAsteroids()
    {
        float position = 960;
        position -= gap * point;

        foreach (Asteroid x in asteroids)
        {
            position -= (x.size + 10f) / 2f * point;
            if (x.type != "gap")
            {
                float randomWidth = Random.Range(750f, 1800f);
                x.asteroid.transform.localPosition = new Vector2(randomWidth, position);
            }
            position -= (x.size + 10f) / 2f * point;
            position -= gap * point;
        }
    }

    public void Move()
    {
        foreach(Asteroid x in asteroids)
        {
            if (x.type != "gap")
            {
                if (x.asteroid != null)
                {
                    // Shifts the member left by its own speed each frame. Null checks skip objects
                    // already destroyed by hits or the laser.
                    x.asteroid.transform.localPosition = new Vector3(x.asteroid.transform.position.x + x.speed * Time.deltaTime, x.asteroid.transform.position.y, 0);

                }
            }
            if (x.type == "normal")
            {
                if (x.asteroid != null)
                {
                    x.asteroid.transform.Rotate(0, 0, x.rotation * Time.deltaTime);
                }
            }
        }
    }
}
