/*
 * Sets up a trigger zone where each EnemyBullet that enters costs the tagged Player one health and
 * plays the failed sound.
 */
using UnityEngine;

public class FailedCaught : MonoBehaviour
{

    public GameObject player;
    public AudioSource failed;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }


    private void OnTriggerEnter2D(Collider2D other)
    {

        if (other.gameObject.GetComponent<EnemyBullet>() != null)
        {
            // While the player is invincible, ChangeHealth ignores this, but the sound below still
            // plays.
            player.GetComponent<PlayerController>().ChangeHealth(-1);
            Instantiate(failed);
        }
    }
}
