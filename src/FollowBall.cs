/*
 * Raises the shared areaEnter flag when a point-ball object enters this trigger.
 */
using UnityEngine;

public class FollowBall : MonoBehaviour
{
    public static bool areaEnter = false;

    void OnTriggerEnter2D(Collider2D collision) {
        if(collision.CompareTag("point-ball"))
        {
            areaEnter = true;
        }
    }
}
