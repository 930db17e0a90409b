/*
 * Moves this point toward the point-ball object once FollowBall has raised areaEnter; on contact
 * it clears that flag, resets PointsSpawner so another point spawns, adds a star and destroys
 * itself.
 */
using UnityEngine;

public class DestroyPoint : MonoBehaviour
{
    private Transform target;
    public float moveSpeed;

    private void Update(){
        
        target = GameObject.FindGameObjectWithTag("point-ball").transform;

        if(FollowBall.areaEnter == true){
            Vector3 dir = target.position - transform.position;
            // Subtracting 90 from the Atan2 angle aims the object's up axis at the target, the
            // axis that Translate moves along.
            float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg - 90f;
            Quaternion rotation = Quaternion.AngleAxis(angle, Vector3.forward);
            transform.rotation = Quaternion.RotateTowards(transform.rotation,rotation,180);
            transform.Translate(Vector3.up * Time.deltaTime * moveSpeed);
        }
    }
    void OnTriggerEnter2D(Collider2D collision) {
        if(collision.CompareTag("point-ball"))
        {
            FollowBall.areaEnter = false;
            Destroy(this.gameObject);
            PointsSpawner.maxPoints = 0;

            SaveManager.Instance.state.stars++;
        }
    }
}
