/*
 * Spins the object about the (1,1,1) axis at 105 degrees per second.
 */
using UnityEngine;

public class PowerUpRotator : MonoBehaviour
{
    private readonly float angle = 105f;

    void FixedUpdate()
    {
        gameObject.transform.Rotate(new Vector3(1f, 1f, 1f), angle * Time.deltaTime);
    }
}
