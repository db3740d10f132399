using UnityEngine;

/// <summary>
/// Enemy that oscillates along one axis and fires a random waste prefab every few seconds.
/// </summary>
public class EnemyController : MonoBehaviour
{
    public float speed;

    //Creamos una variable para declarar el modo de movimiento
    public bool horizontal;


    //Creamos un temporizador para tiempos de movimiento
    private float timerPosition;
    public float changeTimePosition;

    //Creamos variable para registrar modo de spawn
    private int direction = 1;

    //Creamos un temporizador para la tasa de fuego
    private float fireRate;

    //Creamos variable de tiempo para disparar
    private float nextFire;

    //Agregamos rigidbody a el enemigo
    private Rigidbody2D rigidbody2D;

    //sets de limite de vida
    private int maxHealth = 3;
    private int currentHealth;

    //agregamos los audios
    public AudioSource damage;

    public AudioSource shoot;

    //agregamos la escena para morir
    public GameObject sceneController;


    //Generamos una lista de Bullets
    public GameObject[] bullets;

    public GameObject player;

    // Start is called before the first frame update
    void Start()
    {
        rigidbody2D = GetComponent<Rigidbody2D>();


        player = GameObject.FindGameObjectWithTag("Player");

        // These values overwrite whatever is set in the Inspector for speed and
        // changeTimePosition.
        speed = 6f;
        changeTimePosition = 5f;
        // With speed 6 and a 5 second period, each sweep covers about 30 units before reversing.
        timerPosition = changeTimePosition;

        currentHealth = maxHealth;

        // The int overload excludes the maximum, so the interval is 3 or 4 seconds, never 5.
        fireRate = Random.Range(3, 5);
        // Starting at the current time makes the first shot leave on the next frame.
        nextFire = Time.time;
    }


    // Update is called once per frame
    void Update()
    {
        //Restamos el tiempo cada vez que inicia un Update
        timerPosition -= Time.deltaTime;

        //ahora realizamos la comparacion que al llegar a ser menor a 0, se le envie la direccion contraria es decir a -1
        //y reiniciar el tiempo a 5 
        if (timerPosition < 0)
        {
            // Flipping the sign keeps direction at either 1 or -1.
            direction = -direction;
            timerPosition = changeTimePosition;
        }

        //Creamos un vector 2 operable que representara la posicion actual del rigidbody
        Vector2 position = rigidbody2D.position;

        // When horizontal is true the motion is along x, and otherwise along y.
        if (horizontal)
        {
            position.x += Time.deltaTime * speed * direction;
            Debug.Log(direction);
        }
        else
        {
            position.y += Time.deltaTime * speed * direction;
            Debug.Log(direction);
        }




        //Modificamos la posicion por medio de Moveposition
        rigidbody2D.MovePosition(position);

        // Firing is checked every frame; FireTime itself decides whether a shot is due.
        FireTime();
    }


    /// <summary>
    /// Health is clamped to 0..3, so three player shots are needed from full health.
    /// </summary>
    public void ChangeHealth(int amount)
    {
        currentHealth = Mathf.Clamp(currentHealth + amount, 0, maxHealth);

        Debug.Log("LE MATASTE");
        Instantiate(damage);

        // The scene change is requested after Destroy, which only takes effect at the end of the
        // frame.
        if (currentHealth <= 0)
        {
            Destroy(gameObject);
            sceneController.GetComponent<SceneController>().GameOver();
        }

    }


    public void FireTime()
    {

        // The int overload returns 0 to 14, so bullets must hold at least 15 prefabs.
        int randomBullet = Random.Range(0, 15);

        //la comparacion que si el tiempo actual es mayor al tiempo para disparar lance la bala
        if (Time.time > nextFire)
        {
            Instantiate(bullets[randomBullet], transform.position, Quaternion.identity);
            nextFire = Time.time + fireRate;
            Instantiate(shoot);
        }

    }


}
