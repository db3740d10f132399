/*
 * Handles a catchable item: hitting a collider tagged "Not" counts one waste for the Player, which
 * adds ten points, while any other collision costs one health.
 */
using UnityEngine;

public class NotUsableCan : MonoBehaviour
{

    public GameObject player;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    public void OnCollisionEnter2D(Collision2D other)
    {
        if (other.collider.CompareTag("Not"))
        {
            player.GetComponent<PlayerController>().WasteCount(1);
        }
        else
        {
            // Any collider without that tag counts as a miss here.
            player.GetComponent<PlayerController>().ChangeHealth(-1);
        }


    }
}
