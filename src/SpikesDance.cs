/*
 * Runs two sets of four spike pieces around the screen border in a clockwise relay, both driven by
 * the same rules at a shared, steadily rising speed. Start places copies at screen corners or off
 * screen, and every physics step advances both sets before raising speed. Within a set, each piece
 * moves only while the piece before it is past its end edge, and a piece jumps back to its start
 * corner once it, the piece two places before it, and the piece after it (by one extra size) are
 * all past their end edges.
 */
using UnityEngine;

public class SpikesDance : MonoBehaviour
{
    public GameObject spikesLeft;
    public GameObject spikesTop;
    public GameObject spikesRight;
    public GameObject spikesBottom;
    
    public GameObject spikesLeft2;
    public GameObject spikesTop2;
    public GameObject spikesRight2;
    public GameObject spikesBottom2;
    private float size;
    public float speed;
    public float acceleration;

    void Start()
    {
        Camera cam = Camera.main;
        // Size is read from the prefab before the field is overwritten by its copy; assigning each
        // Instantiate result back to the same field makes the Move methods act on the scene
        // copies, not on the prefabs.
        size = spikesLeft.GetComponent<Renderer>().bounds.size.y;
        spikesLeft = Instantiate(spikesLeft, cam.ScreenToWorldPoint(new Vector3(0, 0, cam.nearClipPlane)), Quaternion.identity);
        spikesTop = Instantiate(spikesTop, cam.ScreenToWorldPoint(new Vector3(0, Screen.height, cam.nearClipPlane)), Quaternion.Euler(0f, 0f, -90f));
        spikesRight = Instantiate(spikesRight, cam.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, cam.nearClipPlane)), Quaternion.Euler(-180f, 180f, 0f));
        // Bottom starts two screen widths left of the screen, so at first only the fourth block of
        // MoveFirst holds: Left climbs, and Top starts moving right only after Left reaches the
        // top edge.
        spikesBottom = Instantiate(spikesBottom, cam.ScreenToWorldPoint(new Vector3(-2*Screen.width, 0, cam.nearClipPlane)), Quaternion.Euler(0f, 0f, 90f));

        spikesLeft2 = Instantiate(spikesLeft2, cam.ScreenToWorldPoint(new Vector3(0, 0, cam.nearClipPlane)), Quaternion.identity);
        // The second set is offset, with Top2 three widths to the right and Bottom2 at the
        // bottom-right corner, so at first only the second block of MoveSecond holds and Right2
        // descends while Left climbs in the first set.
        spikesTop2 = Instantiate(spikesTop2, cam.ScreenToWorldPoint(new Vector3(3*Screen.width, Screen.height, cam.nearClipPlane)), Quaternion.Euler(0f, 0f, -90f));
        spikesRight2 = Instantiate(spikesRight2, cam.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, cam.nearClipPlane)), Quaternion.Euler(-180f, 180f, 0f));
        spikesBottom2 = Instantiate(spikesBottom2, cam.ScreenToWorldPoint(new Vector3(Screen.width, 0, Camera.main.nearClipPlane)), Quaternion.Euler(0f, 0f, 90f));


    }

    void FixedUpdate()
    {

        MoveFirst();
        MoveSecond();
        // Speed grows linearly; with speed 2 and acceleration 0.5, after 10 seconds pieces move at
        // 2 + 0.5 * 10 = 7 units per second.
        speed = speed + acceleration * Time.deltaTime;
    }
    /// <summary>
    /// Each block tests one piece against its end edge, which is recomputed every step from the
    /// camera at depth 0; for an orthographic camera this gives the same x and y as the near-plane
    /// placements in Start.
    /// </summary>
    void MoveFirst()
    {
        if (spikesLeft.transform.position.y >= Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y)
        {
            
            // Translating relative to the camera moves along the screen axes, whatever the piece's
            // own rotation.
            spikesTop.transform.Translate(Time.deltaTime*speed, 0, 0, Camera.main.transform);
            if(spikesRight.transform.position.y <= Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).y){
                // Right jumps back to the top-right corner only when Left is at the top, Right
                // itself is at the bottom and Bottom is a full size past the left edge.
                if(spikesBottom.transform.position.x <= Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).x - size){
                    spikesRight.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, Camera.main.nearClipPlane));
                }
            }
        }
        if (spikesTop.transform.position.x >= Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x)
        {
            spikesRight.transform.Translate(0, -Time.deltaTime*speed, 0, Camera.main.transform);
            if(spikesBottom.transform.position.x <= Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).x){
                if(spikesLeft.transform.position.y >= Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y+ size){
                    spikesBottom.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, Camera.main.nearClipPlane));
                }
            }
        }
        if (spikesRight.transform.position.y <= Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).y)
        {
            spikesBottom.transform.Translate(-Time.deltaTime*speed, 0, 0, Camera.main.transform);
            if(spikesLeft.transform.position.y >= Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y){
                if(spikesTop.transform.position.x >= Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x + size){
                    spikesLeft.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, Camera.main.nearClipPlane));
                }
            }
        }
        if (spikesBottom.transform.position.x <= Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).x)
        {
            spikesLeft.transform.Translate(0, Time.deltaTime*speed, 0, Camera.main.transform);
            if(spikesTop.transform.position.x >= Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x){
                if(spikesRight.transform.position.y <= Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).y - size){
                    spikesTop.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, Camera.main.nearClipPlane));
                }
            }
        }
    }

    /// <summary>
    /// Applies the same rules as MoveFirst to the second set, sharing speed and size.
    /// </summary>
    void MoveSecond(){
        if (spikesLeft2.transform.position.y >= Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y)
        {
            
            spikesTop2.transform.Translate(Time.deltaTime*speed, 0, 0, Camera.main.transform);
            if(spikesRight2.transform.position.y <= Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).y){
                if(spikesBottom2.transform.position.x <= Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).x - size){
                    spikesRight2.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, Camera.main.nearClipPlane));
                }
            }
        }
        if (spikesTop2.transform.position.x >= Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x)
        {
            spikesRight2.transform.Translate(0, -Time.deltaTime*speed, 0, Camera.main.transform);
            if(spikesBottom2.transform.position.x <= Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).x){
                if(spikesLeft2.transform.position.y >= Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y+ size){
                    spikesBottom2.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, Camera.main.nearClipPlane));
                }
            }
        }
        if (spikesRight2.transform.position.y <= Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).y)
        {
            spikesBottom2.transform.Translate(-Time.deltaTime*speed, 0, 0, Camera.main.transform);
            if(spikesLeft2.transform.position.y >= Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y){
                if(spikesTop2.transform.position.x >= Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x + size){
                    spikesLeft2.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, Camera.main.nearClipPlane));
                }
            }
        }
        if (spikesBottom2.transform.position.x <= Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).x)
        {
            spikesLeft2.transform.Translate(0, Time.deltaTime*speed, 0, Camera.main.transform);
            if(spikesTop2.transform.position.x >= Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x){
                if(spikesRight2.transform.position.y <= Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).y - size){
                    spikesTop2.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, Camera.main.nearClipPlane));
                }
            }
        }
    }

    /// <summary>
    /// Moves one piece a single step along its edge, choosing the direction from the GameObject
    /// name; Instantiate gives copies a (Clone) suffix, which the last three cases match.
    /// </summary>
    void MoveSpikes(GameObject spikes)
    {
        switch (spikes.name)
        {
            case "spikesLeft":
                spikes.transform.Translate(0, Time.deltaTime*speed, 0, Camera.main.transform);
                break;

            case "spikesTop(Clone)":
                spikes.transform.Translate(Time.deltaTime*speed, 0, 0, Camera.main.transform);
                break;

            case "spikesRight(Clone)":
                spikes.transform.Translate(0, -Time.deltaTime*speed, 0, Camera.main.transform);
                break;

            case "spikesBottom(Clone)":
                spikes.transform.Translate(-Time.deltaTime*speed, 0, 0, Camera.main.transform);
                break;
        }
    }
}
