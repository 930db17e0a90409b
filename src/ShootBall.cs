/*
 * Runs a 3-2-1-GO countdown on scoreText, then spawns the chosen ball at this object's position
 * and rotation and pushes it along its forward axis.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShootBall : MonoBehaviour
{
    public GameObject ballToShoot;
    public Text scoreText;
    public float shootForce = 1;
    
    void Start()
    {
        // A ball chosen in ShopScene wins over one from SetShop; with neither set, the
        // inspector-assigned ballToShoot stays.
        if(ShopScene.currentParticle != null){
            ballToShoot = ShopScene.currentParticle;
        }else if(SetShop.currentParticle != null){
            ballToShoot = SetShop.currentParticle;
        }

        StartCoroutine(ThreeSeconds());
    }

    IEnumerator ThreeSeconds(){
        scoreText.text = "3";
        // Four 0.65 s steps make 2.6 s, the same delay ScoreAcc and SpawnOnClick wait before
        // acting.
        yield return new WaitForSeconds(.65f);
        scoreText.text = "2";
        yield return new WaitForSeconds(.65f);
        scoreText.text = "1";
        yield return new WaitForSeconds(.65f);
        scoreText.text = "GO!";
        yield return new WaitForSeconds(.65f);

        var shooter = Instantiate(ballToShoot, transform.position, transform.rotation);
        shooter.GetComponent<Rigidbody2D>().AddForce(shooter.transform.forward * shootForce);
    }
}
