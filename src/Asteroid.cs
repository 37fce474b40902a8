/*
 * Holds one belt member's data: size, power, tint, kind ("normal", "gem" or "gap"), leftward
 * speed, spin rate, and the scene object that Ball.Spawn creates for it.
 */
using UnityEngine;

public class Asteroid {
    public GameObject asteroid;
    public int size;
    public int power;
    public Color colour;
    public string type;
    public float speed;
    public float rotation;

    public Asteroid(int mySize, int myPower, Color myColour, string myType, float pSpeed, float pRotation)
    {
        size = mySize;
        power = myPower;
        colour = myColour;
        type = myType;
        speed = pSpeed;
        rotation = pRotation;
    }
}
