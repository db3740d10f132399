using UnityEngine;

/// <summary>
/// Falling waste item; a hit on the player removes it, otherwise it expires after ten seconds.
/// </summary>
public class EnemyBullet : MonoBehaviour
{
    private float destroyTime;
    public AudioSource stickHit;
    public GameObject[] sticks;

    // Start is called before the first frame update
    void Start()
    {
        // Collected in Start, after Awake, so every object tagged Sticks at spawn time is
        // included.
        sticks = GameObject.FindGameObjectsWithTag("Sticks");
    }
    void Awake()
    {
        destroyTime = 10f;
    }

    // Update is called once per frame
    void Update()
    {
        destroyTime -= Time.deltaTime;

        if (destroyTime <= 0)
        {
            Destroy(gameObject);
        }
    }

    private void OnCollisionEnter2D(Collision2D other)
    {

        if (other.gameObject.GetComponent<PlayerController>() != null)
        {
            Destroy(gameObject);
        }

        // The sound plays only when the item hits one of the sticks found in Start.
        if (System.Array.IndexOf(sticks, other.gameObject) >= 0)
        {
            Instantiate(stickHit);
        }
    }
}
