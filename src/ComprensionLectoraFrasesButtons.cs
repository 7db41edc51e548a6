/*
 * Handles one answer option of the sentence activity. It records the chosen alternative and
 * whether it is correct into the current question's slot in the shared answer list, plays the
 * confirmation clip and locks input. It then passes SiguientePregunta to tareas.Nueva with the
 * clip length plus half a second. ChangeColor highlights the background matching this button's
 * position, and AlternativaEjemplo only records correctness during the example.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ComprensionLectoraFrasesButtons : MonoBehaviour
{

    public ComprensionLectoraFrases CLFScript;
    /// <summary>
    /// Set per button to mark the right alternative for its question.
    /// </summary>
    public bool correcto;
    public string nombreAlternativa;
    /// <summary>
    /// Must be exactly "izquierda", "centro" or "derecha" for ChangeColor to do anything.
    /// </summary>
    public string posicionBoton;
    public Button Boton;
    public Button[] imagenesFondo;

    // Start is called before the first frame update
    void Start()
    {
        // Starts all three backgrounds in the plain white state.
        imagenesFondo[0].image.sprite = CLFScript.FondoBlanco;
        imagenesFondo[1].image.sprite = CLFScript.FondoBlanco;
        imagenesFondo[2].image.sprite = CLFScript.FondoBlanco;


    }

    public void AlternativaEjemplo()
    {
        if (CLFScript.inEjemplo)
        {
            // Only stores the result. SalirEjemplo later reads it to show the matching correction
            // text.
            CLFScript.ejemploCorrecto = correcto;
        }
    }

    /// <summary>
    /// The Responder guard makes only the first choice per question count, because both branches
    /// set it false until cambiarPregunta sets it true again.
    /// </summary>
    public void escogerAlternativa()
    {
        if (CLFScript.Responder)
        {
            // The answer slot is indexed by PreguntaActual, so the list needs one entry per
            // question, indices 0 to 9.
            CLFScript.Manager.listaRespuestas.binding[0].ListaRespuestasComprensionLectoraFrases[CLFScript.PreguntaActual].alternativaMarcada = nombreAlternativa;

            if (correcto)
            {
                CLFScript.Manager.listaRespuestas.binding[0].ListaRespuestasComprensionLectoraFrases[CLFScript.PreguntaActual].respuestaCorrecta = "1";
                CLFScript.PuntajeRespuestas += 1;
                // Lowered on right answers as well as wrong ones.
                CLFScript.PuntajeDescontado--;
                CLFScript.audioManager.isPlaying = false;
                CLFScript.audioManager.currentAudio.Stop();

                CLFScript.audioManager.isPlaying = true;
                CLFScript.audioManager.currentAudio = CLFScript.audioConfirmar;
                CLFScript.audioManager.currentAudio.Play();
                CLFScript.TiempoEsperado = CLFScript.audioManager.currentAudio.clip.length;
                CLFScript.DisableButtonsActivity();
                CLFScript.Responder = false;
                // The extra half second lets the confirmation clip finish before the next question
                // appears.
                tareas.Nueva(CLFScript.TiempoEsperado + 0.5f, CLFScript.SiguientePregunta);
            }

            if (!correcto)
            {
                CLFScript.Manager.listaRespuestas.binding[0].ListaRespuestasComprensionLectoraFrases[CLFScript.PreguntaActual].respuestaCorrecta = "0";
                CLFScript.PuntajeDescontado--;
                // Only wrong answers add to the manager's error count; the score stays unchanged.
                CLFScript.RegistrarErrores();
                CLFScript.audioManager.isPlaying = false;
                CLFScript.audioManager.currentAudio.Stop();

                CLFScript.audioManager.isPlaying = true;
                CLFScript.audioManager.currentAudio = CLFScript.audioConfirmar;
                CLFScript.audioManager.currentAudio.Play();
                CLFScript.TiempoEsperado = CLFScript.audioManager.currentAudio.clip.length;
                CLFScript.DisableButtonsActivity();
                CLFScript.Responder = false;
                tareas.Nueva(CLFScript.TiempoEsperado + 0.5f, CLFScript.SiguientePregunta);
            }

        }
    }

    /// <summary>
    /// Acts only while answering is open and the button is interactable. The background at this
    /// button's position gets its selected sprite and the other two return to white, so at most one
    /// background stays highlighted.
    /// </summary>
    public void ChangeColor(BaseEventData data)
    {
        if (CLFScript.Responder && Boton.interactable)
        {
            switch (posicionBoton)
            {
                case "izquierda":
                    if (Boton.enabled)
                    {
                        imagenesFondo[0].image.sprite = imagenesFondo[0].spriteState.selectedSprite;
                        imagenesFondo[1].image.sprite = CLFScript.FondoBlanco;
                        imagenesFondo[2].image.sprite = CLFScript.FondoBlanco;
                    }


                    break;

                case "centro":

                    if (Boton.enabled)
                    {
                        imagenesFondo[0].image.sprite = CLFScript.FondoBlanco;
                        imagenesFondo[1].image.sprite = imagenesFondo[1].spriteState.selectedSprite;
                        imagenesFondo[2].image.sprite = CLFScript.FondoBlanco;
                    }


                    break;

                case "derecha":

                    if (Boton.enabled)
                    {
                        imagenesFondo[0].image.sprite = CLFScript.FondoBlanco;
                        imagenesFondo[1].image.sprite = CLFScript.FondoBlanco;
                        imagenesFondo[2].image.sprite = imagenesFondo[2].spriteState.selectedSprite;
                    }


                    break;
            }
        }

    }
}
