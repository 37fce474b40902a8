/*
 * One coin pickup. It gets a random leftward speed between the bounds. Position places it at x 700
 * at a whole-number height from -850 to 849; Move slides it each frame.
 */
using UnityEngine;

public class Coin
{
    public float mSpeed;
    public GameObject mCoin;

    public Coin(float speedLower, float speedHigher)
    {
        mSpeed = Random.Range(speedLower,speedHigher);

    }


    public void Position()
    {
        float randomHeight = Random.Range(-850, 850);
        mCoin.transform.position = new Vector2(700, randomHeight);
    }

    public void Move()
    {
        mCoin.transform.Translate(mSpeed * Time.deltaTime, 0, 0);
    }

}
