/*
 * Spawns the obstacles of a run once StartObstacles is called. Timed invokes create lasers at a
 * random height between the laser limits, plus missile warnings and giant choppers level with the
 * player's current y, all parented to this object. Each listed Obstacle also gets its own
 * coroutine, which spawns copies every Frequency seconds at a random height between UpperLimit and
 * LowerLimit. Those copies appear only while the player's speed is above 10. StopObstacles cancels
 * every invoke and coroutine on this component, so nothing spawns again until StartObstacles is
 * called once more.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Drarofen.BraviNo;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Manages the obstacles and their frequency and spawn positions
/// </summary>
public class ObstacleManager : MonoBehaviour
{
    public List<Obstacle> Obstacles;
    public Transform UpperLimit;
    public Transform LowerLimit;
    public Transform UpperWarningLimit;
    public Transform LowerWarningLimit;
    public PlayerView Player;

    public Transform LaserObstacleUpperLimit;
    public Transform LaserObstacleLowerLimit;
    public GameObject LaserObstacle;
    public float LaserObstacleRate;

    public float MissileFrequency;
    public float MissileFrequencyDecrease;
    public float MinMissileFrequency;

    float CurrentMissileFrequency;


    public GameObject Missile;

    public GameObject GaintChopper;
    public float GaintChopperFrequency;
    // Use this for initialization
    void Start()
    {
        CurrentMissileFrequency = MissileFrequency;
    }

    public void StartObstacles()
    {
        // Lasers begin after 5 seconds; missile warnings begin at once.
        InvokeRepeating("CreateLaserObstacle", 5f, LaserObstacleRate);
        // InvokeRepeating reads CurrentMissileFrequency only at this moment, so changing it later
        // does not change the warning interval.
        InvokeRepeating("MissileWarning", 0f, CurrentMissileFrequency);
        InvokeRepeating("CreateGaintHelicopter", GaintChopperFrequency, GaintChopperFrequency);

        foreach (Obstacle obstacle in Obstacles)
        {
            // Each obstacle gets its own endless loop, ended only by StopAllCoroutines in
            // StopObstacles.
            StartCoroutine("SpawnObstacle", obstacle);
        }
    }

    public void StopObstacles()
    {
        StopAllCoroutines();
        CancelInvoke();
    }

    public IEnumerator SpawnObstacle(Obstacle obstacle)
    {
        while (true)
        {
            yield return new WaitForSeconds(obstacle.Frequency);

            // At speed 10 or below the spawn is skipped, not delayed: the loop still waits a full
            // Frequency before it checks again.
            if (Player.CharacterSpeed > 10)
                Instantiate(obstacle, GetRandomYPosition(), Quaternion.identity);
        }
    }

    public Vector3 GetRandomYPosition()
    {
        float YPosition = UnityEngine.Random.Range(UpperLimit.position.y, LowerLimit.position.y);

        return new Vector3(this.UpperLimit.transform.position.x, YPosition, this.UpperLimit.transform.position.z);
    }

    public Vector3 GetPlayerYWarningPosition()
    {
        float YPosition = this.Player.transform.position.y;

        return new Vector3(this.UpperWarningLimit.transform.position.x, YPosition, this.UpperWarningLimit.transform.position.z);
    }

    public Vector3 GetLaserObstaclePosition()
    {
        float YPosition = UnityEngine.Random.Range(LaserObstacleUpperLimit.position.y, LaserObstacleLowerLimit.position.y);

        return new Vector3(this.LaserObstacleUpperLimit.transform.position.x, YPosition, this.UpperWarningLimit.transform.position.z);
    }

    public void MissileWarning()
    {
        // The warning spawns at the player's current height, at the x of UpperWarningLimit.
        GameObject Warning = Instantiate(Missile, GetPlayerYWarningPosition(), Quaternion.identity);
        Warning.transform.parent = this.transform;
    }

    public void CreateLaserObstacle()
    {
        GameObject Laser = Instantiate(LaserObstacle, GetLaserObstaclePosition(), Quaternion.identity);
        Laser.transform.parent = this.transform;
        StartCoroutine(PlaySoundWithDelay());

        // Each laser is destroyed 20 seconds after it is created.
        Destroy(Laser.gameObject, 20);
    }

    public void CreateGaintHelicopter()
    {
        GameObject Chopper = Instantiate(this.GaintChopper, GetPlayerYWarningPosition(), Quaternion.identity);
        Chopper.transform.parent = this.transform;
    }

    IEnumerator PlaySoundWithDelay()
    {
        // The zap sound plays two seconds after the laser appears.
        yield return new WaitForSeconds(2);

        SoundManager.Instance.PlaySound("Zap");
    }
}
