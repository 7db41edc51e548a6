/*
 * Runs a three-choice listening activity with one example item (preguntaActual 0) and six scored
 * items (1 to 6). StartItem shows the item's pictures, plays its instruction and locks the
 * controls, then chains PlayAudioIzquierda, PlayAudioCentro and PlayAudioDerecha through
 * tareas.Nueva, ending in DeselectButtons, which unlocks them. A click on an option stores it in
 * botonSeleccionado and isSelected, and checkCorrecta grades it: the example only shows a right or
 * wrong popup, while scored items write to Manager's answer list and queue cambioSiguientePregunta
 * after the confirmation sound. After item 6 the activity stores its time and score, marks itself
 * done on Manager and saves, while EndItem and BackToMenu leave early and may wipe stored results
 * through ErraseData. Every sound goes through audioManager.currentAudio, which is stopped before
 * each new clip, so that field must already reference an AudioSource before any of these methods
 * runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class SilabaFinal : MonoBehaviour
{
    [Header("AudioLogic")]
    public AudioLogic audioManager;

    [Header("Alternativas")]
    public ManagerRespuestas Manager;
    /// <summary>
    /// ReiniciarSilabaFinal is called on it on every exit path (completion, EndItem, BackToMenu),
    /// just before ManagerActividadGO is hidden.
    /// </summary>
    public ReiniciarTestsScript ReiniciarManager;
    /// <summary>
    /// Holds "izquierda", "centro" or "derecha" after a click; checkCorrecta compares it as-is with
    /// respuestasCorrectas and selectedButton switches on it, so both need exactly these spellings.
    /// </summary>
    public string botonSeleccionado;
    /// <summary>
    /// 0 is the example item and 1 to 6 are scored items; it indexes every per-item array, so those
    /// arrays need at least seven entries, while Manager's ListaRespuestasSilabaFinal is indexed
    /// with preguntaActual - 1 and needs six.
    /// </summary>
    public int preguntaActual;
    /// <summary>
    /// Set by any option click and cleared only by cambioSiguientePregunta; scored items are
    /// graded, and the activity advances, only while it is true.
    /// </summary>
    public bool isSelected;
    public string[] respuestasCorrectas;
    /// <summary>
    /// Counts correct scored answers, so it ranges from 0 to 6 within one run; it is written to
    /// RegistroPuntajeActividades when item 6 completes.
    /// </summary>
    public int puntajeRespuestas;
    /// <summary>
    /// Drops by one for every graded scored item, right or wrong, because the guard at the top of
    /// checkCorrecta ensures isSelected is true there.
    /// </summary>
    public int PuntajeDescontado;

    [Header("Botones")]
    public Button BotonIzquierda;
    public Button BotonCentro;
    public Button BotonDerecha;
    /// <summary>
    /// Background color for options that are not the current choice; also applied to all three when
    /// a new item loads.
    /// </summary>
    public Color notSelectedColor;
    public Button BotonConfirmar;
    /// <summary>
    /// Delay in seconds that was last handed to tareas.Nueva; each scheduling step overwrites it
    /// from the clip just started.
    /// </summary>
    public float TiempoEspera;
    /// <summary>
    /// Index 0 is the look given to the instruction and confirm buttons while locked (StartItem),
    /// index 1 the look when unlocked (DeselectButtons).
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
    /// Played after every scored answer; its clip length plus 0.5 s is the wait before the next
    /// item.
    /// </summary>
    public AudioSource audioConfirmar;

    [Header("Gameobjects Desactivables")]
    public GameObject ActividadSilabaFinal;
    public GameObject WorldMap;
    public GameObject popupEjemplo;
    /// <summary>
    /// True until the example is answered correctly; decides whether the instruction button starts
    /// the item or just replays its instruction.
    /// </summary>
    public bool inEjemplo;
    public SonidoFinal sonidoFinalScript;
    public GameObject MainMenu;
    public GameObject ManagerActividadGO;
    public GameObject popUpBien;
    public GameObject popUpMal;
    public SonidoInicial sonidoInicialScript;

    [Header("Textos")] 
    public string[] textoCorrecciones;
    public TMP_Text textoInstrucciones;
    /// <summary>
    /// Instruction text per item, indexed by preguntaActual.
    /// </summary>
    public string[] textosPreguntas;

    [Header("Otros")]
    public StopwatchTest StopwatchScript;

    /// <summary>
    /// Seconds read from StopwatchScript.currentTime when the activity ends.
    /// </summary>
    public float ActivityTime;
    /// <summary>
    /// The same time in whole milliseconds as text; only filled on completion.
    /// </summary>
    public string ActivityTimeString;

    [Header("Audios Instrucciones")]
    public AudioSource[] audiosInstrucciones;
    /// <summary>
    /// Index 0 is played for a right example answer, index 1 for a wrong one.
    /// </summary>
    public AudioSource[] audiosCorrecciones;
    public Button BotonInstruccion;

    [Header("Screen Mapa Button")]
    public Image ScreenMapButtonImage;
    public Sprite ScreenMapFinishSprite;
    public Sprite ScreenMapUnfinishSprite;
    
    /// <summary>
    /// Switches the map button between its finished and unfinished sprites.
    /// </summary>
    void SetScreenMapButtonAsFinish(bool isFinish)
    {
        ScreenMapButtonImage.sprite = isFinish ? ScreenMapFinishSprite : ScreenMapUnfinishSprite;
    }

    /// <summary>
    /// Start and OnEnable both reset to the example item, so reactivating the object always
    /// restarts the activity from the example.
    /// </summary>
    void Start()
    {
        preguntaActual = 0;
        inEjemplo = true;
    }

    void OnEnable()
    {
        preguntaActual = 0;
        inEjemplo = true;
    }

    void Update()
    {
    }

    /// <summary>
    /// Highlights the left option, remembers it as the choice and plays its clip for the current
    /// item.
    /// </summary>
    public void onClickBotonIzquierda()
    {
        isSelected = true;
        botonSeleccionado = "izquierda";
        BotonIzquierda.Select();
        // The chosen option's background takes the button's disabledColor from its ColorBlock; the
        // other two go back to notSelectedColor.
        fondoBotonIzquierda.color = BotonIzquierda.colors.disabledColor;
        fondoBotonCentro.color = notSelectedColor;
        fondoBotonDerecha.color = notSelectedColor;

        Debug.Log("IZQUIERDA PLAYING");
        audioManager.isPlaying = false;
        // The previous clip is stopped before currentAudio is replaced, so only one sound plays at
        // a time.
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
    /// Moves to the next item or, after item 6, finishes the activity; queued by checkCorrecta once
    /// the confirmation sound has played.
    /// </summary>
    public void cambioSiguientePregunta()
    {
        // Without a stored choice nothing happens, and clearing the flag first means a second
        // queued call for the same item does nothing.
        if (isSelected)
        {
            isSelected = false;

            // Items 1 to 5 advance; for example 3 becomes 4 and StartItem loads item 4.
            if (preguntaActual < 6)
            {
                preguntaActual++;
                StartItem();
                // StartItem already calls cambioSpritesBotones, so this repeats the same sprite
                // and color update.
                cambioSpritesBotones();
            }
            else if (preguntaActual >= 6)
            {
                WorldMap.SetActive(true);
                ActividadSilabaFinal.SetActive(false);
                sonidoInicialScript.enabled = true;
                StopwatchScript.StopStopwatch();
                ActivityTime = StopwatchScript.currentTime;
                // Converts seconds to whole milliseconds, e.g. 12.3456 s becomes 12345.6 and "F0"
                // rounds it to "12346".
                ActivityTimeString = (ActivityTime * 1000).ToString("F0");
                StopwatchScript.currentTime = 0f;
                Manager.TestTotalTime += ActivityTime;
                Manager.UpdateTime();
                // Completing the activity always awards 4 stars, and the counter text is refreshed
                // right after.
                Manager.StarsCounter += 4;
                Manager.StarsCounterText.text = Manager.StarsCounter.ToString();

                // Time and score go into the first entry of Manager.listaRespuestas.binding.
                Manager.listaRespuestas.binding[0].RegistroTiempoActividades.SilabaFinalTiempo = ActivityTimeString;
                Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.SilabaFinalPuntaje = puntajeRespuestas;
                // Setting Manager.SilabaFinal to true is what later makes EndItem keep these
                // results instead of erasing them.
                Manager.CF = true;
                Manager.SilabaFinal = true;
                SetScreenMapButtonAsFinish(true);
                // Both saves run before the reset so they capture the results just written.
                Manager.SaveSessionTemporal();
                Manager.LoginScript.SaveDataLogin();

                sonidoInicialScript.gameObject.SetActive(true);
                ReiniciarManager.ReiniciarSilabaFinal();
                ManagerActividadGO.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Loads the current item's pictures into the three buttons and clears any highlight.
    /// </summary>
    public void cambioSpritesBotones()
    {
        fondoBotonIzquierda.color = notSelectedColor;
        fondoBotonCentro.color = notSelectedColor;
        fondoBotonDerecha.color = notSelectedColor;
        BotonIzquierda.GetComponent<Image>().sprite = imagenesAlternativasBotonIzquierda[preguntaActual];
        BotonCentro.GetComponent<Image>().sprite = imagenesAlternativasBotonCentro[preguntaActual];
        BotonDerecha.GetComponent<Image>().sprite = imagenesAlternativasBotonDerecha[preguntaActual];

        // Item 1 is skipped here, so its instruction text stays whatever was set last, for
        // instance by salirEjemplo.
        if(preguntaActual == 0 || preguntaActual >= 2)
        {
            textoInstrucciones.text = textosPreguntas[preguntaActual];
        }
    }

    /// <summary>
    /// Grades the current choice; the example only gives feedback, while items 1 to 6 are recorded
    /// and scored.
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
            //Ejemplo 
            case 0:
                // The example is not gated by isSelected; if nothing was clicked,
                // botonSeleccionado keeps whatever it held before and is compared as it is.
                if (botonSeleccionado == respuestasCorrectas[preguntaActual])
                {
                    Debug.Log("Correcto");
                    popUpBien.SetActive(true);
                    audioManager.isPlaying = false;
                    audioManager.currentAudio.Stop();
                    audioManager.isPlaying = true;
                    audioManager.currentAudio = audiosCorrecciones[0];
                    audioManager.currentAudio.Play();
                    // All controls stay locked while the popup is shown; changePaginaEjemplo and
                    // salirEjemplo handle what follows.
                    BotonInstruccion.interactable = false;

                    BotonIzquierda.enabled = false;
                    BotonDerecha.enabled = false;
                    BotonCentro.enabled = false;
                    BotonConfirmar.interactable = false;
                    // Only a right example answer ends example mode, so the instruction button
                    // then replays audio instead of restarting the item.
                    inEjemplo = false;
                }
                else if (botonSeleccionado != respuestasCorrectas[preguntaActual])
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
                    // A wrong example answer keeps the activity on the example item.
                    preguntaActual = 0;
                }
                break;

            // Cases 1 to 6 run the same steps and differ only in the item index they record.
            case 1:
                if (botonSeleccionado == respuestasCorrectas[preguntaActual])
                {
                    Debug.Log("Correcto");
                    // Answer slot 0 belongs to item 1, because the example item has no slot.
                    Manager.listaRespuestas.binding[0].ListaRespuestasSilabaFinal[preguntaActual - 1].respuestaCorrecta = "1";
                    selectedButton();
                    puntajeRespuestas += 1;

                    // Always true here because of the guard at the top of the method.
                    if (isSelected)
                    {
                        PuntajeDescontado -= 1;
                    }
                }
                else if (botonSeleccionado != respuestasCorrectas[preguntaActual])
                {
                    Debug.Log("incorrecto");
                    Manager.listaRespuestas.binding[0].ListaRespuestasSilabaFinal[preguntaActual - 1].respuestaCorrecta = "0";
                    selectedButton();

                    if (isSelected)
                    {
                        PuntajeDescontado -= 1;
                    }
                }
                audioManager.isPlaying = false;
                audioManager.currentAudio.Stop();
                audioManager.isPlaying = true;
                audioManager.currentAudio = audioConfirmar;
                audioManager.currentAudio.Play();
                // For example, a 1.5 s confirmation clip means cambioSiguientePregunta runs 2 s
                // later.
                TiempoEspera = audioManager.currentAudio.clip.length;

                // isSelected stays true until cambioSiguientePregunta runs, so without this lock a
                // second confirm during the wait would grade and score the same item again.
                DisableButtons();
                tareas.Nueva(TiempoEspera + 0.5f, () => cambioSiguientePregunta());
                break;

            case 2:
                if (botonSeleccionado == respuestasCorrectas[preguntaActual])
                {
                    Debug.Log("Correcto");
                    Manager.listaRespuestas.binding[0].ListaRespuestasSilabaFinal[preguntaActual - 1].respuestaCorrecta = "1";
                    selectedButton();
                    puntajeRespuestas += 1;

                    if (isSelected)
                    {
                        PuntajeDescontado -= 1;
                    }
                }
                else if (botonSeleccionado != respuestasCorrectas[preguntaActual])
                {
                    Debug.Log("incorrecto");
                    Manager.listaRespuestas.binding[0].ListaRespuestasSilabaFinal[preguntaActual - 1].respuestaCorrecta = "0";
                    selectedButton();

                    if (isSelected)
                    {
                        PuntajeDescontado -= 1;
                    }
                }
                audioManager.isPlaying = false;
                audioManager.currentAudio.Stop();
                audioManager.isPlaying = true;
                audioManager.currentAudio = audioConfirmar;
                audioManager.currentAudio.Play();
                TiempoEspera = audioManager.currentAudio.clip.length;

                DisableButtons();
                tareas.Nueva(TiempoEspera + 0.5f, () => cambioSiguientePregunta());
                break;

            case 3:
                if (botonSeleccionado == respuestasCorrectas[preguntaActual])
                {
                    Debug.Log("Correcto");
                    Manager.listaRespuestas.binding[0].ListaRespuestasSilabaFinal[preguntaActual - 1].respuestaCorrecta = "1";
                    selectedButton();
                    puntajeRespuestas += 1;

                    if (isSelected)
                    {
                        PuntajeDescontado -= 1;
                    }
                }
                else if (botonSeleccionado != respuestasCorrectas[preguntaActual])
                {
                    Debug.Log("incorrecto");
                    Manager.listaRespuestas.binding[0].ListaRespuestasSilabaFinal[preguntaActual - 1].respuestaCorrecta = "0";
                    selectedButton();

                    if (isSelected)
                    {
                        PuntajeDescontado -= 1;
                    }
                }
                audioManager.isPlaying = false;
                audioManager.currentAudio.Stop();
                audioManager.isPlaying = true;
                audioManager.currentAudio = audioConfirmar;
                audioManager.currentAudio.Play();
                TiempoEspera = audioManager.currentAudio.clip.length;

                DisableButtons();
                tareas.Nueva(TiempoEspera + 0.5f, () => cambioSiguientePregunta());
                break;

            case 4:
                if (botonSeleccionado == respuestasCorrectas[preguntaActual])
                {
                    Debug.Log("Correcto");
                    Manager.listaRespuestas.binding[0].ListaRespuestasSilabaFinal[preguntaActual - 1].respuestaCorrecta = "1";
                    selectedButton();
                    puntajeRespuestas += 1;

                    if (isSelected)
                    {
                        PuntajeDescontado -= 1;
                    }
                }
                else if (botonSeleccionado != respuestasCorrectas[preguntaActual])
                {
                    Debug.Log("incorrecto");
                    Manager.listaRespuestas.binding[0].ListaRespuestasSilabaFinal[preguntaActual - 1].respuestaCorrecta = "0";
                    selectedButton();

                    if (isSelected)
                    {
                        PuntajeDescontado -= 1;
                    }
                }
                audioManager.isPlaying = false;
                audioManager.currentAudio.Stop();
                audioManager.isPlaying = true;
                audioManager.currentAudio = audioConfirmar;
                audioManager.currentAudio.Play();
                TiempoEspera = audioManager.currentAudio.clip.length;

                DisableButtons();
                tareas.Nueva(TiempoEspera + 0.5f, () => cambioSiguientePregunta());
                break;

            case 5:
                if (botonSeleccionado == respuestasCorrectas[preguntaActual])
                {
                    Debug.Log("Correcto");
                    Manager.listaRespuestas.binding[0].ListaRespuestasSilabaFinal[preguntaActual - 1].respuestaCorrecta = "1";
                    selectedButton();
                    puntajeRespuestas += 1;

                    if (isSelected)
                    {
                        PuntajeDescontado -= 1;
                    }
                }
                else if (botonSeleccionado != respuestasCorrectas[preguntaActual])
                {
                    Debug.Log("incorrecto");
                    Manager.listaRespuestas.binding[0].ListaRespuestasSilabaFinal[preguntaActual - 1].respuestaCorrecta = "0";
                    selectedButton();

                    if (isSelected)
                    {
                        PuntajeDescontado -= 1;
                    }
                }
                audioManager.isPlaying = false;
                audioManager.currentAudio.Stop();
                audioManager.isPlaying = true;
                audioManager.currentAudio = audioConfirmar;
                audioManager.currentAudio.Play();
                TiempoEspera = audioManager.currentAudio.clip.length;

                DisableButtons();
                tareas.Nueva(TiempoEspera + 0.5f, () => cambioSiguientePregunta());
                break;

            // Last scored item; the cambioSiguientePregunta it queues takes the finishing branch
            // because preguntaActual is 6.
            case 6:
                if (botonSeleccionado == respuestasCorrectas[preguntaActual])
                {
                    Debug.Log("Correcto");
                    Manager.listaRespuestas.binding[0].ListaRespuestasSilabaFinal[preguntaActual - 1].respuestaCorrecta = "1";
                    selectedButton();
                    puntajeRespuestas += 1;

                    if (isSelected)
                    {
                        PuntajeDescontado -= 1;
                    }
                }
                else if (botonSeleccionado != respuestasCorrectas[preguntaActual])
                {
                    Debug.Log("incorrecto");
                    Manager.listaRespuestas.binding[0].ListaRespuestasSilabaFinal[preguntaActual - 1].respuestaCorrecta = "0";
                    selectedButton();

                    if (isSelected)
                    {
                        PuntajeDescontado -= 1;
                    }
                }
                audioManager.isPlaying = false;
                audioManager.currentAudio.Stop();
                audioManager.isPlaying = true;
                audioManager.currentAudio = audioConfirmar;
                audioManager.currentAudio.Play();
                TiempoEspera = audioManager.currentAudio.clip.length;

                DisableButtons();
                tareas.Nueva(TiempoEspera + 0.5f, () => cambioSiguientePregunta());
                break;
        }
    }

    /// <summary>
    /// Records which option was picked; a value other than the three known ones records nothing.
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
    /// Stores the word shown on the left option for items 1 to 6; the example item records nothing.
    /// </summary>
    public void nameBotonIzquierda()
    {
        switch (preguntaActual)
        {
            case 1:
                Manager.listaRespuestas.binding[0].ListaRespuestasSilabaFinal[preguntaActual - 1].alternativaMarcada = "Vela";
                break;

            case 2:
                Manager.listaRespuestas.binding[0].ListaRespuestasSilabaFinal[preguntaActual - 1].alternativaMarcada = "Taza";
                break;

            case 3:
                Manager.listaRespuestas.binding[0].ListaRespuestasSilabaFinal[preguntaActual - 1].alternativaMarcada = "Galleta";
                break;

            case 4:
                Manager.listaRespuestas.binding[0].ListaRespuestasSilabaFinal[preguntaActual - 1].alternativaMarcada = "Ocho";
                break;

            case 5:
                Manager.listaRespuestas.binding[0].ListaRespuestasSilabaFinal[preguntaActual - 1].alternativaMarcada = "Cepillo";
                break;

            case 6:
                Manager.listaRespuestas.binding[0].ListaRespuestasSilabaFinal[preguntaActual - 1].alternativaMarcada = "Cama";
                break;

        }
    }

    /// <summary>
    /// Same as nameBotonIzquierda for the centre option.
    /// </summary>
    public void nameBotonCentro()
    {
        switch (preguntaActual)
        {
            case 1:
                Manager.listaRespuestas.binding[0].ListaRespuestasSilabaFinal[preguntaActual - 1].alternativaMarcada = "Pino";
                break;

            case 2:
                Manager.listaRespuestas.binding[0].ListaRespuestasSilabaFinal[preguntaActual - 1].alternativaMarcada = "Sapo";
                break;

            case 3:
                Manager.listaRespuestas.binding[0].ListaRespuestasSilabaFinal[preguntaActual - 1].alternativaMarcada = "Tomate";
                break;

            case 4:
                Manager.listaRespuestas.binding[0].ListaRespuestasSilabaFinal[preguntaActual - 1].alternativaMarcada = "Llave";
                break;

            case 5:
                Manager.listaRespuestas.binding[0].ListaRespuestasSilabaFinal[preguntaActual - 1].alternativaMarcada = "Silla";
                break;

            case 6:
                Manager.listaRespuestas.binding[0].ListaRespuestasSilabaFinal[preguntaActual - 1].alternativaMarcada = "Candado";
                break;

        }
    }

    /// <summary>
    /// Same as nameBotonIzquierda for the right option.
    /// </summary>
    public void nameBotonDerecha()
    {
        switch (preguntaActual)
        {
            case 1:
                Manager.listaRespuestas.binding[0].ListaRespuestasSilabaFinal[preguntaActual - 1].alternativaMarcada = "Pelo";
                break;

            case 2:
                Manager.listaRespuestas.binding[0].ListaRespuestasSilabaFinal[preguntaActual - 1].alternativaMarcada = "Saco";
                break;

            case 3:
                Manager.listaRespuestas.binding[0].ListaRespuestasSilabaFinal[preguntaActual - 1].alternativaMarcada = "Cocina";
                break;

            case 4:
                Manager.listaRespuestas.binding[0].ListaRespuestasSilabaFinal[preguntaActual - 1].alternativaMarcada = "Coche";
                break;

            case 5:
                Manager.listaRespuestas.binding[0].ListaRespuestasSilabaFinal[preguntaActual - 1].alternativaMarcada = "Moto";
                break;

            case 6:
                Manager.listaRespuestas.binding[0].ListaRespuestasSilabaFinal[preguntaActual - 1].alternativaMarcada = "Caballo";
                break;

        }
    }

    /// <summary>
    /// Only the right-answer popup starts the stopwatch, so timing begins once the example is
    /// passed; both popups stop the correction sound.
    /// </summary>
    public void changePaginaEjemplo()
    {
        if (popUpBien.activeInHierarchy)
        {
            StopwatchScript.StartStopwatch();
            audioManager.isPlaying = false;
            audioManager.currentAudio.Stop();
        }
        else if (popUpMal.activeInHierarchy)
        {
         
            audioManager.isPlaying = false;
            audioManager.currentAudio.Stop();
        }
    }

    /// <summary>
    /// Leaves the activity early for the world map without awarding stars.
    /// </summary>
    public void EndItem()
    {
        popUpBien.SetActive(false);
        popUpMal.SetActive(false);

        WorldMap.SetActive(true);

        ActividadSilabaFinal.SetActive(false);

        sonidoInicialScript.enabled = true;

        // The elapsed time is still added to Manager.TestTotalTime even though the activity was
        // not finished.
        StopwatchScript.StopStopwatch();
        ActivityTime = StopwatchScript.currentTime;
        StopwatchScript.currentTime = 0f;
        Manager.TestTotalTime += ActivityTime;
        Manager.StarsCounterText.text = Manager.StarsCounter.ToString();

        // Results from an earlier completed run are kept; otherwise the partial answers of this
        // run are wiped.
        if (Manager.SilabaFinal != true)
        {
            ErraseData();
        }
        Manager.SaveSessionTemporal();
        Manager.LoginScript.SaveDataLogin();
        // Clears the queue of tareas so playback or advance steps queued earlier are dropped when
        // leaving.
        tareas.listaTareas.Clear();

        audioManager.isPlaying = false;
        audioManager.currentAudio.Stop();

        sonidoInicialScript.gameObject.SetActive(true);
        ReiniciarManager.ReiniciarSilabaFinal();

        ManagerActividadGO.SetActive(false);

    }

    /// <summary>
    /// Blanks the stored time, zeroes the score and clears every answer entry of this activity.
    /// </summary>
    void ErraseData()
    {
        Manager.listaRespuestas.binding[0].RegistroTiempoActividades.SilabaFinalTiempo = "";
        Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.SilabaFinalPuntaje = 0;

        foreach (var item in Manager.listaRespuestas.binding[0].ListaRespuestasSilabaFinal)
        {
            item.alternativaMarcada = "";
            item.respuestaCorrecta = "";
        }
    }

    /// <summary>
    /// Goes back to the main menu, always wiping this activity's results and clearing its completed
    /// flag, unlike EndItem.
    /// </summary>
    public void BackToMenu()
    {
        MainMenu.SetActive(true);

        ActividadSilabaFinal.SetActive(false);

        StopwatchScript.StopStopwatch();
        ActivityTime = StopwatchScript.currentTime;
        StopwatchScript.currentTime = 0f;
        Manager.TestTotalTime += ActivityTime;
        Manager.StarsCounterText.text = Manager.StarsCounter.ToString();
        ErraseData();
        Manager.SilabaFinal = false;
        tareas.listaTareas.Clear();

        audioManager.isPlaying = false;
        audioManager.currentAudio.Stop();

        ReiniciarManager.ReiniciarSilabaFinal();

        ManagerActividadGO.SetActive(false);
        Manager.SaveSessionTemporal();
        Manager.LoginScript.SaveDataLogin();
        // Runs after both saves, so it sees the wiped results.
        Manager.CheckUploadTest();
    }

    /// <summary>
    /// Before the example is passed it restarts the whole item, including option playback;
    /// afterwards it only replays the instruction for the current item.
    /// </summary>
    public void OnClickBotonInstruccion()
    {
        if (inEjemplo == true)
        {
            StartItem();
        }
        else if (inEjemplo == false)
        {
            audioManager.isPlaying = false;
            audioManager.currentAudio.Stop();
            audioManager.isPlaying = true;
            audioManager.currentAudio = audiosInstrucciones[preguntaActual];
            audioManager.currentAudio.Play();
            Debug.Log("PALABRA" + preguntaActual);
        }
    }

    /// <summary>
    /// First step of the automatic playback; each step waits its own clip length plus 1 s, so a 2 s
    /// left clip starts the centre clip 3 s later.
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
        tareas.Nueva(TiempoEspera + 1f, () => PlayAudioCentro());
    }

    /// <summary>
    /// Second step of the chain, queued by PlayAudioIzquierda.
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
        tareas.Nueva(TiempoEspera + 1f, () => PlayAudioDerecha());
    }

    /// <summary>
    /// Last step of the chain; it queues DeselectButtons to unlock the controls.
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
        tareas.Nueva(TiempoEspera + 1f, () => DeselectButtons());
    }

    /// <summary>
    /// Loads the item and plays its instruction with every control locked, then starts the option
    /// playback chain.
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

        // The example starts option playback right after its instruction; scored items add 1 s,
        // e.g. a 3 s instruction leads to a 4 s wait.
        if (preguntaActual == 0)
        {
            TiempoEspera = audioManager.currentAudio.clip.length;
        }
        else if (preguntaActual >= 1)
        {
            TiempoEspera = audioManager.currentAudio.clip.length + 1f;
        }

        tareas.Nueva(TiempoEspera, () => PlayAudioIzquierda());
    }

    /// <summary>
    /// Ends the automatic playback: clears highlights and unlocks all controls with the
    /// ColorButtons[1] look.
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
    /// Restarts the current item, sets its instruction text and starts the stopwatch.
    /// </summary>
    public void salirEjemplo()
    {
        Debug.Log("starting item");
        StartItem();
        textoInstrucciones.text = textosPreguntas[preguntaActual];

        StopwatchScript.StartStopwatch();
    }

    /// <summary>
    /// Like StartItem, this locks BotonConfirmar.
    /// </summary>
    public void DisableButtons()
    {
        // Leaves the button colors unchanged, so the instruction and confirm buttons keep their
        // unlocked ColorButtons[1] look while locked.
        BotonInstruccion.interactable = false;

        BotonIzquierda.enabled = false;
        BotonCentro.enabled = false;
        BotonDerecha.enabled = false;
        BotonConfirmar.interactable = false;
    }
}
