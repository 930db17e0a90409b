/*
 * Spawns one point at a random on-screen spot five seconds after it sees maxPoints at zero;
 * maxPoints then stays nonzero until another script resets it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PointsSpawner : MonoBehaviour
{
    public GameObject point;

    public static int maxPoints = 0;

    void FixedUpdate()
    {
        if(maxPoints == 0){
            StartCoroutine(BeforeFirstSpawn());
            maxPoints++;
        }
    }

    void SpawnPoint(){
        
        // Keeps a 60-pixel margin from each screen edge.
        Vector3 position = Camera.main.ScreenToWorldPoint(new Vector3(Random.Range(60, Screen.width-60), Random.Range(60, Screen.height-60), Camera.main.farClipPlane / 2.0f));
        Instantiate(point, position, Quaternion.identity);
        Debug.Log("STAR SPAWNED");
    }

    IEnumerator BeforeFirstSpawn(){
        yield return new WaitForSeconds(5f);
        SpawnPoint();
    }
}
