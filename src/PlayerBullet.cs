using UnityEngine;

/// <summary>
/// Inactive until the player touches it; then it homes on the giant chopper and is destroyed on
/// reaching it.
/// </summary>
public class PlayerBullet : Obstacle
{
    public float Speed = 15;

    public bool TargetSet { get; private set; }
    Transform TargetTransform;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The null check stops movement once the target chopper has been destroyed.
        if (TargetSet && TargetTransform != null)
            transform.position = Vector3.MoveTowards(transform.position, TargetTransform.position, Speed * Time.deltaTime);
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Player")
        {
            // With no giant chopper left, the bullet is not sent back.
            GaintChopper Chopper = FindObjectOfType<GaintChopper>();
            if (Chopper == null)
                return;
            TargetTransform = Chopper.transform;
            TargetSet = true;
        }
        else if(collision.gameObject.tag == "GaintChopper")
        {
            // Ignores the chopper until deflected, so a fresh bullet spawned inside it survives.
            if (TargetSet)
                Destroy(this.gameObject);
        }
    }
}
