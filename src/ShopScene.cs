using UnityEngine;

/// <summary>
/// Declares two static GameObject fields, distinct from SetShop's fields of the same names, with no
/// behaviour.
/// </summary>
public class ShopScene : MonoBehaviour
{
    public static GameObject currentParticle;
    public static GameObject currentSphere;
}
