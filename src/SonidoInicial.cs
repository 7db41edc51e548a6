/*
 * Runs an activity of one practice item and six scored items, each offering three picture buttons
 * with their own sound. Each item follows a fixed chain. StartItem plays the instruction.
 * PlayAudioIzquierda, PlayAudioCentro and PlayAudioDerecha then play the options in turn, each
 * queued through tareas.Nueva after the previous clip plus a pause, and DeselectButtons finally
 * unlocks input. The user picks an option and confirms through checkCorrecta, which grades the
 * answer and records it on Manager. cambioSiguientePregunta then moves to the next item or, after
 * item 6, writes the time and score and activates the SonidoFinal object; preguntaActual indexes
 * every per-item array, with 0 as the practice item.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SonidoInicial : MonoBehaviour
{
    [Header("AudioLogic")]
    public AudioLogic audioManager;
    [Header("Alternativas")]
    public ManagerRespuestas Manager;
    public ReiniciarTestsScript ReiniciarManager;
    /// <summary>
    /// Holds "izquierda", "centro" or "derecha" after an option click; checkCorrecta compares it
    /// with respuestasCorrectas[preguntaActual] and selectedButton switches on it, so the inspector
    /// answers must use exactly these strings.
    /// </summary>
    public string botonSeleccionado;
    /// <summary>
    /// Current item: 0 is the practice item and 1 to 6 are scored. It indexes the sprite, audio and
    /// text arrays directly, but the answer list on Manager at preguntaActual - 1, so scored item 1
    /// is stored in entry 0 and item 6 in entry 5.
    /// </summary>
    public int preguntaActual;
    /// <summary>
    /// Set by any option click and cleared only by cambioSiguientePregunta; it gates both the
    /// grading of scored items and the advance to the next item.
    /// </summary>
    public bool isSelected;
    public string[] respuestasCorrectas;
    /// <summary>
    /// Count of right answers among the scored items, raised in checkCorrecta; this class does not
    /// reset it, and the finish path of cambioSiguientePregunta stores it as the activity score.
    /// </summary>
    public int puntajeRespuestas;
    /// <summary>
    /// Starts at 6 and is decremented once per scored confirm, because isSelected is still true at
    /// that point. EndItem subtracts it, so after six confirms with four right the stored score is
    /// 4 - 0 = 4.
    /// </summary>
    public int PuntajeDescontado;
    [Header("Botones")]
    public Button BotonIzquierda;
    public Button BotonCentro;
    public Button BotonDerecha;
    public Color notSelectedColor;
    public Button BotonConfirmar;
    /// <summary>
    /// Scratch delay in seconds, overwritten by each step that queues the next one; it holds the
    /// length of the clip just started plus any pause.
    /// </summary>
    public float TiempoEspera;
    /// <summary>
    /// Index 0 colours the instruction and confirm buttons while StartItem locks input, index 1
    /// when DeselectButtons unlocks it.
    /// </summary>
    public Color[] ColorButtons;
    [Header("Imagenes Alternativas")] //size 7
    public Sprite[] imagenesAlternativasBotonIzquierda;
    public Sprite[] imagenesAlternativasBotonCentro;
    public Sprite[] imagenesAlternativasBotonDerecha;
    public RawImage fondoBotonIzquierda, fondoBotonCentro, fondoBotonDerecha;

    [Header("Audios Alternativas")]
    public AudioSource[] audiosBotonIzquierda;
    public AudioSource[] audiosBotonCentro;
    public AudioSource[] audiosBotonDerecha;
    public AudioSource audioConfirmar;
    [Header("Gameobjects Desactivables")]
    public GameObject ActividadSonidoInicial;
    public GameObject WorldMap;
    public GameObject popupEjemplo;
    /// <summary>
    /// True while the practice item runs; only a right practice answer clears it, and it decides
    /// whether the instruction button restarts the whole item or only replays the instruction.
    /// </summary>
    public bool inEjemplo;
    public SonidoFinal sonidoFinalScript;
    public GameObject MainMenu;
    public GameObject ManagerActividadGO;
    public GameObject popUpBien;
    public GameObject popUpMal;
    [Header("Textos")]
    public string[] textoCorrecciones; //size 7
    public TMP_Text textoInstrucciones;
    public string[] textosPreguntas;
    [Header("Otros")]
    public StopwatchTest StopwatchScript;
    public float ActivityTime;
    public string ActivityTimeString;
    [Header("Audios Instrucciones")]
    public AudioSource[] audiosInstrucciones;
    /// <summary>
    /// Only entries 0 and 1 are used: 0 after a right practice answer, 1 after a wrong one.
    /// </summary>
    public AudioSource[] audiosCorrecciones;
    public Button BotonInstruccion;

    [Header("Screen Mapa Button")]
    public Image ScreenMapButtonImage;
    public Sprite ScreenMapFinishSprite;
    public Sprite ScreenMapUnfinishSprite;

    /// <summary>
    /// Called once, with true, from the finish path of cambioSiguientePregunta.
    /// </summary>
    private void SetScreenMapButtonAsFinish(bool isFinish)
    {
        // Set image of screen map button
        ScreenMapButtonImage.sprite = isFinish ? ScreenMapFinishSprite : ScreenMapUnfinishSprite;
    }
    void Start()
    {
        preguntaActual = 0;
        inEjemplo = true;
    }
    /// <summary>
    /// Runs on each activation, so returning to the activity restarts at the practice item; Start
    /// repeats the same reset once after the first OnEnable.
    /// </summary>
    private void OnEnable()
    {
        
        preguntaActual = 0;
        inEjemplo = true;
    }

    void Update()
    {
        
    }
    /// <summary>
    /// Marks the left option as the answer. It highlights that option's background with the
    /// button's disabled colour, greys the other two and plays the option's clip for the current
    /// item. The three click handlers differ only in the button and clip array they use.
    /// </summary>
    public void onClickBotonIzquierda()
    {
        isSelected = true;
        botonSeleccionado = "izquierda";
        BotonIzquierda.Select();
        fondoBotonIzquierda.color = BotonIzquierda.colors.disabledColor;
        fondoBotonCentro.color = notSelectedColor;
        fondoBotonDerecha.color = notSelectedColor;
        Debug.Log("IZQUIERDA PLAYING");
        // The old clip is stopped before currentAudio is replaced, so pressing an option while
        // another clip plays cuts that clip off instead of overlapping it.
        audioManager.isPlaying = false;
        audioManager.currentAudio.Stop();
        audioManager.isPlaying = true;
        audioManager.currentAudio = audiosBotonIzquierda[preguntaActual];
        audioManager.currentAudio.Play();

    }
    public void onClickBotonCentro()
    {
        isSelected = true;
        botonSeleccionado = "centro";
        BotonCentro.Select();
        fondoBotonCentro.color = BotonCentro.colors.disabledColor;
        fondoBotonIzquierda.color = notSelectedColor;
        fondoBotonDerecha.color = notSelectedColor;
        Debug.Log("CENTRO PLAYING");
        audioManager.isPlaying = false;
        audioManager.currentAudio.Stop();
        audioManager.isPlaying = true;
        audioManager.currentAudio = audiosBotonCentro[preguntaActual];
        audioManager.currentAudio.Play();
    }
    public void onClickBotonDerecho()
    {
        isSelected = true;
        botonSeleccionado = "derecha";
        BotonDerecha.Select();
        fondoBotonDerecha.color = BotonCentro.colors.disabledColor;
        fondoBotonIzquierda.color = notSelectedColor;
        fondoBotonCentro.color = notSelectedColor;
        Debug.Log("DERECHA PLAYING");
        audioManager.isPlaying = false;
        audioManager.currentAudio.Stop();
        audioManager.isPlaying = true;
        audioManager.currentAudio = audiosBotonDerecha[preguntaActual];
        audioManager.currentAudio.Play();
    }

    /// <summary>
    /// Runs when the confirm delay queued by checkCorrecta ends and does nothing without a
    /// selection. Below item 6 it advances and starts the next item's chain. On item 6 it closes
    /// the activity: a confirm on item 6 queues this call, preguntaActual is 6, and the finish
    /// branch runs.
    /// </summary>
    public void cambioSiguientePregunta()
    {
        if (isSelected)
        {
            isSelected = false;
            if(preguntaActual < 6)
            {
                preguntaActual++;
                StartItem();

                cambioSpritesBotones();
            }
            else if (preguntaActual >= 6)
            {
                // Finish path: records the stopwatch time, adds four stars, stores the count of
                // right answers and marks the activity done on Manager before activating the
                // SonidoFinal object and resetting this one.
                WorldMap.SetActive(true);
                ActividadSonidoInicial.SetActive(false);
                sonidoFinalScript.enabled = true;
                StopwatchScript.StopStopwatch();
                ActivityTime = StopwatchScript.currentTime;
                // Seconds become whole milliseconds as text, for example 12.3456 s gives "12346".
                ActivityTimeString = (ActivityTime * 1000).ToString("F0");
                // StopStopwatch only halts counting, so the value is zeroed here; without this the
                // next activity's time would include this one.
                StopwatchScript.currentTime = 0;
                Manager.TestTotalTime += ActivityTime;
                Manager.UpdateTime();
                // Four stars are added on each completed run; EndItem and BackToMenu add none.
                Manager.StarsCounter += 4;
                Manager.StarsCounterText.text = Manager.StarsCounter.ToString();
                Manager.listaRespuestas.binding[0].RegistroTiempoActividades.SonidoInicialTiempo = ActivityTimeString;
                // Unlike EndItem, this path stores puntajeRespuestas without subtracting
                // PuntajeDescontado.
                Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.SonidoInicialPuntaje = puntajeRespuestas;
                Manager.CF = true;
                // Setting Manager.SonidoInicial here is what makes a later EndItem keep its
                // records instead of erasing them.
                Manager.SonidoInicial = true;

                SetScreenMapButtonAsFinish(true);
                sonidoFinalScript.gameObject.SetActive(true);
                ReiniciarManager.ReiniciarSonidoInicial();
                ManagerActividadGO.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Clears all highlights and loads the current item's three button images. The prompt text is
    /// set for items 0 and 2 to 6; for item 1 this method leaves the text as it is.
    /// </summary>
    public void cambioSpritesBotones()
    {
        fondoBotonIzquierda.color = notSelectedColor;
        fondoBotonCentro.color = notSelectedColor;
        fondoBotonDerecha.color = notSelectedColor;
        BotonIzquierda.GetComponent<Image>().sprite = imagenesAlternativasBotonIzquierda[preguntaActual];
        BotonCentro.GetComponent<Image>().sprite = imagenesAlternativasBotonCentro[preguntaActual];
        BotonDerecha.GetComponent<Image>().sprite = imagenesAlternativasBotonDerecha[preguntaActual];

        if (preguntaActual == 0 || preguntaActual >= 2)
        {
            textoInstrucciones.text = textosPreguntas[preguntaActual];
        }
    }
    /// <summary>
    /// Confirm handler. The practice item shows a right or wrong popup with its own clip and locks
    /// input. Scored items record "1" or "0" and the chosen word on Manager, play the confirm clip,
    /// lock input and queue cambioSiguientePregunta for 0.5 s after that clip. Values outside 0 to
    /// 6 fall to default and do nothing.
    /// </summary>
    public void checkCorrecta()
    {
        // A scored item is graded only once an option is chosen for it; cambioSiguientePregunta
        // clears isSelected when it moves on, and advances only while it is set.
        if (preguntaActual >= 1 && !isSelected)
        {
            return;
        }
        switch (preguntaActual)
        {
            default:
                break;
            case 0:
                if (botonSeleccionado == respuestasCorrectas[preguntaActual])
                {
                    Debug.Log("Correcto");
                    audioManager.isPlaying = false;
                    audioManager.currentAudio.Stop();
                    audioManager.isPlaying = true;
                    audioManager.currentAudio = audiosCorrecciones[0];
                    audioManager.currentAudio.Play();
                    popUpBien.SetActive(true);
                    BotonInstruccion.interactable = false;
                    BotonIzquierda.enabled = false;
                    BotonDerecha.enabled = false;
                    BotonCentro.enabled = false;
                    BotonConfirmar.interactable = false;
                    // Input stays locked behind popUpBien; only this branch leaves practice mode,
                    // and the stopwatch starts later through changePaginaEjemplo or salirEjemplo.
                    inEjemplo = false;

                }
                else if (botonSeleccionado != respuestasCorrectas[preguntaActual])
                {
                    Debug.Log("incorrecto");
                    popUpMal.SetActive(true);
                    //Desactivar botones hasta popup salir
                    audioManager.isPlaying = false;
                    audioManager.currentAudio.Stop();
                    audioManager.isPlaying = true;
                    audioManager.currentAudio = audiosCorrecciones[1];
                    audioManager.currentAudio.Play();
                    BotonInstruccion.interactable = false;
                    BotonIzquierda.enabled = false;
                    BotonDerecha.enabled = false;
                    BotonCentro.enabled = false;
                    BotonConfirmar.interactable = false;
                    // A wrong practice answer keeps the user on item 0 with inEjemplo still set,
                    // so the practice repeats until it is answered right.
                    preguntaActual = 0;
                }
                break;
            case 1:
                if (botonSeleccionado == respuestasCorrectas[preguntaActual])
                {
                    Debug.Log("Correcto");
                    // The result flag is written first; selectedButton then fills
                    // alternativaMarcada of the same entry from botonSeleccionado and
                    // preguntaActual.
                    Manager.listaRespuestas.binding[0].ListaRespuestasSonidoInicial[preguntaActual - 1].respuestaCorrecta = "1";
                    selectedButton();
                    puntajeRespuestas++;
                    // The right and the wrong branch both lower PuntajeDescontado, so it counts
                    // confirms, not mistakes.
                    if (isSelected)
                    {
                        PuntajeDescontado--;
                    }
                }
                else if (botonSeleccionado != respuestasCorrectas[preguntaActual])
                {
                    Debug.Log("incorrecto");
                    Manager.listaRespuestas.binding[0].ListaRespuestasSonidoInicial[preguntaActual - 1].respuestaCorrecta = "0";
                    selectedButton();
                    if (isSelected)
                    {
                        PuntajeDescontado--;
                    }
                }
                audioManager.isPlaying = false;
                audioManager.currentAudio.Stop();
                audioManager.isPlaying = true;
                audioManager.currentAudio = audioConfirmar;
                audioManager.currentAudio.Play();
                // The confirm clip's length sets the wait: a 1.2 s clip queues
                // cambioSiguientePregunta 1.7 s later.
                TiempoEspera = audioManager.currentAudio.clip.length;
                // The choice, instruction and confirm buttons are disabled here until the next
                // item's StartItem chain unlocks them.
                DisableButtons();
                // isSelected is still set when the queued call runs, which is what lets
                // cambioSiguientePregunta advance.
                tareas.Nueva(TiempoEspera + 0.5f, cambioSiguientePregunta);
                break;
            // Cases 2 to 6 repeat case 1 with their own index, so a change to the scoring steps
            // has to be made in all six.
            case 2:
                if (botonSeleccionado == respuestasCorrectas[preguntaActual])
                {
                    Debug.Log("Correcto");
                    Manager.listaRespuestas.binding[0].ListaRespuestasSonidoInicial[preguntaActual - 1].respuestaCorrecta = "1";
                    selectedButton();
                    puntajeRespuestas++;
                    if (isSelected)
                    {
                        PuntajeDescontado--;
                    }
                }
                else if (botonSeleccionado != respuestasCorrectas[preguntaActual])
                {
                    Debug.Log("incorrecto");
                    Manager.listaRespuestas.binding[0].ListaRespuestasSonidoInicial[preguntaActual - 1].respuestaCorrecta = "0";
                    selectedButton();
                    if (isSelected)
                    {
                        PuntajeDescontado--;
                    }
                }
                audioManager.isPlaying = false;
                audioManager.currentAudio.Stop();
                audioManager.isPlaying = true;
                audioManager.currentAudio = audioConfirmar;
                audioManager.currentAudio.Play();
                TiempoEspera = audioManager.currentAudio.clip.length;
                DisableButtons();
                tareas.Nueva(TiempoEspera + 0.5f, cambioSiguientePregunta);
                break;
            case 3:
                if (botonSeleccionado == respuestasCorrectas[preguntaActual])
                {
                    Debug.Log("Correcto");
                    Manager.listaRespuestas.binding[0].ListaRespuestasSonidoInicial[preguntaActual - 1].respuestaCorrecta = "1";
                    selectedButton();
                    puntajeRespuestas++;

                    if (isSelected)
                    {
                        PuntajeDescontado--;
                    }
                }
                else if (botonSeleccionado != respuestasCorrectas[preguntaActual])
                {
                    Debug.Log("incorrecto");
                    Manager.listaRespuestas.binding[0].ListaRespuestasSonidoInicial[preguntaActual - 1].respuestaCorrecta = "0";
                    selectedButton();
                    if (isSelected)
                    {
                        PuntajeDescontado--;
                    }
                }
                //Instancia de correccion
                audioManager.isPlaying = false;
                audioManager.currentAudio.Stop();
                audioManager.isPlaying = true;
                audioManager.currentAudio = audioConfirmar;
                audioManager.currentAudio.Play();
                TiempoEspera = audioManager.currentAudio.clip.length;
                DisableButtons();
                tareas.Nueva(TiempoEspera + 0.5f, cambioSiguientePregunta);
                break;
            case 4:
                if (botonSeleccionado == respuestasCorrectas[preguntaActual])
                {
                    Debug.Log("Correcto");
                    Manager.listaRespuestas.binding[0].ListaRespuestasSonidoInicial[preguntaActual - 1].respuestaCorrecta = "1";
                    selectedButton();
                    puntajeRespuestas++;

                    if (isSelected)
                    {
                        PuntajeDescontado--;
                    }
                }
                else if (botonSeleccionado != respuestasCorrectas[preguntaActual])
                {
                    Debug.Log("incorrecto");
                    Manager.listaRespuestas.binding[0].ListaRespuestasSonidoInicial[preguntaActual - 1].respuestaCorrecta = "0";
                    selectedButton();
                    if (isSelected)
                    {
                        PuntajeDescontado--;
                    }
                }
                //Instancia de correccion
                audioManager.isPlaying = false;
                audioManager.currentAudio.Stop();
                audioManager.isPlaying = true;
                audioManager.currentAudio = audioConfirmar;
                audioManager.currentAudio.Play();
                TiempoEspera = audioManager.currentAudio.clip.length;
                DisableButtons();
                tareas.Nueva(TiempoEspera + 0.5f, cambioSiguientePregunta);
                break;
            case 5:
                if (botonSeleccionado == respuestasCorrectas[preguntaActual])
                {
                    Debug.Log("Correcto");
                    Manager.listaRespuestas.binding[0].ListaRespuestasSonidoInicial[preguntaActual - 1].respuestaCorrecta = "1";
                    selectedButton();
                    puntajeRespuestas++;

                    if (isSelected)
                    {
                        PuntajeDescontado--;
                    }
                }
                else if (botonSeleccionado != respuestasCorrectas[preguntaActual])
                {
                    Debug.Log("incorrecto");
                    Manager.listaRespuestas.binding[0].ListaRespuestasSonidoInicial[preguntaActual - 1].respuestaCorrecta = "0";
                    selectedButton();
                    if (isSelected)
                    {
                        PuntajeDescontado--;
                    }
                }
                //Instancia de correccion
                audioManager.isPlaying = false;
                audioManager.currentAudio.Stop();
                audioManager.isPlaying = true;
                audioManager.currentAudio = audioConfirmar;
                audioManager.currentAudio.Play();
                TiempoEspera = audioManager.currentAudio.clip.length;
                DisableButtons();
                tareas.Nueva(TiempoEspera + 0.5f, cambioSiguientePregunta);
                break;
            case 6:
                if (botonSeleccionado == respuestasCorrectas[preguntaActual])
                {
                    Debug.Log("Correcto");
                    Manager.listaRespuestas.binding[0].ListaRespuestasSonidoInicial[preguntaActual - 1].respuestaCorrecta = "1";
                    selectedButton();
                    puntajeRespuestas++;

                    if (isSelected)
                    {
                        PuntajeDescontado--;
                    }
                }
                else if (botonSeleccionado != respuestasCorrectas[preguntaActual])
                {
                    Debug.Log("incorrecto");
                    Manager.listaRespuestas.binding[0].ListaRespuestasSonidoInicial[preguntaActual - 1].respuestaCorrecta = "0";
                    selectedButton();
                    if (isSelected)
                    {
                        PuntajeDescontado--;
                    }
                }
                //Instancia de correccion
                audioManager.isPlaying = false;
                audioManager.currentAudio.Stop();
                audioManager.isPlaying = true;
                audioManager.currentAudio = audioConfirmar;
                audioManager.currentAudio.Play();
                TiempoEspera = audioManager.currentAudio.clip.length;
                DisableButtons();
                tareas.Nueva(TiempoEspera + 0.5f, cambioSiguientePregunta);
                break;

        }
    }
    /// <summary>
    /// Dispatches on botonSeleccionado to the matching word writer; any other value, including null
    /// or an empty string, reaches default and records nothing.
    /// </summary>
    public void selectedButton()
    {
        switch (botonSeleccionado)
        {
            default:
                break;
            case "izquierda":
                nameBotonIzquierda();
                break;
            case "centro":
                nameBotonCentro();
                break;
            case "derecha":
                nameBotonDerecha();
                break;



        }
    }
    /// <summary>
    /// Records the left button's word for the current scored item. The words must match the images
    /// in imagenesAlternativasBotonIzquierda, since only the index ties them together. Item 0
    /// reaches default and records nothing.
    /// </summary>
    public void nameBotonIzquierda()
    {
        switch (preguntaActual)
        {
            default:
                break;
            case 1:
                Manager.listaRespuestas.binding[0].ListaRespuestasSonidoInicial[preguntaActual - 1].alternativaMarcada = "Olla";
                break;
            case 2:
                Manager.listaRespuestas.binding[0].ListaRespuestasSonidoInicial[preguntaActual - 1].alternativaMarcada = "Mono";
                break;
            case 3:
                Manager.listaRespuestas.binding[0].ListaRespuestasSonidoInicial[preguntaActual - 1].alternativaMarcada = "Saco";
                break;
            case 4:
                Manager.listaRespuestas.binding[0].ListaRespuestasSonidoInicial[preguntaActual - 1].alternativaMarcada = "Loro";
                break;
            case 5:
                Manager.listaRespuestas.binding[0].ListaRespuestasSonidoInicial[preguntaActual - 1].alternativaMarcada = "Paloma";
                break;
            case 6:
                Manager.listaRespuestas.binding[0].ListaRespuestasSonidoInicial[preguntaActual - 1].alternativaMarcada = "Gusano";
                break;
        }
    }
    /// <summary>
    /// Same as nameBotonIzquierda for the centre button and its images.
    /// </summary>
    public void nameBotonCentro()
    {
        switch (preguntaActual)
        {
            default:
                break;
            case 1:
                Manager.listaRespuestas.binding[0].ListaRespuestasSonidoInicial[preguntaActual - 1].alternativaMarcada = "Uva";
                break;
            case 2:
                Manager.listaRespuestas.binding[0].ListaRespuestasSonidoInicial[preguntaActual - 1].alternativaMarcada = "Raton";
                break;
            case 3:
                Manager.listaRespuestas.binding[0].ListaRespuestasSonidoInicial[preguntaActual - 1].alternativaMarcada = "Cama";
                break;
            case 4:
                Manager.listaRespuestas.binding[0].ListaRespuestasSonidoInicial[preguntaActual - 1].alternativaMarcada = "Taza";
                break;
            case 5:
                Manager.listaRespuestas.binding[0].ListaRespuestasSonidoInicial[preguntaActual - 1].alternativaMarcada = "Caballo";
                break;
            case 6:
                Manager.listaRespuestas.binding[0].ListaRespuestasSonidoInicial[preguntaActual - 1].alternativaMarcada = "Tomate";
                break;
        }
    }
    /// <summary>
    /// Same as nameBotonIzquierda for the right button and its images.
    /// </summary>
    public void nameBotonDerecha()
    {
        switch (preguntaActual)
        {
            default:
                break;
            case 1:
                Manager.listaRespuestas.binding[0].ListaRespuestasSonidoInicial[preguntaActual - 1].alternativaMarcada = "Piña";
                break;
            case 2:
                Manager.listaRespuestas.binding[0].ListaRespuestasSonidoInicial[preguntaActual - 1].alternativaMarcada = "Pala";
                break;
            case 3:
                Manager.listaRespuestas.binding[0].ListaRespuestasSonidoInicial[preguntaActual - 1].alternativaMarcada = "Pera";
                break;
            case 4:
                Manager.listaRespuestas.binding[0].ListaRespuestasSonidoInicial[preguntaActual - 1].alternativaMarcada = "Dado";
                break;
            case 5:
                Manager.listaRespuestas.binding[0].ListaRespuestasSonidoInicial[preguntaActual - 1].alternativaMarcada = "Moto";
                break;
            case 6:
                Manager.listaRespuestas.binding[0].ListaRespuestasSonidoInicial[preguntaActual - 1].alternativaMarcada = "Cocina";
                break;
        }
    }


    /// <summary>
    /// Checks which practice popup is active in the hierarchy. After a right answer it starts the
    /// stopwatch and stops the feedback clip, and after a wrong one it only stops the clip. With
    /// neither popup active it does nothing.
    /// </summary>
    public void changePaginaEjemplo()
    {

        if(popUpBien.activeInHierarchy == true)
        {
            StopwatchScript.StartStopwatch();
            audioManager.isPlaying = false;
            audioManager.currentAudio.Stop();
        }
        else if (popUpMal.activeInHierarchy == true)
        {
            audioManager.isPlaying = false;
            audioManager.currentAudio.Stop();
        }
    }
    /// <summary>
    /// Closes the activity from any point. It hides the popups, records the time and the score
    /// puntajeRespuestas - PuntajeDescontado, drops pending tareas, stops audio, then activates
    /// SonidoFinal and resets. If Manager.SonidoInicial is not yet set, the records just written
    /// are erased again, so only Manager.TestTotalTime keeps the effect.
    /// </summary>
    public void EndItem()
    {
        popUpBien.SetActive(false);
        popUpMal.SetActive(false);

        WorldMap.SetActive(true);
        ActividadSonidoInicial.SetActive(false);
        sonidoFinalScript.enabled = true;
        StopwatchScript.StopStopwatch();
        ActivityTime = StopwatchScript.currentTime;
        ActivityTimeString = (ActivityTime * 1000).ToString("F0");
        StopwatchScript.currentTime = 0;

        Manager.TestTotalTime += ActivityTime;
        Manager.UpdateTime();
        Manager.listaRespuestas.binding[0].RegistroTiempoActividades.SonidoInicialTiempo = ActivityTimeString;
        // This is the only place PuntajeDescontado is read.
        Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.SonidoInicialPuntaje = puntajeRespuestas- PuntajeDescontado;
        if (!Manager.SonidoInicial)
        {
            ErraseData();
        }
        // Pending entries in tareas.listaTareas are dropped so no queued preview or advance step
        // of this item is left after the activity closes.
        tareas.listaTareas.Clear();
        audioManager.isPlaying = false;
        audioManager.currentAudio.Stop();

        sonidoFinalScript.gameObject.SetActive(true);
        ReiniciarManager.ReiniciarSonidoInicial();
        ManagerActividadGO.SetActive(false);


    }
    /// <summary>
    /// Resets this activity's time, score and every answer entry on Manager to empty values;
    /// EndItem and BackToMenu use it when the activity is left unfinished.
    /// </summary>
    private void ErraseData()
    {
        Manager.listaRespuestas.binding[0].RegistroTiempoActividades.SonidoInicialTiempo = "";
        Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.SonidoInicialPuntaje = 0;
        foreach (itemSonidoInicial itemSI in Manager.listaRespuestas.binding[0].ListaRespuestasSonidoInicial)
        {
            itemSI.alternativaMarcada = "";
            itemSI.respuestaCorrecta = "";
        }
    }
    /// <summary>
    /// Abandons the activity for the main menu. The elapsed time still counts toward
    /// Manager.TestTotalTime, but all results are erased and Manager.SonidoInicial is cleared.
    /// </summary>
    public void BackToMenu()
    {
        MainMenu.SetActive(true);
        ActividadSonidoInicial.SetActive(false);
        StopwatchScript.StopStopwatch();
        ActivityTime = StopwatchScript.currentTime;
        StopwatchScript.currentTime = 0;
        Manager.TestTotalTime += ActivityTime;
        Manager.UpdateTime();
        ErraseData();
        Manager.SonidoInicial = false;
        tareas.listaTareas.Clear();
        audioManager.isPlaying = false;
        audioManager.currentAudio.Stop();
        ReiniciarManager.ReiniciarSonidoInicial();
        ManagerActividadGO.SetActive(false);
        // Saving comes after ErraseData and the flag reset, so the stored session holds no partial
        // results for this activity.
        Manager.SaveSessionTemporal();
        Manager.CheckUploadTest();
    }

    /// <summary>
    /// In practice mode the button restarts the whole item chain; in scored items it only replays
    /// the current instruction clip. StartItem does not change inEjemplo, so at most one branch
    /// runs.
    /// </summary>
    public void OnClickBotonInstruccion()
    {
        if (inEjemplo)
        {
            StartItem();
        }
        if (!inEjemplo)
        {
            audioManager.isPlaying = false;
            audioManager.currentAudio.Stop();
            audioManager.isPlaying = true;
            audioManager.currentAudio = audiosInstrucciones[preguntaActual];
            audioManager.currentAudio.Play();
            Debug.Log("PALABRA" + preguntaActual.ToString());
        }
    }
    /// <summary>
    /// First link of the preview chain: highlights and plays the left option, then queues
    /// PlayAudioCentro 1 s after its clip ends. Centre queues right and right queues
    /// DeselectButtons the same way, so clips of 1.5, 2 and 1 s unlock input 7.5 s after this call.
    /// </summary>
    public void PlayAudioIzquierda()
    {
        fondoBotonIzquierda.color = BotonIzquierda.colors.disabledColor;
        fondoBotonCentro.color = notSelectedColor;
        fondoBotonDerecha.color = notSelectedColor;
        BotonIzquierda.Select();
        audioManager.isPlaying = false;
        audioManager.currentAudio.Stop();
        audioManager.isPlaying = true;
        audioManager.currentAudio = audiosBotonIzquierda[preguntaActual];
        audioManager.currentAudio.Play();
        TiempoEspera = audioManager.currentAudio.clip.length;
        tareas.Nueva(TiempoEspera + 1, PlayAudioCentro);
    }
    /// <summary>
    /// Second link: plays the centre option and queues PlayAudioDerecha 1 s after its clip.
    /// </summary>
    public void PlayAudioCentro()
    {
        BotonCentro.Select();
        fondoBotonCentro.color = BotonCentro.colors.disabledColor;
        fondoBotonIzquierda.color = notSelectedColor;
        fondoBotonDerecha.color = notSelectedColor;
        Debug.Log("CENTRO PLAYING");
        audioManager.isPlaying = false;
        audioManager.currentAudio.Stop();
        audioManager.isPlaying = true;
        audioManager.currentAudio = audiosBotonCentro[preguntaActual];
        audioManager.currentAudio.Play();
        TiempoEspera = audioManager.currentAudio.clip.length;
        tareas.Nueva(TiempoEspera + 1f, PlayAudioDerecha);
    }
    /// <summary>
    /// Last option link: plays the right option and queues DeselectButtons 1 s after its clip.
    /// </summary>
    public void PlayAudioDerecha()
    {
        BotonDerecha.Select();
        fondoBotonDerecha.color = BotonCentro.colors.disabledColor;
        fondoBotonIzquierda.color = notSelectedColor;
        fondoBotonCentro.color = notSelectedColor;
        Debug.Log("DERECHA PLAYING");
        audioManager.isPlaying = false;
        audioManager.currentAudio.Stop();
        audioManager.isPlaying = true;
        audioManager.currentAudio = audiosBotonDerecha[preguntaActual];
        audioManager.currentAudio.Play();
        TiempoEspera = audioManager.currentAudio.clip.length;
        tareas.Nueva(TiempoEspera + 1f, DeselectButtons);
    }
    /// <summary>
    /// Starts an item: loads its images, plays its instruction clip, locks every button in
    /// ColorButtons[0] and queues PlayAudioIzquierda. Scored items wait one extra second, so a 3 s
    /// instruction starts the preview at 3 s for item 0 and at 4 s for items 1 to 6.
    /// </summary>
    public void StartItem()
    {
        cambioSpritesBotones();
        audioManager.isPlaying = false;
        audioManager.currentAudio.Stop();
        audioManager.isPlaying = true;
        audioManager.currentAudio = audiosInstrucciones[preguntaActual];
        audioManager.currentAudio.Play();
        BotonInstruccion.interactable = false;
        BotonIzquierda.enabled = false;
        BotonCentro.enabled = false;
        BotonDerecha.enabled = false;
        BotonConfirmar.interactable = false;
        BotonInstruccion.image.color = ColorButtons[0];
        BotonConfirmar.image.color = ColorButtons[0];
        if (preguntaActual == 0)
        {
            TiempoEspera = audioManager.currentAudio.clip.length;
        }
        else if (preguntaActual >= 1)
        {
            TiempoEspera = audioManager.currentAudio.clip.length + 1f;
        }
        tareas.Nueva(TiempoEspera, PlayAudioIzquierda);
    }
    /// <summary>
    /// End of the preview chain: clears highlights and unlocks all five buttons. Option buttons are
    /// toggled through enabled and the instruction and confirm buttons through interactable, so
    /// this must stay matched with StartItem and DisableButtons.
    /// </summary>
    public void DeselectButtons()
    {
        fondoBotonIzquierda.color = notSelectedColor;
        fondoBotonCentro.color = notSelectedColor;
        fondoBotonDerecha.color = notSelectedColor;
        BotonInstruccion.interactable = true;
        BotonIzquierda.enabled = true;
        BotonCentro.enabled = true;
        BotonDerecha.enabled = true;
        BotonConfirmar.interactable = true;
        BotonInstruccion.image.color = ColorButtons[1];
        BotonConfirmar.image.color = ColorButtons[1];

    }
    /// <summary>
    /// Leaves the practice popup: starts the current item's chain, shows textosPreguntas for the
    /// current item whatever cambioSpritesBotones set, and starts the stopwatch.
    /// </summary>
    public void salirEjemplo()
    {
        Debug.Log("starting item");
        StartItem();
        textoInstrucciones.text = textosPreguntas[preguntaActual];
        StopwatchScript.StartStopwatch();

    }
    /// <summary>
    /// BotonConfirmar is locked here, as in StartItem.
    /// </summary>
    public void DisableButtons()
    {
        BotonInstruccion.interactable = false;
        BotonIzquierda.enabled = false;
        BotonCentro.enabled = false;
        BotonDerecha.enabled = false;
        BotonConfirmar.interactable = false;
    }
}
