using UnityEngine;

/// <summary>
/// Esc toggles pause, and it also ends the game when the player's health reaches zero.
/// </summary>
public class PauseController : MonoBehaviour
{

    public GameObject optionsMenu;

    /*Void para saber que el juego corre por default.
     * Cuando se cambie al opresionar el ESC el estado cambia a falso
     * por lo que la hace return y cambia a false. Ahora si le das de nuevo cambia a true
     * y la haria return nuevamente a true
     */

    public bool gameState;

    public GameObject player;

    public GameObject scene;
    public AudioSource buton;

    public void Start()
    {
        optionsMenu.SetActive(false);
        gameState = true;
        player = GameObject.FindGameObjectWithTag("Player");
    }
    public void Update()
    {

        //Si oprimo esc si estado es true seguira siendo true
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Both branches do the same thing, so every Escape press toggles the pause state.
            if (gameState)
            {
                ChangeGameState();
            }
            else
            {
                ChangeGameState();
            }
        }

        // Checked every frame, so the scene load is requested again on each frame until it
        // happens.
        if (player.GetComponent<PlayerController>().currentHealth <= 0)
        {
            scene.GetComponent<SceneController>().GameOver();
        }

    }


    /// <summary>
    /// gameState true means running; pausing sets PlayerController.stopTime, which sets the time
    /// scale to 0.
    /// </summary>
    public void ChangeGameState()
    {
        /*Creamos el IF por si cuando el usuario presione esc y cuando el estado
         no vuelve a ser falso. Antes de inicar la primera condicion el estado es y va a seguir siendo
        true. Si se presiona el ESC y se sale de lo que tenia el return se pone false porque se quiere
        negar ese true. Si se se vuelve a oprimir esc el false se pondra por callback mediante el return
        a true otra vez. Y cuando se usa el !estado estamos sacando el negativo de esa variable
        En conclusion
        Cuando el estado a true y con el parámetro del IF se niega el true
        al saltar a la segunda condicion el estado se niega el false y desde el IF parte se niega el true
        Por eso si el usuario aprieta de nuevo el esc el IF detecta true para seguir con el procedimiento 
         */



        gameState = !gameState;

        if (gameState)
        {
            Debug.Log("Juego Corriendo");
            ExitOptions();
            player.GetComponent<PlayerController>().stopTime = false;
        }
        else
        {
            Debug.Log("Juego pausado");
            EnterOptions();
            player.GetComponent<PlayerController>().stopTime = true;
        }
    }

    public void EnterOptions()
    {
        optionsMenu.SetActive(true);
        Instantiate(buton);

    }

    public void ExitOptions()
    {
        optionsMenu.SetActive(false);

        Instantiate(buton);
    }




}
