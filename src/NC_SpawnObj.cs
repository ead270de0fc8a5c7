/*
 * Acts as a self-timed pourer. After a random first delay, it tries every spawnInbetween seconds
 * to run one pour cycle: Pour, 4.5 s, spawn a piece, 1 s, Rise, 1 s. It skips a try while its own
 * cycle runs or the spawner is full.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NC_SpawnObj : MonoBehaviour
{
    [SerializeField]
    private NC_Spawner myBoss;
    [SerializeField]
    private Vector3 mySpawnPoint;
    [SerializeField]
    private Animator myAnimator;
    private float spawnInbetween;
    bool canSpawn = true;

    // Start is called before the first frame update
    void Start()
    {
        spawnInbetween = myBoss._spawnInbetweenTime;
        // The point is authored in local space and converted to world space once here.
        mySpawnPoint = transform.TransformPoint(mySpawnPoint);
        Invoke("SpawnItem", Random.Range(1,spawnInbetween));
    }


    public void SpawnItem()
    {
        if (!myBoss.canSpawn || !canSpawn)
        {
            Invoke("SpawnItem", spawnInbetween);
            return;
        }
        canSpawn = false;
        StopCoroutine("AnimateAndWait");
        StartCoroutine("AnimateAndWait");
        Invoke("SpawnItem", spawnInbetween);
    }

    IEnumerator AnimateAndWait()
    {
        myAnimator.SetTrigger("Pour");
        yield return new WaitForSecondsRealtime(4.5f);
        myBoss.Spawn(mySpawnPoint);
        yield return new WaitForSecondsRealtime(1f);
        myAnimator.SetTrigger("Rise");
        yield return new WaitForSecondsRealtime(1f);
        canSpawn = true;
    }
}
