/*
 * Runs two timers from Start. After FireDelay seconds it spawns the Missile prefab from Resources
 * at MissileCastPoint and destroys its own object. After AudioDelay seconds it plays the "Missile"
 * sound.
 */
using System.Collections;
using System.Collections.Generic;
using Drarofen.BraviNo;
using UnityEngine;

public class MissileManager : MonoBehaviour
{
    

    public Transform MissileCastPoint;

    public float FireDelay = 3;
    public float AudioDelay = 2;
    // Use this for initialization
    void Start()
    {
        StartCoroutine(FireMissile());
        StartCoroutine(PlayAudioDelayed());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator FireMissile()
    {
        yield return new WaitForSeconds(FireDelay);

        Instantiate(Resources.Load("Missile"), MissileCastPoint.position, Quaternion.identity);

        // Destroying this object also ends its coroutines, so the sound plays only if AudioDelay
        // is shorter than FireDelay (2 vs 3 by default).
        Destroy(this.gameObject);
    }

    IEnumerator PlayAudioDelayed()
    {
        yield return new WaitForSeconds(AudioDelay);

        SoundManager.Instance.PlaySound("Missile");
    }
}
