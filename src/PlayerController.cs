using UnityEngine;
using TMPro;

/// <summary>
/// Rotating collector that tracks catches, health, score and the charged shot against the enemy.
/// </summary>
public class PlayerController : MonoBehaviour
{

    //Generamos la variable maxhealth y otra para la vida actual
    public int maxHealth;
    public int currentHealth;
    public string scorePrefsName;
    public int score;

    //Generamos la variable de cuantos segundos no hay daño
    public float timeInvincible;

    //Generamos las variables para decir que no hay daño
    bool isInvincible;

    //Generamos la variable para el tiempo de no daño
    private float invincibleTimer;
    public float speed;
    bool movingRight;
    bool movingLeft;


    bool enableShoot;

    public GameObject enemy;

    private int countWastes;

    //Generamos una variable que es de tipo gameobject para contener nuestro prefabricado
    public GameObject bulletPrefab;

    public GameObject menu;

    //Generamos un rigidbody para jugador
    private Rigidbody2D rb;

    //Variable para detener el juego
    public bool stopTime;

    //Agregamos los sonidos 
    public AudioSource shoot;

    public AudioSource caught;

    public AudioSource damage;

    public AudioSource shootReady;

    public AudioSource shootNotReady;

    public AudioSource scoreSFX;

    public AudioSource enemyDefeated;



    public GameObject sceneController;

    //Creamos las variables
    public TextMeshProUGUI shootText;

    public TextMeshProUGUI scoreText;

    private int counterWin;

    //Prefabs de basura
    public GameObject notUsable;

    public GameObject usable;

    public GameObject organic;

    private bool org;

    private bool usa;

    private bool not;



    // Start is called before the first frame update
    void Start()
    {
        // With vSync off the frame rate is not capped by the display; rotation is scaled by
        // deltaTime, so its speed is per second.
        QualitySettings.vSyncCount = 0;

        //Obtenemos el rigidbody2d del gameobject
        rb = GetComponent<Rigidbody2D>();
        //Inicializamos Vida
        maxHealth = 5;
        //La vida que va contarse es la actual
        currentHealth = maxHealth;
        //Inicializa el puntaje
        scorePrefsName = "Score";
        score = 0;
        PlayerPrefs.SetInt(scorePrefsName, score);

        //Inicializamos la velocidad
        speed = 30f;

        //Inicializamos movimientos
        movingRight = false;
        movingLeft = false;

        /**
         * Creamos el tiempo invencible esto incluye tener la variable
         * y por ultimo poner el tiempo en los segundos necesarios
         */
        timeInvincible = 2f;

        //Deshabilitamos el disparo cada vez que se inicia el juego
        enableShoot = false;


        //Creamos una variableque represente el enemigo
        enemy = GameObject.FindGameObjectWithTag("Enemy");

        //inicializamos la cuenta del recycle
        countWastes = 0;

        //Detenemos el tiempo si el juego está pausado
        stopTime = false;

        //Creamos el contador para victoria
        counterWin = 0;

        // These tag lookups replace any prefab set in the Inspector and only find objects that are
        // active at Start.
        organic = GameObject.FindGameObjectWithTag("Organic");

        usable = GameObject.FindGameObjectWithTag("Usable");

        notUsable = GameObject.FindGameObjectWithTag("NotUsable");

        // Exactly one bin is active at a time, and the three flags always mirror which one it is.
        organic.SetActive(true);
        usable.SetActive(false);
        notUsable.SetActive(false);

        org = true;
        usa = false;
        not = false;


    }

