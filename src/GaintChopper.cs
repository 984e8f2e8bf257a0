/*
 * A giant chopper obstacle that counts hits only from bullets the player has sent back, and spawns
 * PlayerBullet prefabs from Resources on a timer. Bullets appear at the lower limit's x and z,
 * with a random y between the two limit transforms. With the default Health of 2, it is destroyed
 * on the second returned bullet.
 */
using System;
using Drarofen.BraviNo;
using UnityEngine;

public class GaintChopper : Obstacle
{
    public Transform PlayerBulletUpperLimit;
    public Transform PlayerBulletLowerLimit;

    public float Health = 2;

    public float PlayerBulletFrequency = 3;

    // Use this for initialization
    void Start()
    {
        // First spawn comes 2 seconds after Start. InvokeRepeating reads PlayerBulletFrequency
        // only here, so later changes do not alter the interval.
        InvokeRepeating("SpawnPlayerBullets", 2f, PlayerBulletFrequency);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Only bullets the player has sent back count as hits.
        if(collision.gameObject.tag == "PlayerBullet" && collision.GetComponent<PlayerBullet>().TargetSet)
        {
            Health -= 1;
            if(Health<=0)
            {
                Destroy(this.gameObject);
            }
        }
    }

    Vector3 GetPlayerBulletPosition()
    {
        return new Vector3(PlayerBulletLowerLimit.position.x, UnityEngine.Random.Range(PlayerBulletLowerLimit.position.y, PlayerBulletUpperLimit.position.y), PlayerBulletLowerLimit.position.z);
    }

    void SpawnPlayerBullets()
    {
        Instantiate(Resources.Load("PlayerBullet"), GetPlayerBulletPosition(), Quaternion.identity);
    }
}
