/*
 * An obstacle that asks the shared SoundManager to play the "Chopper" sound, with the flag set to
 * true, as soon as it wakes.
 */
using Drarofen.BraviNo;
using UnityEngine;

public class Chopper : Obstacle
{
    void Awake()
    {
        SoundManager.Instance.PlaySound("Chopper",true);
    }
}
