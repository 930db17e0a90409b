/*
 * Holds the ball at a shared speed along its current direction of travel, raising that speed each
 * physics step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Ball : MonoBehaviour
{
    public static float velocity;
    private float acceleration;
    private Rigidbody2D rb;

    // Start is called before the first frame update
    void Start()
    {
        velocity = 0f;
        acceleration = 0.1f;
        rb = GetComponent<Rigidbody2D>();
        StartCoroutine(WaitForIt());
    }

    void FixedUpdate()
    {
        
        Vector2 normalized = GetComponent<Rigidbody2D>().velocity.normalized;
        GetComponent<Rigidbody2D>().velocity = normalized * velocity;

        // Speed rises by 1 per second below 2, then by acceleration, 0.1 per second, so going from
        // 0 to 3 takes about 2 + 10 = 12 seconds.
        if (velocity < 2f)
        {
            velocity += Time.deltaTime;
        }
        else
        {
            velocity += acceleration * Time.deltaTime;
        }
        

        // A sleeping body gets a brief 0.1 gravity scale and a push; WaitForIt sets gravity back
        // to 0 after 0.1 s.
        if(GetComponent<Rigidbody2D>().IsSleeping()){
            rb.gravityScale = 0.1f;
            GetComponent<Rigidbody2D>().AddForce(transform.forward * 100f);
            StartCoroutine(WaitForIt());
        }
    }
    IEnumerator WaitForIt(){
        yield return new WaitForSeconds(0.1f);
        rb.gravityScale = 0f;
    }
}
