using UnityEngine;

public class Missile : MonoBehaviour
{
    public float Speed = 5.0f;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Moves left at a constant Speed units per second, independent of frame rate.
        transform.position = transform.position + Vector3.left * Time.deltaTime * Speed;
    }
}
