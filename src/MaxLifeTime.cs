/*
 * Destroys its GameObject once lifeTime seconds of game time have passed since Start; a lifeTime
 * of zero or less keeps it alive.
 */
using UnityEngine;

public class MaxLifeTime : MonoBehaviour {

    public float lifeTime;

    private float livingSince;

    void Start () {
        livingSince = Time.time;
    }

    void Update () {

        if(lifeTime > 0 && livingSince + lifeTime < Time.time)
        {
            Destroy(gameObject);
        }
    }
}
