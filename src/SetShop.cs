/*
 * Holds two static GameObject fields shared by all users of the class, with no behaviour of its
 * own.
 */
using UnityEngine;

public class SetShop : MonoBehaviour
{
    public static GameObject currentParticle;
    public static GameObject currentSphere;
}
