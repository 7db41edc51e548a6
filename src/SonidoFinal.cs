/*
 * Runs a listening activity with one example item (index 0) and six scored items (1 to 6). Each
 * item offers left, centre and right picture buttons, and each button has a spoken word. StartItem
 * plays the item's instruction, then chains PlayAudioIzquierda, PlayAudioCentro, PlayAudioDerecha
 * and DeselectButtons through tareas.Nueva, with the buttons locked until the chain ends. A click
 * marks the choice, and checkCorrecta grades it into Manager.listaRespuestas.binding[0] and
 * requests cambioSiguientePregunta, which after item 6 stores time and score and returns to the
 * world map.
 */
using System.Diagnostics;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
/// <summary>
/// Item state lives in preguntaActual, isSelected and botonSeleccionado. The per-item arrays below
/// (pictures, option audios, instruction audios, answers and question texts) are indexed by
/// preguntaActual, so each needs at least seven entries, 0 to 6.
/// </summary>
public class SonidoFinal : MonoBehaviour
{
    [Header("AudioLogic")]
    public AudioLogic audioManager;
    [Header("Alternativas")]
    public ManagerRespuestas Manager;
    public ReiniciarTestsScript ReiniciarManager;
    /// <summary>
    /// Holds "izquierda", "centro" or "derecha" after a click. checkCorrecta compares it with
    /// respuestasCorrectas, and selectedButton uses it to record the chosen word.
    /// </summary>
    public string botonSeleccionado;
    public int preguntaActual; // Variable para determinar en que pregunta estamos actualmente.
    /// <summary>
    /// Set by any option click and cleared by cambioSiguientePregunta, which only advances while it
    /// is true.
    /// </summary>
    public bool isSelected;
    /// <summary>
    /// Holds the expected botonSeleccionado value for each item, with index 0 being the example. An
    /// entry must match one of the three side strings exactly, or that item is always graded as
    /// wrong.
    /// </summary>
    public string[] respuestasCorrectas;
    /// <summary>
    /// Counts scored items answered correctly. It can reach at most 6, because only cases 1 to 6 of
    /// checkCorrecta add to it.
    /// </summary>
    public int puntajeRespuestas;
    /// <summary>
    /// Decremented once for every graded scored item, whether right or wrong, because the guard in
    /// checkCorrecta ensures isSelected is true there. After all six items it has dropped by 6 from
    /// its starting value.
    /// </summary>
    public int PuntajeDescontado;
    [Header("Botones")]
    public Button BotonIzquierda;
    public Button BotonCentro;
    public Button BotonDerecha;
    public Color notSelectedColor;
    public Button BotonConfirmar;
    /// <summary>
    /// Delay in seconds passed to tareas.Nueva. It is recomputed from the length of whichever clip
    /// was just started.
    /// </summary>
    public float TiempoEspera;
    /// <summary>
    /// Index 0 tints the instruction and confirm buttons while they are locked (StartItem). Index 1
    /// tints them once they are unlocked (DeselectButtons).
    /// </summary>
    public Color[] ColorButtons;
    [Header("Imagenes Alternativas")]
    public Sprite[] imagenesAlternativasBotonIzquierda;
    public Sprite[] imagenesAlternativasBotonCentro;
    public Sprite[] imagenesAlternativasBotonDerecha;
    public RawImage fondoBotonIzquierda;
    public RawImage fondoBotonCentro;
    public RawImage fondoBotonDerecha;
    [Header("Audios Alternativas")]
    public AudioSource[] audiosBotonIzquierda;
    public AudioSource[] audiosBotonCentro;
    public AudioSource[] audiosBotonDerecha;
    public AudioSource audioConfirmar;
    [Header("Gameobjects Desactivables")]
    public GameObject ActividadSonidoFinal;
    public GameObject WorldMap;
    public GameObject popupEjemplo;
    public bool inEjemplo;
    public SintesisFonemica sintesisFonemicaScript;
    public GameObject MainMenu;
    public GameObject ManagerActividadGO;
    public GameObject popUpBien;
    public GameObject popUpMal;
    [Header("Textos")]
    public string[] textoCorrecciones;
    public TMP_Text textoInstrucciones;
    public string[] textosPreguntas;
    [Header("Otros")]
    public StopwatchTest StopwatchScript;
    /// <summary>
    /// Seconds read from StopwatchScript.currentTime when the activity stops.
    /// </summary>
    public float ActivityTime;
    /// <summary>
    /// The same time in whole milliseconds, produced with the F0 format. For example, 12.3456 s
    /// becomes "12346".
    /// </summary>
    public string  ActivityTimeString;
    [Header("Audios Instrucciones")]
    public AudioSource[] audiosInstrucciones; // Arreglo para poner los audios de instruccion
    public AudioSource[] audiosCorrecciones;
    public Button BotonInstruccion;
    [Header("Screen Mapa Button")]
    public Image ScreenMapButtonImage;
    public Sprite ScreenMapFinishSprite;
    public Sprite ScreenMapUnfinishSprite;

