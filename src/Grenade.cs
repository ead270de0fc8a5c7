/*
 * Counts down from a set delay, then spawns an explosion effect, pushes every nearby rigidbody
 * away from the grenade's position and destroys the grenade's own object.
 */
using UnityEngine;
 
public class Grenade : MonoBehaviour
{
    public GameObject explosionEffect;
    public float delay = 3f;
    public float radius = 5f;
    public float force = 700f;
    float countdown;
    bool hasExploded = false;

    // Use this for initialization
    void Start () {
        countdown = delay;
    }
	
	// Update is called once per frame
	void Update () {
        countdown -= Time.deltaTime;
		if (countdown <= 0f && !hasExploded)
        {
            Explode();
            // The flag makes Explode run at most once, although countdown keeps falling below
            // zero.
            hasExploded = true;
        }
	}

    void Explode()
    {
        Instantiate(explosionEffect, transform.position, transform.rotation);

        Collider[] colliders = Physics.OverlapSphere(transform.position, radius);
        foreach (Collider nearbyObject in colliders)
        {
            // Only colliders on the same object as a Rigidbody are pushed, and each such collider
            // in range adds its own push.
            Rigidbody rb = nearbyObject.GetComponent<Rigidbody>();
            if (rb != null)
                {
                rb.AddExplosionForce(force, transform.position, radius);
            }
        }

        Destroy(gameObject);
    }
}
