/*
 * Runs the main menu's options, credits and how-to panels. Each panel has a bool that mirrors
 * whether it is shown. Its Change method flips that bool and then calls the matching Enter or
 * Exit, which shows or hides the panel and plays a copy of the button sound. Start hides all three
 * panels so the bools begin false and match them. The panels are independent, so opening one
 * leaves the others as they are.
 */
using UnityEngine;

public class MainMenuController : MonoBehaviour
{

    private bool optionsState;

    private bool creditsState;

    private bool howToState;

    public GameObject optionsMenu;

    public GameObject creditsMenu;

    public GameObject howToMenu;

    public AudioSource buton;

    // Start is called before the first frame update
    void Start()
    {
        optionsMenu.SetActive(false);
        optionsState = false;

        creditsMenu.SetActive(false);
        creditsState = false;

        howToMenu.SetActive(false);
        howToState = false;
    }

    //Cambia Opciones
    public void ChangeOptionState()
    {
        // The bool flips first, and its new value picks the branch, so false becomes true and
        // opens the panel.
        optionsState = !optionsState;

        if (optionsState)
        {
            Debug.Log("Entra Opciones");
            EnterOptions();
        }
        else
        {
            Debug.Log("Sale Opciones");
            ExitOptions();
        }
    }

    //Cambia creditos
    public void ChangeCreditState()
    {
        creditsState = !creditsState;

        if (creditsState)
        {
            Debug.Log("Entra Creditos");
            EnterCredits();

        }
        else
        {
            Debug.Log("Sale Creditos");
            ExitCredits();

        }

    }

    //Cambia HowTo
    public void ChangeHowToState()
    {
        howToState = !howToState;

        if (howToState)
        {
            Debug.Log("Entra howTo");
            EnterHowTo();

        }
        else
        {
            Debug.Log("Sale howTo");
            ExitHowTo();

        }

    }

    //Metodos de menu
    public void EnterOptions()
    {
        // This sets only the panel; only ChangeOptionState updates optionsState, so calling this
        // directly leaves the bool behind.
        optionsMenu.SetActive(true);
        // Each click creates a new copy of the sound object.
        Instantiate(buton);

    }

    public void ExitOptions()
    {
        optionsMenu.SetActive(false);
        Instantiate(buton);
    }

    public void EnterCredits()
    {
        creditsMenu.SetActive(true);
        Instantiate(buton);

    }

    public void ExitCredits()
    {
        creditsMenu.SetActive(false);
        Instantiate(buton);
    }

    public void EnterHowTo()
    {
        howToMenu.SetActive(true);
        Instantiate(buton);

    }

    public void ExitHowTo()
    {
        howToMenu.SetActive(false);
        Instantiate(buton);
    }


}
