using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Master volume slider whose value is kept in PlayerPrefs under VolumenAudio.
/// </summary>
public class VolumenController : MonoBehaviour
{
    public Slider slider;
    public float sliderValue;


    //Verificar el audio para que este en la ultima posicion vista, el guarda el valor y el key, que es la linea a buscar 
    private void Start()
    {

        // Defaults to full volume; the slider's value is applied below, as the listener is not
        // called when the saved value equals the slider's.
        slider.value = PlayerPrefs.GetFloat("VolumenAudio", 1f);
        //Metodo para decirle si el audio es 0 queda mudo y si es 1 se escucha, asignamos el valor del slider
        AudioListener.volume = slider.value;
    }

    /// <summary>
    /// Saves the new value and applies it at once through the global AudioListener volume.
    /// </summary>
    public void ChangeSlider(float value)
    {
        //Cambiar el valor del slider
        sliderValue = value;
        //Guarda el valor en el key puesto
        PlayerPrefs.SetFloat("VolumenAudio", sliderValue);
        //Asigna el valor el cambio de audio en tiempo real
        AudioListener.volume = slider.value;
    }



}
