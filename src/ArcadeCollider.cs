/*
 * Builds the play-field border once at start: MyCollider copies at the midpoints of the four
 * screen edges and Bouncer2 copies at the four corners. Each spot is a screen point turned into
 * world space at the camera's near clip distance, and each copy gets its own rotation.
 */
using UnityEngine;

public class ArcadeCollider : MonoBehaviour
{
    public GameObject MyCollider;
    public GameObject Bouncer2;

    // Start is called before the first frame update
    void Start()
    {
        Camera cam = Camera.main;
        // Screen.height / 2 is integer division, so an odd height such as 1081 gives row 540.
        Instantiate(MyCollider, cam.ScreenToWorldPoint(new Vector3(0, Screen.height / 2, cam.nearClipPlane)), Quaternion.identity);
        Instantiate(MyCollider, cam.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height / 2, cam.nearClipPlane)), Quaternion.Euler(0f, 180f, 0f));

        Instantiate(MyCollider, cam.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height, cam.nearClipPlane)), Quaternion.Euler(0f, 0f, -90f));
        Instantiate(MyCollider, cam.ScreenToWorldPoint(new Vector3(Screen.width / 2, 0, cam.nearClipPlane)), Quaternion.Euler(0f, 0f, 90f));

        //Corners
        Instantiate(Bouncer2, cam.ScreenToWorldPoint(new Vector3(0, 0, cam.nearClipPlane)), Quaternion.identity);
        Instantiate(Bouncer2, cam.ScreenToWorldPoint(new Vector3(0, Screen.height, cam.nearClipPlane)), Quaternion.Euler(0f, 180f, 0f));
        Instantiate(Bouncer2, cam.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, cam.nearClipPlane)), Quaternion.Euler(0f, 0f, -90f));
        Instantiate(Bouncer2, cam.ScreenToWorldPoint(new Vector3(Screen.width, 0, cam.nearClipPlane)), Quaternion.Euler(0f, 0f, 90f));
    }

}
