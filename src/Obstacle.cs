using UnityEngine;

/// <summary>
/// Base for spawnable hazards; Frequency is the seconds ObstacleManager waits between spawns of
/// this type.
/// </summary>
public class Obstacle : MonoBehaviour
{
    public float Frequency;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