    /// <summary>
    /// Swaps the map button's sprite between the finished and the unfinished look.
    /// </summary>
    void SetScreenMapButtonAsFinish(bool isFinish)
    {
        ScreenMapButtonImage.sprite = isFinish ? ScreenMapFinishSprite : ScreenMapUnfinishSprite;
    }


    void Start()
    {
        this.preguntaActual = 0;
        this.inEjemplo = true;
    }

    /// <summary>
    /// Repeats the reset done in Start, so every reactivation of the activity begins again at the
    /// example item in example mode.
    /// </summary>
    void OnEnable() 
    {
        this.preguntaActual = 0;
        this.inEjemplo = true;
    }
    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Marks the left option as chosen and highlights its background with the button's
    /// disabledColor, dimming the other two. It then replaces whatever is playing with the left
    /// word for the current item. currentAudio must already be non-null, because Stop is called on
    /// it before the new clip is assigned.
    /// </summary>
    public void onClickBotonIzquierda()
    {

        this.isSelected = true;
        this.botonSeleccionado = "izquierda";
        this.BotonIzquierda.Select();
        fondoBotonIzquierda.color = BotonIzquierda.colors.disabledColor;
        fondoBotonCentro.color = notSelectedColor;
        fondoBotonDerecha.color = notSelectedColor;
        Debug.Log("IZQUIERDA PLAYING");
        this.audioManager.isPlaying = false;
        this.audioManager.currentAudio.Stop();
        this.audioManager.isPlaying = true;
        this.audioManager.currentAudio = this.audiosBotonIzquierda[this.preguntaActual];
        this.audioManager.currentAudio.Play();
    }
    /// <summary>
    /// Same steps as the left handler, for the centre option and its clip at the current item.
    /// </summary>
    public void onClickBotonCentro()
    {
        this.isSelected = true;
        this.botonSeleccionado = "centro";
        this.BotonCentro.Select();
        fondoBotonCentro.color = BotonCentro.colors.disabledColor;
        fondoBotonIzquierda.color = notSelectedColor;
        fondoBotonDerecha.color = notSelectedColor;
        Debug.Log("CENTRO PLAYING");
        this.audioManager.isPlaying = false;
        this.audioManager.currentAudio.Stop();
        this.audioManager.isPlaying = true;
        this.audioManager.currentAudio = this.audiosBotonCentro[this.preguntaActual];
        this.audioManager.currentAudio.Play();
    }
    /// <summary>
    /// Same steps again, for the right option and its clip at the current item.
    /// </summary>
    public void onClickBotonDerecho()
    {
        this.isSelected = true;
        this.botonSeleccionado = "derecha";
        this.BotonDerecha.Select();
        fondoBotonDerecha.color = BotonCentro.colors.disabledColor;
        fondoBotonIzquierda.color = notSelectedColor;
        fondoBotonCentro.color = notSelectedColor;
        Debug.Log("DERECHA PLAYING");
        this.audioManager.isPlaying = false;
        this.audioManager.currentAudio.Stop();
        this.audioManager.isPlaying = true;
        this.audioManager.currentAudio = this.audiosBotonDerecha[this.preguntaActual];
        this.audioManager.currentAudio.Play();
    }
    /// <summary>
    /// Advances only while an option is selected, so a second call in a row does nothing. Below
    /// item 6 it moves to the next item and restarts the instruction chain. At item 6 it closes the
    /// activity and stores the results.
    /// </summary>
    public void cambioSiguientePregunta()
    {
        if (this.isSelected)
        {
            this.isSelected = false;
            if(preguntaActual < 6)
            {
                this.preguntaActual++;
                // StartItem already calls cambioSpritesBotones, so the call after it sets the same
                // sprites and colours a second time.
                StartItem();
                cambioSpritesBotones();
            }
            else if (preguntaActual >= 6)
            {
                WorldMap.SetActive(true);
                ActividadSonidoFinal.SetActive(false);
                sintesisFonemicaScript.enabled = true;
                StopwatchScript.StopStopwatch();
                ActivityTime = StopwatchScript.currentTime;
                // Converts seconds to milliseconds with no decimals. For example, 8.25 s gives
                // "8250".
                ActivityTimeString = (ActivityTime * 1000).ToString("F0");
                // Zeroed after reading, so the next activity timed by this stopwatch starts from
                // zero.
                StopwatchScript.currentTime = 0;
                Manager.TestTotalTime += ActivityTime;
                Manager.UpdateTime();


                // Completing the activity adds four stars no matter what puntajeRespuestas is.
                Manager.StarsCounter += 4;
                Manager.StarsCounterText.text = Manager.StarsCounter.ToString();
                Manager.listaRespuestas.binding[0].RegistroTiempoActividades.SonidoFinalTiempo = ActivityTimeString;
                Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.SonidoFinalPuntaje = puntajeRespuestas;


                // These flags mark the activity as done. EndItem reads Manager.SonidoFinal to
                // decide whether the stored results are kept or erased.
                Manager.CF = true;
                Manager.SonidoFinal = true;
                SetScreenMapButtonAsFinish(true);
                sintesisFonemicaScript.gameObject.SetActive(true);
                // ReiniciarSonidoFinal runs after the results and flags above have been written.
                ReiniciarManager.ReiniciarSonidoFinal();
                ManagerActividadGO.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Clears the three highlight backgrounds and loads the current item's pictures into the
    /// buttons.
    /// </summary>
    public void cambioSpritesBotones()
    {
        fondoBotonIzquierda.color = notSelectedColor;
        fondoBotonCentro.color = notSelectedColor;
        fondoBotonDerecha.color = notSelectedColor;

        this.BotonIzquierda.GetComponent<Image>().sprite = this.imagenesAlternativasBotonIzquierda[this.preguntaActual];
        this.BotonCentro.GetComponent<Image>().sprite = this.imagenesAlternativasBotonCentro[this.preguntaActual];
        this.BotonDerecha.GetComponent<Image>().sprite = this.imagenesAlternativasBotonDerecha[this.preguntaActual];
        // At item 1 the instruction text is left as it was. The other items take their question
        // text from textosPreguntas.
        if (this.preguntaActual == 0 || this.preguntaActual >= 2)
        {
            this.textoInstrucciones.text = this.textosPreguntas[this.preguntaActual];
        }
    }
    /// <summary>
    /// Grades the current choice. In the example (item 0), a right answer shows popUpBien and
    /// leaves example mode, a wrong one shows popUpMal and stays on item 0, and nothing is
    /// recorded. Items 1 to 6 write to ListaRespuestasSonidoFinal at index preguntaActual - 1, so
    /// that list needs at least six entries.
    /// </summary>
    public void checkCorrecta()
    {
        // A scored item is graded only once an option is chosen for it; cambioSiguientePregunta
        // clears isSelected when it moves on, and advances only while it is set.
        if (this.preguntaActual >= 1 && !this.isSelected)
        {
            return;
        }
        switch (this.preguntaActual)
        {

            case 0:
                if (this.botonSeleccionado == this.respuestasCorrectas[this.preguntaActual])
                {
                    Debug.Log("Correcto");
                    this.audioManager.isPlaying = false;
                    this.audioManager.currentAudio.Stop();
                    this.audioManager.isPlaying = true;
                    this.audioManager.currentAudio = this.audiosCorrecciones[0];
                    this.audioManager.currentAudio.Play();
                    popUpBien.SetActive(true);
                    this.BotonInstruccion.interactable = false;
                    this.BotonIzquierda.enabled = false;
                    this.BotonDerecha.enabled = false;
                    this.BotonCentro.enabled = false;
                    this.BotonConfirmar.interactable = false;
                    // Clearing inEjemplo makes later presses of the instruction button replay only
                    // the instruction audio instead of restarting the whole sequence.
                    this.inEjemplo = false;
                    return;
                }
                else if (this.botonSeleccionado != this.respuestasCorrectas[this.preguntaActual])
                {
                    Debug.Log("incorrecto");
                    popUpMal.SetActive(true);
                    this.audioManager.isPlaying = false;
                    this.audioManager.currentAudio.Stop();
                    this.audioManager.isPlaying = true;
                    this.audioManager.currentAudio = this.audiosCorrecciones[1];
                    this.audioManager.currentAudio.Play();
                    this.BotonInstruccion.interactable = false;
                    this.BotonIzquierda.enabled = false;
                    this.BotonDerecha.enabled = false;
                    this.BotonCentro.enabled = false;
                    this.BotonConfirmar.interactable = false;
                    // Keeps the activity on the example, so the example is repeated rather than
                    // moving on.
                    this.preguntaActual = 0;
                }
                break;
            case 1:
                // Cases 1 to 6 run the same steps. Each records "1" or "0" and records the chosen
                // word through selectedButton. It adds to the score only when the answer is
                // correct, then plays the confirm sound.
                if (this.botonSeleccionado == this.respuestasCorrectas[this.preguntaActual])
                {
                    Debug.Log("Correcto");
                    Manager.listaRespuestas.binding[0].ListaRespuestasSonidoFinal[this.preguntaActual - 1].respuestaCorrecta = "1";
                    selectedButton();
                    this.puntajeRespuestas++;
                    if (this.isSelected)
                    {
                        this.PuntajeDescontado--;
                    }
                }
                else if (this.botonSeleccionado != this.respuestasCorrectas[this.preguntaActual])
                {
                    Debug.Log("incorrecto");
                    Manager.listaRespuestas.binding[0].ListaRespuestasSonidoFinal[this.preguntaActual - 1].respuestaCorrecta = "0";
                    selectedButton();
                    if (this.isSelected)
                    {
                        this.PuntajeDescontado--;
                    }
                }
                this.audioManager.isPlaying = false;
                this.audioManager.currentAudio.Stop();
                this.audioManager.isPlaying = true;
                this.audioManager.currentAudio = this.audioConfirmar;
                this.audioManager.currentAudio.Play();
                // The delay handed over with cambioSiguientePregunta is this clip's length plus
                // 0.5 s. For example, a 1.5 s confirm clip gives 2.0 s.
                this.TiempoEspera = this.audioManager.currentAudio.clip.length;
                // Locks every button, so no new choice or confirm can be made while the advance is
                // pending.
                DisableButtons();
                tareas.Nueva(TiempoEspera + 0.5f, cambioSiguientePregunta);
                break;
            case 2:
                if (this.botonSeleccionado == this.respuestasCorrectas[this.preguntaActual])
                {
                    Debug.Log("Correcto");
                    Manager.listaRespuestas.binding[0].ListaRespuestasSonidoFinal[this.preguntaActual - 1].respuestaCorrecta = "1";
                    this.selectedButton();
                    this.puntajeRespuestas++;
                    if (this.isSelected)
                    {
                        this.PuntajeDescontado--;
                    }
                }
                else if (this.botonSeleccionado != this.respuestasCorrectas[this.preguntaActual])
                {
                    Debug.Log("incorrecto");
                    Manager.listaRespuestas.binding[0].ListaRespuestasSonidoFinal[this.preguntaActual - 1].respuestaCorrecta = "0";
                    selectedButton();
                    if (this.isSelected)
                    {
                        this.PuntajeDescontado--;
                    }
                }
                this.audioManager.isPlaying = false;
                this.audioManager.currentAudio.Stop();
                this.audioManager.isPlaying = true;
                this.audioManager.currentAudio = this.audioConfirmar;
                this.audioManager.currentAudio.Play();
                this.TiempoEspera = this.audioManager.currentAudio.clip.length;
                DisableButtons();
                tareas.Nueva(TiempoEspera + 0.5f, cambioSiguientePregunta);
                break;
            case 3:
                // Worked case: at item 3, suppose respuestasCorrectas[3] is "izquierda" and the
                // left button was chosen. Entry 2 then gets respuestaCorrecta "1" and
                // alternativaMarcada "Pantalón", and puntajeRespuestas rises by one.
                if (this.botonSeleccionado == this.respuestasCorrectas[this.preguntaActual])
                {
                    Debug.Log("Correcto");
                    Manager.listaRespuestas.binding[0].ListaRespuestasSonidoFinal[this.preguntaActual - 1].respuestaCorrecta = "1";
                    selectedButton();
                    this.puntajeRespuestas++;
                    if (this.isSelected)
                    {
                        this.PuntajeDescontado--;
                    }
                }
                else if (this.botonSeleccionado != this.respuestasCorrectas[this.preguntaActual])
                {
                    Debug.Log("incorrecto");
                    Manager.listaRespuestas.binding[0].ListaRespuestasSonidoFinal[this.preguntaActual - 1].respuestaCorrecta = "0";
                    selectedButton();
                    if (this.isSelected)
                    {
                        this.PuntajeDescontado--;
                    }
                }
                this.audioManager.isPlaying = false;
                this.audioManager.currentAudio.Stop();
                this.audioManager.isPlaying = true;
                this.audioManager.currentAudio = this.audioConfirmar;
                this.audioManager.currentAudio.Play();
                this.TiempoEspera = this.audioManager.currentAudio.clip.length;
                DisableButtons();
                tareas.Nueva(TiempoEspera + 0.5f, cambioSiguientePregunta);
                break;
            case 4:
                if (this.botonSeleccionado == this.respuestasCorrectas[this.preguntaActual])
                {
                    Debug.Log("Correcto");
                    Manager.listaRespuestas.binding[0].ListaRespuestasSonidoFinal[this.preguntaActual - 1].respuestaCorrecta = "1";
                    selectedButton();
                    this.puntajeRespuestas++;
                    if (this.isSelected)
                    {
                        this.PuntajeDescontado--;
                    }
                }
                else if (this.botonSeleccionado != this.respuestasCorrectas[this.preguntaActual])
                {
                    Debug.Log("incorrecto");
                    Manager.listaRespuestas.binding[0].ListaRespuestasSonidoFinal[this.preguntaActual - 1].respuestaCorrecta = "0";
                    selectedButton();
                    if (this.isSelected)
                    {
                        this.PuntajeDescontado--;
                    }
                }
                this.audioManager.isPlaying = false;
                this.audioManager.currentAudio.Stop();
                this.audioManager.isPlaying = true;
                this.audioManager.currentAudio = this.audioConfirmar;
                this.audioManager.currentAudio.Play();
                this.TiempoEspera = this.audioManager.currentAudio.clip.length;
                DisableButtons();
                tareas.Nueva(TiempoEspera + 0.5f, cambioSiguientePregunta);
                break;
            case 5:
                if (this.botonSeleccionado == this.respuestasCorrectas[this.preguntaActual])
                {
                    Debug.Log("Correcto");
                    Manager.listaRespuestas.binding[0].ListaRespuestasSonidoFinal[this.preguntaActual - 1].respuestaCorrecta = "1";
                    selectedButton();
                    this.puntajeRespuestas++;
                    if (this.isSelected)
                    {
                        this.PuntajeDescontado--;
                    }
                }
                else if (this.botonSeleccionado != this.respuestasCorrectas[this.preguntaActual])
                {
                    Debug.Log("incorrecto");
                    Manager.listaRespuestas.binding[0].ListaRespuestasSonidoFinal[this.preguntaActual - 1].respuestaCorrecta = "0";
                    selectedButton();
                    if (this.isSelected)
                    {
                        this.PuntajeDescontado--;
                    }

                }
                this.audioManager.isPlaying = false;
                this.audioManager.currentAudio.Stop();
                this.audioManager.isPlaying = true;
                this.audioManager.currentAudio = this.audioConfirmar;
                this.audioManager.currentAudio.Play();
                this.TiempoEspera = this.audioManager.currentAudio.clip.length;
                DisableButtons();
                tareas.Nueva(TiempoEspera + 0.5f, cambioSiguientePregunta);
                break;
            // After item 6 is graded, the advance that follows takes the finishing branch of
            // cambioSiguientePregunta instead of loading a new item.
            case 6:
                if (this.botonSeleccionado == this.respuestasCorrectas[this.preguntaActual])
                {
                    Debug.Log("Correcto");
                    Manager.listaRespuestas.binding[0].ListaRespuestasSonidoFinal[this.preguntaActual - 1].respuestaCorrecta = "1";
                    selectedButton();
                    this.puntajeRespuestas++;
                    if (this.isSelected)
                    {
                        this.PuntajeDescontado--;
                    }
                }
                else if (this.botonSeleccionado != this.respuestasCorrectas[this.preguntaActual])
                {
                    Debug.Log("incorrecto");
                    Manager.listaRespuestas.binding[0].ListaRespuestasSonidoFinal[this.preguntaActual - 1].respuestaCorrecta = "0";
                    selectedButton();
                    if (this.isSelected)
                    {
                        this.PuntajeDescontado--;
                    }
                }
                this.audioManager.isPlaying = false;
                this.audioManager.currentAudio.Stop();
                this.audioManager.isPlaying = true;
                this.audioManager.currentAudio = this.audioConfirmar;
                this.audioManager.currentAudio.Play();
                this.TiempoEspera = this.audioManager.currentAudio.clip.length;
                DisableButtons();
                tareas.Nueva(TiempoEspera + 0.5f, cambioSiguientePregunta);
                break;
        }
    }
    /// <summary>
    /// Routes to the recorder for the chosen side. Any other value of botonSeleccionado records no
    /// word.
    /// </summary>
    public void selectedButton()
    {
        switch (this.botonSeleccionado)
        {
            case "izquierda":
                this.nameBotonIzquierda();
                break;

            case "centro":
                this.nameBotonCentro();
                break;

            case "derecha":

                this.nameBotonDerecha();
                break;
        }
    }

    /// <summary>
    /// Records the word shown on the left button for items 1 to 6. Item 0 and any other index write
    /// nothing.
    /// </summary>
    public void nameBotonIzquierda()
    {
        switch (this.preguntaActual)
        {
            case 1:
                Manager.listaRespuestas.binding[0].ListaRespuestasSonidoFinal[this.preguntaActual - 1].alternativaMarcada = "Tomate";
                break;
            case 2:
                Manager.listaRespuestas.binding[0].ListaRespuestasSonidoFinal[this.preguntaActual - 1].alternativaMarcada = "Maleta";
                break;
            case 3:
                Manager.listaRespuestas.binding[0].ListaRespuestasSonidoFinal[this.preguntaActual - 1].alternativaMarcada = "Pantalón";
                break;
            case 4:
                Manager.listaRespuestas.binding[0].ListaRespuestasSonidoFinal[this.preguntaActual - 1].alternativaMarcada = "Ají";
                break;
            case 5:
                Manager.listaRespuestas.binding[0].ListaRespuestasSonidoFinal[this.preguntaActual - 1].alternativaMarcada = "Tenedor";
                break;
            case 6:
                Manager.listaRespuestas.binding[0].ListaRespuestasSonidoFinal[this.preguntaActual - 1].alternativaMarcada = "Mono";
                break;
        }
    }
    /// <summary>
    /// Same mapping for the centre button, again only for items 1 to 6.
    /// </summary>
    public void nameBotonCentro()
    {
        switch (this.preguntaActual)
        {
            case 1:
                Manager.listaRespuestas.binding[0].ListaRespuestasSonidoFinal[this.preguntaActual - 1].alternativaMarcada = "Sapo";
                break;
            case 2:
                Manager.listaRespuestas.binding[0].ListaRespuestasSonidoFinal[this.preguntaActual - 1].alternativaMarcada = "Jirafa";
                break;
            case 3:
                Manager.listaRespuestas.binding[0].ListaRespuestasSonidoFinal[this.preguntaActual - 1].alternativaMarcada = "Lapiz";
                break;
            case 4:
                Manager.listaRespuestas.binding[0].ListaRespuestasSonidoFinal[this.preguntaActual - 1].alternativaMarcada = "Pato";
                break;
            case 5:
                Manager.listaRespuestas.binding[0].ListaRespuestasSonidoFinal[this.preguntaActual - 1].alternativaMarcada = "Pincel";
                break;
            case 6:
                Manager.listaRespuestas.binding[0].ListaRespuestasSonidoFinal[this.preguntaActual - 1].alternativaMarcada = "Pila";
                break;
        }
    }
    /// <summary>
    /// Same mapping for the right button, again only for items 1 to 6.
    /// </summary>
    public void nameBotonDerecha()
    {
        switch (this.preguntaActual)
        {
            case 1:
                Manager.listaRespuestas.binding[0].ListaRespuestasSonidoFinal[this.preguntaActual - 1].alternativaMarcada = "Pelo";
                break;
            case 2:
                Manager.listaRespuestas.binding[0].ListaRespuestasSonidoFinal[this.preguntaActual - 1].alternativaMarcada = "Llave";
                break;
            case 3:
                Manager.listaRespuestas.binding[0].ListaRespuestasSonidoFinal[this.preguntaActual - 1].alternativaMarcada = "Conejo";
                break;
            case 4:
                Manager.listaRespuestas.binding[0].ListaRespuestasSonidoFinal[this.preguntaActual - 1].alternativaMarcada = "Iglú";
                break;
            case 5:
                Manager.listaRespuestas.binding[0].ListaRespuestasSonidoFinal[this.preguntaActual - 1].alternativaMarcada = "Jarrón";
                break;
            case 6:
                Manager.listaRespuestas.binding[0].ListaRespuestasSonidoFinal[this.preguntaActual - 1].alternativaMarcada = "Coche";
                break;
        }
    }

    /// <summary>
    /// If the correct popup is showing, closing it starts the stopwatch for the scored items. If
    /// the wrong popup is showing, only the audio is stopped.
    /// </summary>
    public void changePaginaEjemplo()
    {
        if (this.popUpBien.activeInHierarchy)
        {
            StopwatchScript.StartStopwatch();
            this.audioManager.isPlaying = false;
            this.audioManager.currentAudio.Stop();
        }
        else if (this.popUpMal.activeInHierarchy)
        {
            this.audioManager.isPlaying = false;
            this.audioManager.currentAudio.Stop();
        }
    }
    /// <summary>
    /// Leaves the activity early from any item. It hides both popups, returns to the world map and
    /// adds the elapsed time to Manager.TestTotalTime. Stored results are erased only if the
    /// activity was never completed, so an earlier finished run keeps its data.
    /// </summary>
    public void EndItem()
    {
        popUpBien.SetActive(false);
        popUpMal.SetActive(false);
        WorldMap.SetActive(true);
        ActividadSonidoFinal.SetActive(false);
        sintesisFonemicaScript.enabled = true;
        StopwatchScript.StopStopwatch();
        ActivityTime = StopwatchScript.currentTime;
        StopwatchScript.currentTime = 0;
        Manager.TestTotalTime += ActivityTime;
        Manager.UpdateTime();
        if (!Manager.SonidoFinal)
        {
            ErraseData();
        }
        // Clears tareas.listaTareas before the audio is stopped and the activity is reset and
        // deactivated.
        tareas.listaTareas.Clear();
        this.audioManager.isPlaying = false;
        this.audioManager.currentAudio.Stop();
        sintesisFonemicaScript.gameObject.SetActive(true);
        ReiniciarManager.ReiniciarSonidoFinal();
        ManagerActividadGO.SetActive(false);
    }

    /// <summary>
    /// Blanks the stored time, the score, and each item's chosen word and correctness flag in
    /// binding[0].
    /// </summary>
    private void ErraseData() 
    {
        Manager.listaRespuestas.binding[0].RegistroTiempoActividades.SonidoFinalTiempo = "";
        Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.SonidoFinalPuntaje = 0;
        foreach (itemSonidoFinal item in Manager.listaRespuestas.binding[0].ListaRespuestasSonidoFinal)
        {
            item.alternativaMarcada = "";
            item.respuestaCorrecta = "";
        }

    }
    /// <summary>
    /// Returns to the main menu and always erases this activity's results and clears
    /// Manager.SonidoFinal, even after a completed run. The reset happens before
    /// SaveSessionTemporal, so the saved session holds the cleared values.
    /// </summary>
    public void BackToMenu()
    {
        MainMenu.SetActive(true);
        ActividadSonidoFinal.SetActive(false);
        StopwatchScript.StopStopwatch();
        ActivityTime = StopwatchScript.currentTime;
        StopwatchScript.currentTime = 0;
        Manager.TestTotalTime += ActivityTime;
        Manager.UpdateTime();
        ErraseData();
        Manager.SonidoFinal = false;
        tareas.listaTareas.Clear();
        this.audioManager.isPlaying = false;
        this.audioManager.currentAudio.Stop();
        ReiniciarManager.ReiniciarSonidoFinal();
        ManagerActividadGO.SetActive(false);
       
        Manager.SaveSessionTemporal();
        Manager.CheckUploadTest();
    }

    /// <summary>
    /// While inEjemplo is true, a press runs the full StartItem sequence. After the example is
    /// passed, a press only replays the current item's instruction clip. StartItem does not change
    /// inEjemplo, so at most one of the two blocks runs per press.
    /// </summary>
    public void OnClickBotonInstruccion()
    {
        if (this.inEjemplo)
        {
            this.StartItem();
        }
        if (!this.inEjemplo)
        {
            this.audioManager.isPlaying = false;
            this.audioManager.currentAudio.Stop();
            this.audioManager.isPlaying = true;
            this.audioManager.currentAudio = this.audiosInstrucciones[this.preguntaActual];
            this.audioManager.currentAudio.Play();
            Debug.Log("PALABRA" + this.preguntaActual);

        }
    }
    /// <summary>
    /// First link of the preview chain. It highlights and plays the left word, then passes
    /// tareas.Nueva a delay of the clip length plus 1 s together with PlayAudioCentro.
    /// </summary>
    public void PlayAudioIzquierda()
    {
        fondoBotonIzquierda.color = BotonIzquierda.colors.disabledColor;
        fondoBotonCentro.color = notSelectedColor;
        fondoBotonDerecha.color = notSelectedColor;
        this.BotonIzquierda.Select();
        this.audioManager.isPlaying = false;
        this.audioManager.currentAudio.Stop();
        this.audioManager.isPlaying = true;
        this.audioManager.currentAudio = this.audiosBotonIzquierda[this.preguntaActual];
        this.audioManager.currentAudio.Play();
        
        this.TiempoEspera = this.audioManager.currentAudio.clip.length;
        tareas.Nueva(TiempoEspera + 1f, PlayAudioCentro);
    }
    /// <summary>
    /// Second link of the chain. It highlights and plays the centre word, then hands on to
    /// PlayAudioDerecha after the clip length plus 1 s.
    /// </summary>
    public void PlayAudioCentro()
    {
        this.BotonCentro.Select();
        fondoBotonCentro.color = BotonCentro.colors.disabledColor;
        fondoBotonIzquierda.color = notSelectedColor;
        fondoBotonDerecha.color = notSelectedColor;
        Debug.Log("CENTRO PLAYING");
        this.audioManager.isPlaying = false;
        this.audioManager.currentAudio.Stop();
        this.audioManager.isPlaying = true;
        this.audioManager.currentAudio = this.audiosBotonCentro[this.preguntaActual];
        this.audioManager.currentAudio.Play();

        this.TiempoEspera = this.audioManager.currentAudio.clip.length;
        tareas.Nueva(TiempoEspera + 1f, PlayAudioDerecha);
    }

    /// <summary>
    /// Last word of the chain. DeselectButtons follows after the clip length plus 1 s, and that is
    /// the step that unlocks the buttons.
    /// </summary>
    public void PlayAudioDerecha()
    {
        this.BotonDerecha.Select();
        fondoBotonDerecha.color = BotonCentro.colors.disabledColor;
        fondoBotonIzquierda.color = notSelectedColor;
        fondoBotonCentro.color = notSelectedColor;
        Debug.Log("DERECHA PLAYING");
        this.audioManager.isPlaying = false;
        this.audioManager.currentAudio.Stop();
        this.audioManager.isPlaying = true;
        this.audioManager.currentAudio = this.audiosBotonDerecha[this.preguntaActual];
        this.audioManager.currentAudio.Play();

        this.TiempoEspera = this.audioManager.currentAudio.clip.length;
        tareas.Nueva(TiempoEspera + 1f, DeselectButtons);
    }

    /// <summary>
    /// Loads the item's pictures, plays its instruction and locks every button, then starts the
    /// left, centre and right preview chain.
    /// </summary>
    public void StartItem()
    {
        this.cambioSpritesBotones();
        this.audioManager.isPlaying = false;
        this.audioManager.currentAudio.Stop();
        this.audioManager.isPlaying = true;
        this.audioManager.currentAudio = this.audiosInstrucciones[this.preguntaActual];
        this.audioManager.currentAudio.Play();

        this.BotonInstruccion.interactable = false;
        this.BotonIzquierda.enabled = false;
        this.BotonCentro.enabled = false;
        this.BotonDerecha.enabled = false;
        this.BotonConfirmar.interactable = false;

        this.BotonInstruccion.image.color = ColorButtons[0];
        this.BotonConfirmar.image.color = ColorButtons[0];
        // The example waits only for the instruction clip before the first option, while scored
        // items wait one second more. For example, a 3.2 s clip gives 3.2 s at item 0 and 4.2 s at
        // item 2.
        if (this.preguntaActual == 0)
        {
            this.TiempoEspera = this.audioManager.currentAudio.clip.length;
        }
        else if (this.preguntaActual >= 1)
        {
            this.TiempoEspera = this.audioManager.currentAudio.clip.length + 1f;
        }
        tareas.Nueva(TiempoEspera, PlayAudioIzquierda);


    }

    /// <summary>
    /// End of the preview chain. It clears the highlights, unlocks all five buttons and switches
    /// the instruction and confirm tints to ColorButtons[1].
    /// </summary>
    public void DeselectButtons()
    {
        fondoBotonIzquierda.color = notSelectedColor;
        fondoBotonCentro.color = notSelectedColor;
        fondoBotonDerecha.color = notSelectedColor;
        this.BotonInstruccion.interactable = true;
        this.BotonIzquierda.enabled = true;
        this.BotonCentro.enabled = true;
        this.BotonDerecha.enabled = true;
        this.BotonConfirmar.interactable = true;

        this.BotonInstruccion.image.color = ColorButtons[1];
        this.BotonConfirmar.image.color = ColorButtons[1];
    }
    /// <summary>
    /// Restarts the current item through StartItem and starts the stopwatch. It also sets the
    /// question text for any index, including item 1, which cambioSpritesBotones skips.
    /// </summary>
    public void salirEjemplo()
    {
        this.StartItem();
        this.textoInstrucciones.text = this.textosPreguntas[this.preguntaActual];
        StopwatchScript.StartStopwatch();
    }
    /// <summary>
    /// The confirm button is locked here too. The caller's scheduled advance is what moves the
    /// activity on.
    /// </summary>
    public void DisableButtons()
    {
        // The option buttons are switched off through enabled, while the instruction and confirm
        // buttons use interactable, the same split that StartItem and DeselectButtons use.
        this.BotonInstruccion.interactable = false;
        this.BotonIzquierda.enabled = false;
        this.BotonCentro.enabled = false;
        this.BotonDerecha.enabled = false;
        this.BotonConfirmar.interactable = false;
    }



}
