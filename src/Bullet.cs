/*
 * Removes the bullet after five seconds or on its first collision; if the object it hits has an
 * EnemyController, that enemy first loses one health.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    private float destroyTime;

    void Awake()
    {
        destroyTime = 5f;
    }
    void Update()
    {
        destroyTime -= Time.deltaTime;

        if (destroyTime <= 0)
        {
            Destroy(gameObject);
        }
    }

    public void OnCollisionEnter2D(Collision2D other)
    {

        EnemyController enemy = other.collider.GetComponent<EnemyController>();

        if (enemy != null)
        {
            enemy.ChangeHealth(-1);
        }

        // This runs for every collision, so a bullet never survives a hit.
        Destroy(gameObject);

    }

}
