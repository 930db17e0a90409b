/*
 * Turns each new touch into a sphere at that world point unless it lands within sphereCheckRadius
 * of a sphere on sphereLayer, the game is paused, or the 2.6 s start delay is still running.
 * isTouching holds the latest check and is read by the spheres.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnOnClick : MonoBehaviour
{
    public GameObject sphereToSpawn;
    public bool isTouching = false;
    public float sphereCheckRadius;
    public LayerMask sphereLayer;

    bool AfterCorutine;

    void Start()
    {
        // Resets the point spawner so the next point is scheduled for this run.
        PointsSpawner.maxPoints = 0;
        if(ShopScene.currentSphere != null){
            sphereToSpawn = ShopScene.currentSphere;
        }else if(SetShop.currentSphere != null){
            sphereToSpawn = SetShop.currentSphere;
        }

        StartCoroutine(WaitForIt());
    }

    void Update()
    {
        if (LoseMenu.GameIsPaused == true){
            isTouching = true;
        }
        for(int i = 0;i<Input.touchCount;i++){
            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {
                Debug.Log("SPAWNED");
                Vector3 touchPoint = Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position);
                isTouching = Physics2D.OverlapCircle(touchPoint, sphereCheckRadius, sphereLayer);

                if(!isTouching && AfterCorutine == true && LoseMenu.GameIsPaused == false){
                    Vector3 position = Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position);
                    // Puts the sphere on the z = 0 plane rather than at the camera's depth.
                    position.z = 0;
                    Instantiate(sphereToSpawn, position, Quaternion.identity);
                }
            }
        }
    }

    IEnumerator WaitForIt(){
        yield return new WaitForSeconds(2.6f);
        AfterCorutine = true;
    }
}
