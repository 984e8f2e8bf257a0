/*
 * Moves this object's x to the player's x every frame while keeping its own y and z. It also
 * restores the rotation it had at Start, so it never tilts.
 */
using UnityEngine;

public class RoofFollow : MonoBehaviour
{
    public PlayerView PlayerView;

    Vector3 TempPosition;
    Quaternion FixedRotation;

    void Start()
    {
        FixedRotation = transform.rotation;
    }

    // Update is called once per frame
    void Update()
    {
        TempPosition.y = transform.position.y;
        TempPosition.z = transform.position.z;
        TempPosition.x = PlayerView.transform.position.x;

        transform.position = TempPosition;
        transform.rotation = FixedRotation;
    }
}
