/*
 * Controls one spawned sphere: it grows from 0.1 scale toward 1 together with its child particle
 * system, and it fades out and is destroyed after its first collision or after two new touches
 * that miss every sphere. Each collision plays the sound at most once per sphere, adds one to the
 * stored Bounce count and advances four bounce achievements.
 */
using UnityEngine;

public class CloneDelete : MonoBehaviour
{
    public GameObject SphereToDelte;
    public float fadeOutTime = 1f;

    private int touches = 0;
    
    public AudioClip sound;
    private int once = 0;

    /// <summary>
    /// Static flag shared by all spheres: set to 1 on a collision and cleared by the next Update of
    /// any sphere, so it stays raised for about one frame.
    /// </summary>
    public static int didBounce = 0;
    private Transform transform;
    private Transform childTransform;

    private Vector3 resizer;
    public float scaler;
    private CircleCollider2D col;
    private ParticleSystem psChild;
    private ParticleSystem.EmissionModule emissionModule;
    private ParticleSystem.MainModule mainModule;

    // Start is called before the first frame update
    void Start()
    {
        transform = GetComponent<Transform>();
        childTransform = transform.GetChild(0);
        transform.localScale = new Vector3(0.1f,0.1f,0.1f);
        childTransform.localScale = new Vector3(0.1f,0.1f,0.1f);
        resizer = transform.localScale;

        psChild = gameObject.transform.GetChild(0).GetComponent<ParticleSystem>();
        emissionModule = psChild.emission;
        mainModule = psChild.main;

        col = GetComponent<CircleCollider2D>();
    }

    void Update()
    {
        // Each axis gains 0.1 * scaler per second, so with scaler 1 the sphere goes from 0.1 to 1
        // in about 9 seconds.
        if (transform.localScale.x < 1f) {
            transform.localScale += resizer * Time.deltaTime * scaler;
            childTransform.localScale += resizer * Time.deltaTime * scaler;
        }

        // Touches count only while SpawnOnClick on the SphereSpawner object reports isTouching
        // false; from the second counted touch on, GlowDeath runs every frame.
        for(int i = 0; i < Input.touchCount; i++){
            if (Input.GetTouch(i).phase == TouchPhase.Began && !GameObject.Find("SphereSpawner").GetComponent<SpawnOnClick>().isTouching)
            {
                touches++;
            }
        }

        if(touches >= 2){
            GlowDeath();
        }

        if(didBounce == 1){
            didBounce = 0;
        }
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        didBounce = 1;
        if(once == 0)
            {
                AudioSource.PlayClipAtPoint(sound, transform.position);
                once++;
            }
        
        int bounceCount = PlayerPrefs.GetInt("Bounce");
        bounceCount = bounceCount + 1;
        PlayerPrefs.SetInt("Bounce", bounceCount);

        PlayGamesScript.IncrementAchivement("ACHIEVEMENT_ID_BOUNCE_1",1);
        PlayGamesScript.IncrementAchivement("ACHIEVEMENT_ID_BOUNCE_2",1);
        PlayGamesScript.IncrementAchivement("ACHIEVEMENT_ID_BOUNCE_3",1);
        PlayGamesScript.IncrementAchivement("ACHIEVEMENT_ID_BOUNCE_4",1);

        GlowDeath();
        
    }

    void GlowDeath(){
        emissionModule.rateOverTime = new ParticleSystem.MinMaxCurve(0f);
        mainModule.simulationSpeed = 10f;
        col.enabled = false;

        Destroy(this.gameObject, fadeOutTime);
    }
}
