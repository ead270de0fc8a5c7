/*
 * Destroys its own GameObject lifeTime seconds after Awake, via Invoke.
 */
using UnityEngine;

public class DeleteSelf : MonoBehaviour
{
    public float lifeTime;

    void Awake()
    {
        Invoke("SelfDestruct", lifeTime);
    }

    void SelfDestruct()
    {
        Destroy(gameObject);
    }
}