    // Update is called once per frame
    void Update()
    {
        //No saber porque el juego va como a 0.87 de velocidad asi que ponemos esto 
        Time.timeScale = 1;

        // Only full raw input of 1 or -1 rotates, so partial axis values are ignored.
        movingRight = Input.GetAxisRaw("Horizontal") == 1;
        movingLeft = Input.GetAxisRaw("Horizontal") == -1;

        if (movingRight)
        {
            // Scaled by deltaTime, so the speed is in degrees per second and stops while paused.
            transform.Rotate(0, 0, -speed * Time.deltaTime);
        }

        if (movingLeft)
        {
            transform.Rotate(0, 0, speed * Time.deltaTime);
        }

        // K cycles the bins organic, reusable, non-reusable, then back to organic.
        if (Input.GetKeyDown(KeyCode.K))
        {
            if (org && !usa && !not)
            {
                organic.SetActive(false);
                usable.SetActive(true);
                notUsable.SetActive(false);
                org = false;
                usa = true;
                not = false;
            }
            else if (!org && usa && !not)
            {
                organic.SetActive(false);
                usable.SetActive(false);
                notUsable.SetActive(true);
                org = false;
                usa = false;
                not = true;
            }
            else if (!org && !usa && not)
            {
                organic.SetActive(true);
                usable.SetActive(false);
                notUsable.SetActive(false);
                org = true;
                usa = false;
                not = false;
            }
        }

        //Agregamos una la comparacion de si es invencible le reste un deltatime
        if (isInvincible)
        {
            // A hit at the moment the timer reaches exactly zero is still blocked, since the check
            // uses less than.
            invincibleTimer -= Time.deltaTime;
            //Si el tiempo llega a ser 0 le cambiamos el estado del booleano para que vuelva a ser false
            if (invincibleTimer < 0)
            {
                isInvincible = false;
            }
        }



        //Mostramos si el disparo esta disponible
        if (enableShoot)
        {
            shootText.text = "DISPARO DISPONIBLE";

        }
        else
        {
            shootText.text = "Disparo no disponible";
        }


        //Creamos la condicion que "enableshoot" se realice si oprimo la barra espaciadora 
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Only a charged shot fires; it then resets the waste count and counts one step toward
            // the win.
            if (enableShoot)
            {
                //Creamos una variable que vaya contando cuantas destruccione sha sido con esto
                //Pueda sumar 1 en cada disparo
                counterWin += 1;

                Launch();
                Debug.Log("Dispara residuos");
                Instantiate(shoot);

                //Le cambiamos el valor al booleano para que no dispare cuenten 5 residuos
                enableShoot = false;

                //Reset del conteo de los residuos para que contente desde cero
                countWastes = 0;
            }
            else
            {
                Instantiate(shootNotReady);
            }


        }

        //Mostramos el texto del puntaje
        scoreText.text = "Score: " + score;


        //Si se pausa el juego se detiene el tiempo
        if (stopTime)
        {
            // Placed last so it overrides the reset at the top of Update for the rest of this
            // frame.
            Time.timeScale = 0;
        }



    }



    public void WasteCount(int amount)
    {
        // The shot unlocks only when the count reaches exactly 5; it resets to zero only when a
        // shot is fired.
        countWastes += amount;

        score += 10;

        Instantiate(caught);
        Instantiate(scoreSFX);
        Debug.Log("Residuos reciclados: " + countWastes);
        // Saved on every catch so the leaderboard can read the last score after the scene changes.
        PlayerPrefs.SetInt(scorePrefsName, score);

        //restricion para desbloquear el disparo
        if (countWastes == 5)
        {
            enableShoot = true;
            Instantiate(shootReady);
        }



    }



    /// <summary>
    /// A damaging call starts a two second invincibility window, and calls during that window are
    /// ignored completely.
    /// </summary>
    public void ChangeHealth(int amount)
    {
        //Creamos la compacion si lo que me mandan es negativo
        if (amount < 0)
        {
            //si es invencible que lo detenga
            if (isInvincible)
            {
                return;
            }
            //Le asignamos a isInvincible = true 
            isInvincible = true;

            //La variable invincibleTimer se le asigna el tiempo de timeinvincible
            invincibleTimer = timeInvincible;

            Instantiate(damage);

        }

        // Health stays within 0..maxHealth; PauseController ends the game when it reaches zero.
        currentHealth = Mathf.Clamp(currentHealth + amount, 0, maxHealth);
        Debug.Log(currentHealth + "/" + maxHealth);
    }

    private void Launch()
    {
        //Instanciamos el prefabricado declarado arriba en la posicion actual

        Instantiate(bulletPrefab, transform.position, Quaternion.identity);


        Debug.Log("Se dispara");


        // counterWin is incremented before Launch is called, so the third shot ends the game.
        if (counterWin == 3)
        {
            sceneController.GetComponent<SceneController>().GameOver();
            DontDestroyOnLoad(Instantiate(enemyDefeated));
        }
    }


}
