/*
 * Runs a seven-item picture-choice activity: item 0 is an unscored example and items 1 to 6 are
 * graded, with preguntaActual as the index into every per-item array. StartItem shows the item's
 * sprites and text and plays its instruction clip. It then chains PlayAudioIzquierda,
 * PlayAudioCentro and PlayAudioDerecha through tareas.Nueva, each voicing one option, until
 * DeselectButtons unlocks input. Tapping an option records botonSeleccionado and sets isSelected.
 * Confirming calls checkCorrecta, which shows a popup for the example, or for scored items writes
 * the result into Manager.listaRespuestas.binding[0] and passes cambioSiguientePregunta to
 * tareas.Nueva. After item 6 the results are saved as finished, while EndItem wipes them and
 * leaves instead.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Networking;

/// <summary>
/// Every per-item array (option sprites, option audios, instruction audios, respuestasCorrectas,
/// textosPreguntas) is indexed by preguntaActual, which runs from 0 to 6, so each needs at least
/// seven entries.
/// </summary>
public class SintesisFonemica : MonoBehaviour
{
    [Header("AudioLogic")]
    public AudioLogic audioManager;
    [Header("Alternativas")]
    public ManagerRespuestas Manager;
    public ReiniciarTestsScript ReiniciarManager;
    /// <summary>
    /// Set to "izquierda", "centro" or "derecha" by the tap handlers; checkCorrecta compares it
    /// with respuestasCorrectas[preguntaActual], so those entries must use the same spellings.
    /// </summary>
    public string botonSeleccionado;
    /// <summary>
    /// 0 is the example item and 1 to 6 the scored ones. Answer slots in
    /// ListaRespuestasSintesisFonemica are offset by one, so item 1 writes slot 0 and item 6 writes
    /// slot 5.
    /// </summary>
    public int preguntaActual;
    /// <summary>
    /// True once an option was tapped for the current item; cambioSiguientePregunta only advances
    /// while it is set and clears it when it does.
    /// </summary>
    public bool isSelected;
    public string[] respuestasCorrectas;
    /// <summary>
    /// Count of correct scored answers, from 0 to 6; no method in this class resets it, and it is
    /// written to the results only when item 6 finishes.
    /// </summary>
    public int puntajeRespuestas;
    /// <summary>
    /// Decremented once for each scored answer graded, right or wrong.
    /// </summary>
    public int PuntajeDescontado;

    [Header("Botones")]
    public Button BotonIzquierda;
    public Button BotonCentro;
    public Button BotonDerecha;
    public Color notSelectedColor;
    public Button BotonConfirmar;
    /// <summary>
    /// Wait computed from the length of the clip just started, passed to tareas.Nueva before the
    /// next chained step.
    /// </summary>
    public float TiempoEspera;
    /// <summary>
    /// Index 0 tints the instruction and confirm buttons while StartItem has them locked, index 1
    /// once DeselectButtons unlocks them.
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
    /// <summary>
    /// Played after every scored confirm; its clip length decides when cambioSiguientePregunta is
    /// handed on.
    /// </summary>
    public AudioSource audioConfirmar;

    [Header("Gameobjects Desactivables")]
    public GameObject ActividadSintesisFonemica;
    public GameObject WorldMap;

    public GameObject popupEjemplo;
    /// <summary>
    /// True until the example is answered correctly; OnClickBotonInstruccion uses it to choose
    /// between starting the item and replaying its instruction.
    /// </summary>
    public bool inEjemplo;

    public SintesisFonemica sintesisFonemicaScript;
    public SegmentacionSilabica segmentacionSilabicaScript;

    public SilabaInicial silabaInicialScript;
    public SilabaFinal silabaFinalScript;

    public SonidoInicial sonidoInicialScript;
    public SonidoFinal sonidoFinalScript;

    public GameObject popUpBien;
    public GameObject popUpMal;

    [Header("Textos")]
    public string[] textoCorrecciones;
    public TMP_Text textoInstrucciones;
    public string[] textosPreguntas;

    [Header("Otros")]
    public StopwatchTest StopwatchScript;
    public float ActivityTime;
    public string ActivityTimeString;

    [Header("Audios Instrucciones")]
    public AudioSource[] audiosInstrucciones;
    /// <summary>
    /// Used only for the example: index 0 after a right answer, index 1 after a wrong one.
    /// </summary>
    public AudioSource[] audiosCorrecciones;

    public Button BotonInstruccion;

    [Header("Screen Mapa Button")]
    public Image ScreenMapButtonImage;
    public Sprite ScreenMapFinishSprite;
    public Sprite ScreenMapUnfinishSprite;

    private void SetScreenMapButtonAsFinish(bool isFinish)
    {
        // Called here only with true, when item 6 finishes.
        ScreenMapButtonImage.sprite = isFinish ? ScreenMapFinishSprite : ScreenMapUnfinishSprite;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Reset both here and in OnEnable so the activity restarts at the example each time its
        // object is re-enabled after being turned off at the end.
        preguntaActual = 0;
        inEjemplo = true;
    }

    private void OnEnable()
    {
        preguntaActual = 0;
        inEjemplo = true;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void onClickBotonIzquierda()
    {
        // Tapping marks the option as chosen and replays its word. The chosen background takes the
        // button's disabledColor and the other two return to notSelectedColor.
        isSelected = true;

        botonSeleccionado = "izquierda";
        BotonIzquierda.Select();
        fondoBotonIzquierda.color = BotonIzquierda.colors.disabledColor;
        fondoBotonCentro.color = notSelectedColor;
        fondoBotonDerecha.color = notSelectedColor;
        Debug.Log("IZQUIERDA PLAYING");

        // The current source is stopped before currentAudio is reassigned; otherwise the earlier
        // clip would keep playing over the new one.
        audioManager.isPlaying = false;
        audioManager.currentAudio.Stop();

        audioManager.isPlaying = true;
        audioManager.currentAudio = audiosBotonIzquierda[preguntaActual];
        audioManager.currentAudio.Play();

    }

    /// <summary>
    /// Same steps as onClickBotonIzquierda for the middle option.
    /// </summary>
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

    /// <summary>
    /// Same steps for the right option.
    /// </summary>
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
    /// Acts only when isSelected is true, and clears it first, so a repeated call for the same item
    /// does nothing.
    /// </summary>
    public void cambioSiguientePregunta()
    {
        if(isSelected == true)
        {
            isSelected = false;

            // Items 0 to 5 advance: at 3, preguntaActual becomes 4 and StartItem restarts the
            // instruction-and-options chain for item 4.
            if(preguntaActual < 6)
            {
                preguntaActual++;
                StartItem();
                cambioSpritesBotones();
            }

            else if(preguntaActual>=6)
            {
                // After item 6 the activity object is hidden and the map shown.
                WorldMap.SetActive(true);
                ActividadSintesisFonemica.SetActive(false);

                // The stopwatch is stopped and read before currentTime is zeroed; reversing the
                // order would store 0.
                StopwatchScript.StopStopwatch();
                ActivityTime = StopwatchScript.currentTime;
                // Scaled by 1000 and rounded to a whole number, so 12.3456 becomes "12346".
                ActivityTimeString = (ActivityTime * 1000).ToString("F0");
                StopwatchScript.currentTime = 0;

                // Activity time is added to the test total before UpdateTime. A fixed 6 stars are
                // added whatever the score.
                Manager.TestTotalTime += ActivityTime;
                Manager.UpdateTime();
                Manager.StarsCounter += 6;
                Manager.StarsCounterText.text = Manager.StarsCounter.ToString();

                // Time and score go into binding[0] before SaveSessionTemporal, so the saved
                // session carries them.
                Manager.listaRespuestas.binding[0].RegistroTiempoActividades.SintesisFonemicaTiempo = ActivityTimeString;
                Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.SintesisFonemicaPuntaje = puntajeRespuestas;

                // Marks the activity complete and switches the map button to its finished sprite.
                Manager.CF = true;
                Manager.SintesisFonemica = true;
                SetScreenMapButtonAsFinish(true);

                sintesisFonemicaScript.gameObject.SetActive(false);

                // Saving, the upload check and the login save run only after all results are
                // written. ReiniciarSintesisFonemica and emptying tareas.listaTareas come last.
                Manager.SaveSessionTemporal();
                Manager.CheckUploadTest();

                Manager.LoginScript.SaveDataLogin();
                ReiniciarManager.ReiniciarSintesisFonemica();
                tareas.listaTareas.Clear();
            }
        }
    }

    /// <summary>
    /// Clears all three highlight backgrounds and loads the option sprites for preguntaActual.
    /// </summary>
    public void cambioSpritesBotones()
    {
        fondoBotonIzquierda.color = notSelectedColor;
        fondoBotonCentro.color = notSelectedColor;
        fondoBotonDerecha.color = notSelectedColor;

        BotonIzquierda.GetComponent<Image>().sprite = imagenesAlternativasBotonIzquierda[preguntaActual];
        BotonCentro.GetComponent<Image>().sprite = imagenesAlternativasBotonCentro[preguntaActual];
        BotonDerecha.GetComponent<Image>().sprite = imagenesAlternativasBotonDerecha[preguntaActual];

        // The instruction text is replaced for item 0 and for items 2 onward. At item 1 the text
        // already shown is kept.
        if (preguntaActual == 0)
        {
            textoInstrucciones.text = textosPreguntas[preguntaActual];
        }
        else if (preguntaActual >=2)
        {
            textoInstrucciones.text = textosPreguntas[preguntaActual];
        }
    }


    /// <summary>
    /// Grades the confirmed option for preguntaActual. Item 0 only gives spoken and popup feedback.
    /// Items 1 to 6 record the result and the chosen word, lock input and hand
    /// cambioSiguientePregunta to tareas.Nueva.
    /// </summary>
    public void checkCorrecta()
    {
        // A scored item is graded only once an option is chosen for it; cambioSiguientePregunta
        // clears isSelected when it moves on, and advances only while it is set.
        if (preguntaActual >= 1 && isSelected == false)
        {
            return;
        }
        // Cases 1 to 6 run the same code and differ only in the index. A value outside 0 to 6
        // matches no case, and nothing happens.
        switch (preguntaActual)
        {
            case 0:
                // Right example answer: plays audiosCorrecciones[0], shows popUpBien and locks
                // every button. It sets inEjemplo false so the instruction button later replays
                // words instead of restarting the example. isSelected stays true, so
                // cambioSiguientePregunta can then move from 0 to 1.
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
                    inEjemplo = false;
                }

                // Wrong example answer: shows popUpMal, plays audiosCorrecciones[1] and locks the
                // buttons. inEjemplo stays true, so the instruction button runs StartItem for the
                // example again.
                if (botonSeleccionado != respuestasCorrectas[preguntaActual])
                {
                    Debug.Log("incorrecto");
                    popUpMal.SetActive(true);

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
                    preguntaActual = 0;
                }

                break;

            case 1:
                // The result is stored as the string "1" or "0" in slot preguntaActual - 1, and
                // selectedButton then writes the chosen word into the same slot.
                if (botonSeleccionado == respuestasCorrectas[preguntaActual])
                {
                    Debug.Log("Correcto");

                    Manager.listaRespuestas.binding[0].ListaRespuestasSintesisFonemica[preguntaActual - 1].respuestaCorrecta = "1";

                    selectedButton();

                    puntajeRespuestas += 1;

                    // The guard at the top returns unless isSelected is set, so this decrement
                    // runs for every graded item.
                    if (isSelected == true)
                    {
                        PuntajeDescontado--;
                    }
                }
                else if (botonSeleccionado != respuestasCorrectas[preguntaActual])
                {
                    Debug.Log("incorrecto");

                    Manager.listaRespuestas.binding[0].ListaRespuestasSintesisFonemica[preguntaActual - 1].respuestaCorrecta = "0";

                    selectedButton();

                    if (isSelected == true)
                    {
                        PuntajeDescontado--;
                    }
                }
                // Plays audioConfirmar, locks input and gives tareas.Nueva the clip length plus
                // 0.5 with cambioSiguientePregunta, so a 1.2 s clip gives 1.7. clip.length needs a
                // clip assigned to audioConfirmar.
                audioManager.isPlaying = false;
                audioManager.currentAudio.Stop();

                audioManager.isPlaying = true;
                audioManager.currentAudio = audioConfirmar;
                audioManager.currentAudio.Play();
                TiempoEspera = audioManager.currentAudio.clip.length;
                DisableButtons();
                tareas.Nueva(TiempoEspera + 0.5f, cambioSiguientePregunta);
                break;

            
            case 2:
                // Item 2 grades the same way and writes slot 1.
                if (botonSeleccionado == respuestasCorrectas[preguntaActual])
                {
                    Debug.Log("Correcto");

                    Manager.listaRespuestas.binding[0].ListaRespuestasSintesisFonemica[preguntaActual - 1].respuestaCorrecta = "1";

                    selectedButton();

                    puntajeRespuestas += 1;

                    if (isSelected == true)
                    {
                        PuntajeDescontado--;
                    }
                }
                else if (botonSeleccionado != respuestasCorrectas[preguntaActual])
                {
                    Debug.Log("incorrecto");

                    Manager.listaRespuestas.binding[0].ListaRespuestasSintesisFonemica[preguntaActual - 1].respuestaCorrecta = "0";

                    selectedButton();

                    if (isSelected == true)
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
                // Item 3 writes slot 2.
                if (botonSeleccionado == respuestasCorrectas[preguntaActual])
                {
                    Debug.Log("Correcto");

                    Manager.listaRespuestas.binding[0].ListaRespuestasSintesisFonemica[preguntaActual - 1].respuestaCorrecta = "1";

                    selectedButton();

                    puntajeRespuestas += 1;

                    if (isSelected == true)
                    {
                        PuntajeDescontado--;
                    }
                }
                else if (botonSeleccionado != respuestasCorrectas[preguntaActual])
                {
                    Debug.Log("incorrecto");

                    Manager.listaRespuestas.binding[0].ListaRespuestasSintesisFonemica[preguntaActual - 1].respuestaCorrecta = "0";

                    selectedButton();

                    if (isSelected == true)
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

            case 4:
                // Item 4 writes slot 3.
                if (botonSeleccionado == respuestasCorrectas[preguntaActual])
                {
                    Debug.Log("Correcto");

                    Manager.listaRespuestas.binding[0].ListaRespuestasSintesisFonemica[preguntaActual - 1].respuestaCorrecta = "1";

                    selectedButton();

                    puntajeRespuestas += 1;

                    if (isSelected == true)
                    {
                        PuntajeDescontado--;
                    }
                }
                else if (botonSeleccionado != respuestasCorrectas[preguntaActual])
                {
                    Debug.Log("incorrecto");

                    Manager.listaRespuestas.binding[0].ListaRespuestasSintesisFonemica[preguntaActual - 1].respuestaCorrecta = "0";

                    selectedButton();

                    if (isSelected == true)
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

            case 5:
                // Item 5 writes slot 4.
                if (botonSeleccionado == respuestasCorrectas[preguntaActual])
                {
                    Debug.Log("Correcto");

                    Manager.listaRespuestas.binding[0].ListaRespuestasSintesisFonemica[preguntaActual - 1].respuestaCorrecta = "1";

                    selectedButton();

                    puntajeRespuestas += 1;

                    if (isSelected == true)
                    {
                        PuntajeDescontado--;
                    }
                }
                else if (botonSeleccionado != respuestasCorrectas[preguntaActual])
                {
                    Debug.Log("incorrecto");

                    Manager.listaRespuestas.binding[0].ListaRespuestasSintesisFonemica[preguntaActual - 1].respuestaCorrecta = "0";

                    selectedButton();

                    if (isSelected == true)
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

            case 6:
                // Last scored item: writes slot 5. When the handed-on cambioSiguientePregunta
                // runs, preguntaActual is 6, so it takes the finishing branch.
                if (botonSeleccionado == respuestasCorrectas[preguntaActual])
                {
                    Debug.Log("Correcto");

                    Manager.listaRespuestas.binding[0].ListaRespuestasSintesisFonemica[preguntaActual - 1].respuestaCorrecta = "1";

                    selectedButton();

                    puntajeRespuestas += 1;

                    if (isSelected == true)
                    {
                        PuntajeDescontado--;
                    }
                }
                else if (botonSeleccionado != respuestasCorrectas[preguntaActual])
                {
                    Debug.Log("incorrecto");

                    Manager.listaRespuestas.binding[0].ListaRespuestasSintesisFonemica[preguntaActual - 1].respuestaCorrecta = "0";

                    selectedButton();

                    if (isSelected == true)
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

        }
    }

    /// <summary>
    /// Maps botonSeleccionado to the handler that writes that position's word. Any other value
    /// leaves alternativaMarcada untouched.
    /// </summary>
    public void selectedButton()
    {
        switch (botonSeleccionado)
        {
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
    /// Writes the fixed word for the left option of the current scored item into its answer slot.
    /// Item 0 has no case, so the example never records a word.
    /// </summary>
    public void nameBotonIzquierda()
    {
        switch (preguntaActual)
        {
            case 1:
                Manager.listaRespuestas.binding[0].ListaRespuestasSintesisFonemica[preguntaActual - 1].alternativaMarcada = "Corona";
                break;

            case 2:
                Manager.listaRespuestas.binding[0].ListaRespuestasSintesisFonemica[preguntaActual - 1].alternativaMarcada = "Gato";
                break;

            case 3:
                Manager.listaRespuestas.binding[0].ListaRespuestasSintesisFonemica[preguntaActual - 1].alternativaMarcada = "Piña";
                break;

            case 4:
                Manager.listaRespuestas.binding[0].ListaRespuestasSintesisFonemica[preguntaActual - 1].alternativaMarcada = "Mano";
                break;

            case 5:
                Manager.listaRespuestas.binding[0].ListaRespuestasSintesisFonemica[preguntaActual - 1].alternativaMarcada = "Copa";
                break;

            case 6:
                Manager.listaRespuestas.binding[0].ListaRespuestasSintesisFonemica[preguntaActual - 1].alternativaMarcada = "Pelo";
                break;

        }
    }

    /// <summary>
    /// Same for the middle option: one fixed word per item 1 to 6, none for the example.
    /// </summary>
    public void nameBotonCentro()
    {
        switch (preguntaActual)
        {
            case 1:
                Manager.listaRespuestas.binding[0].ListaRespuestasSintesisFonemica[preguntaActual - 1].alternativaMarcada = "Caballo";
                break;

            case 2:
                Manager.listaRespuestas.binding[0].ListaRespuestasSintesisFonemica[preguntaActual - 1].alternativaMarcada = "Pato";
                break;

            case 3:
                Manager.listaRespuestas.binding[0].ListaRespuestasSintesisFonemica[preguntaActual - 1].alternativaMarcada = "Nido";
                break;

            case 4:
                Manager.listaRespuestas.binding[0].ListaRespuestasSintesisFonemica[preguntaActual - 1].alternativaMarcada = "Mono";
                break;

            case 5:
                Manager.listaRespuestas.binding[0].ListaRespuestasSintesisFonemica[preguntaActual - 1].alternativaMarcada = "Sopa";
                break;

            case 6:
                Manager.listaRespuestas.binding[0].ListaRespuestasSintesisFonemica[preguntaActual - 1].alternativaMarcada = "Pelota";
                break;
        }
    }

    /// <summary>
    /// Same for the right option.
    /// </summary>
    public void nameBotonDerecha()
    {
        switch (preguntaActual)
        {
            case 1:
                Manager.listaRespuestas.binding[0].ListaRespuestasSintesisFonemica[preguntaActual - 1].alternativaMarcada = "Conejo";
                break;

            case 2:
                Manager.listaRespuestas.binding[0].ListaRespuestasSintesisFonemica[preguntaActual - 1].alternativaMarcada = "Gallo";
                break;

            case 3:
                Manager.listaRespuestas.binding[0].ListaRespuestasSintesisFonemica[preguntaActual - 1].alternativaMarcada = "Niña";
                break;

            case 4:
                Manager.listaRespuestas.binding[0].ListaRespuestasSintesisFonemica[preguntaActual - 1].alternativaMarcada = "Mago";
                break;

            case 5:
                Manager.listaRespuestas.binding[0].ListaRespuestasSintesisFonemica[preguntaActual - 1].alternativaMarcada = "Sapo";
                break;

            case 6:
                Manager.listaRespuestas.binding[0].ListaRespuestasSintesisFonemica[preguntaActual - 1].alternativaMarcada = "Galleta";
                break;
        }
    }

    /// <summary>
    /// Runs while an example popup is open. popUpBien is checked first: in that case it starts the
    /// stopwatch and silences the feedback clip. After popUpMal it only silences it. With neither
    /// popup active, nothing happens.
    /// </summary>
    public void changePaginaEjemplo()
    {
        if (popUpBien.activeInHierarchy == true)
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
    /// Leaves the activity unfinished: hides both popups and the activity, shows the map, and
    /// zeroes the stopwatch. It then wipes the stored answers and sets Manager.SintesisFonemica to
    /// false before saving.
    /// </summary>
    public void EndItem()
    {
        popUpBien.SetActive(false);
        popUpMal.SetActive(false);
        WorldMap.SetActive(true);
        ActividadSintesisFonemica.SetActive(false);

        StopwatchScript.StopStopwatch();
        ActivityTime = StopwatchScript.currentTime;
        StopwatchScript.currentTime = 0;

        ErraseData();
        Manager.SintesisFonemica = false;
        // The task list is emptied and audio stopped before ReiniciarSintesisFonemica runs and
        // this object is turned off.
        tareas.listaTareas.Clear();
        audioManager.isPlaying = false;
        audioManager.currentAudio.Stop();
        ReiniciarManager.ReiniciarSintesisFonemica();
        sintesisFonemicaScript.gameObject.SetActive(false);

        Manager.SaveSessionTemporal();
        Manager.CheckUploadTest();
        Manager.LoginScript.SaveDataLogin();
    }

    /// <summary>
    /// Blanks the time string, zeroes the score and clears both fields of every answer slot in
    /// binding[0].
    /// </summary>
    void ErraseData()
    {
        Manager.listaRespuestas.binding[0].RegistroTiempoActividades.SintesisFonemicaTiempo = "";
        Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.SintesisFonemicaPuntaje = 0;

        foreach (var item in Manager.listaRespuestas.binding[0].ListaRespuestasSintesisFonemica)
        {
            item.alternativaMarcada = "";
            item.respuestaCorrecta = "";
        }
    }

    /// <summary>
    /// During the example this starts the whole item; afterwards it only replays
    /// audiosInstrucciones[preguntaActual]. StartItem does not change inEjemplo, so only one of the
    /// two branches runs per call.
    /// </summary>
    public void OnClickBotonInstruccion()
    {
        if (inEjemplo == true)
        {
            StartItem();
        }

        if (inEjemplo == false)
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
    /// First link of the option chain. It highlights and voices the left option, then gives
    /// tareas.Nueva the clip length plus 1 with PlayAudioCentro, so a 0.8 s clip gives 1.8. Unlike
    /// the tap handlers, it sets neither isSelected nor botonSeleccionado, so this playback never
    /// counts as a choice.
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
    /// Second link: voices the middle option and hands on PlayAudioDerecha after its clip length
    /// plus 1.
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

        tareas.Nueva(TiempoEspera + 1, PlayAudioDerecha);

    }

    /// <summary>
    /// Last link: voices the right option, then hands on DeselectButtons after its clip length plus
    /// 1, which unlocks input.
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

        tareas.Nueva(TiempoEspera + 1, DeselectButtons);
    }

    /// <summary>
    /// Loads preguntaActual's sprites, plays its instruction, locks every button and tints the
    /// instruction and confirm buttons with ColorButtons[0]. It then starts the option chain.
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

        // The example waits exactly the instruction clip's length before the first option, while
        // scored items wait one second more. A 2.0 s clip gives 2.0 at item 0 and 3.0 at item 4.
        if (preguntaActual == 0)
        {
            TiempoEspera = audioManager.currentAudio.clip.length;
        }
        else if(preguntaActual >= 1)
        {
            TiempoEspera = audioManager.currentAudio.clip.length + 1;
        }
        
        tareas.Nueva(TiempoEspera, PlayAudioIzquierda);
    }

    /// <summary>
    /// End of the chain: clears highlights, re-enables all five buttons and applies the unlocked
    /// tint ColorButtons[1].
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
    /// Restarts the current item, sets its instruction text directly even at item 1 (which
    /// cambioSpritesBotones leaves unchanged), and starts the stopwatch.
    /// </summary>
    public void salirEjemplo()
    {
        StartItem();
        textoInstrucciones.text = textosPreguntas[preguntaActual];
        StopwatchScript.StartStopwatch();
    }

    /// <summary>
    /// BotonConfirmar is locked here too. Input is back only after the next item's StartItem chain
    /// runs to DeselectButtons.
    /// </summary>
    public void DisableButtons()
    {
        // Unlike StartItem, no tint is applied here, so the buttons keep the ColorButtons[1]
        // colour set by DeselectButtons.
        BotonInstruccion.interactable = false;
        BotonIzquierda.enabled = false;
        BotonCentro.enabled = false;
        BotonDerecha.enabled = false;
        BotonConfirmar.interactable = false;

    }
}
