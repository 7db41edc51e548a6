/*
 * Runs an initial-syllable picture test with three options per item: item 0 is a practice example
 * graded with a right or wrong popup, and items 1 to 6 are scored and written into
 * Manager.listaRespuestas.binding[0]. StartItem sets the pictures and text, plays the item's
 * instruction, then hands a chain of calls to tareas.Nueva that plays the left, centre and right
 * option audio in turn until DeselectButtons unlocks the controls. Clicking an option stores
 * botonSeleccionado and sets isSelected; confirming calls checkCorrecta, which records the answer
 * and hands cambioSiguientePregunta to tareas.Nueva to move on. After item 6 the time, score and
 * completion flags go to the Manager; EndItem and BackToMap are the two ways out before that.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SilabaInicial : MonoBehaviour
{
    [Header("AudioLogic")]
    public AudioLogic audioManager;
    [Header("Alternativas")]

    public ManagerRespuestas Manager;
    public ReiniciarTestsScript ReiniciarManager;

    /// <summary>
    /// Holds "izquierda", "centro" or "derecha", the strings that respuestasCorrectas entries are
    /// compared with and that selectedButton switches on; OnEnable does not clear it, so it keeps
    /// the last pick until a new click.
    /// </summary>
    public string botonSeleccionado;
    /// <summary>
    /// 0 is the example item and 1 to 6 are scored; it indexes every per-item array (sprites,
    /// texts, instruction and option audio, respuestasCorrectas), so each of those needs at least
    /// seven entries.
    /// </summary>
    public int preguntaActual;
    /// <summary>
    /// Set by any option click and cleared only by cambioSiguientePregunta; it gates both grading
    /// and advancing.
    /// </summary>
    public bool isSelected = false;

    /// <summary>
    /// One entry per item index 0 to 6, each spelled exactly like one of the three option strings;
    /// any other value makes that item always grade as wrong.
    /// </summary>
    public string[] respuestasCorrectas;

    /// <summary>
    /// Counts correct answers on items 1 to 6, so it ends between 0 and 6 and is saved as
    /// SilabaInicialPuntaje when item 6 finishes.
    /// </summary>
    public int puntajeRespuestas = 0;
    /// <summary>
    /// Decremented once for each graded scored item, right or wrong, since the guard in
    /// checkCorrecta means isSelected is true there; after items 1 to 6 it sits six below where it
    /// started.
    /// </summary>
    public int PuntajeDescontado;


    [Header("Botones")]
    public UnityEngine.UI.Button BotonIzquierda;
    public UnityEngine.UI.Button BotonCentro;
    public UnityEngine.UI.Button BotonDerecha;
    /// <summary>
    /// Background tint for options that are not highlighted; every highlight change paints the
    /// other two backgrounds with it.
    /// </summary>
    public Color notSelectedColor;
    public UnityEngine.UI.Button BotonConfirmar;

    /// <summary>
    /// Scratch value for the last wait handed to tareas.Nueva, taken from the length of the clip
    /// just started.
    /// </summary>
    public float TiempoEspera;
    public Color[] ColorButtons; //0 = "on", 1 = "off"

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
    public GameObject ActividadSilabaInicial;
    public GameObject WorldMap;
    public GameObject popupEjemplo;
    /// <summary>
    /// True from OnEnable until the example is answered correctly; OnClickBotonInstruccion uses it
    /// to choose between a full StartItem and an instruction replay.
    /// </summary>
    public bool inEjemplo;

    public GameObject popUpBien;
    public GameObject popUpMal;

    public SilabaFinal silabafinalScript;

    public GameObject MainMenu;
    public GameObject ManagerActividadGO;


    [Header("Textos")]
    public string[] textoCorrecciones;

    public TMP_Text textoInstrucciones;
    public string[] textosPreguntas;

    [Header("Otros")]
    public StopwatchTest StopwatchScript;
    /// <summary>
    /// Seconds read from the stopwatch when the activity stops; added to Manager.TestTotalTime on
    /// every exit path.
    /// </summary>
    public float ActivityTime;
    public string ActivityTimeString;


    [Header("Audios Instrucciones")]
    public AudioSource[] audiosInstrucciones;
    /// <summary>
    /// Index 0 is played after a right example answer and index 1 after a wrong one; no other index
    /// is read.
    /// </summary>
    public AudioSource[] audiosCorrecciones;

    public Button BotonInstruccion;


    [Header("Screen Mapa Button")]
    public Image ScreenMapButtonImage;
    public Sprite ScreenMapFinishSprite;
    public Sprite ScreenMapUnfinishSprite;

    /// <summary>
    /// Swaps the map button's sprite; only the finish branch of cambioSiguientePregunta calls it,
    /// with true.
    /// </summary>
    private void SetScreenMapButtonAsFinish(bool isFinish)
    {
        ScreenMapButtonImage.sprite = isFinish ? ScreenMapFinishSprite : ScreenMapUnfinishSprite;
    }

    private void Start()
    {

    }

    /// <summary>
    /// Runs each time the object is activated, so the example is shown again; only these two fields
    /// are reset here, and puntajeRespuestas, isSelected and botonSeleccionado keep their values.
    /// </summary>
    private void OnEnable()
    {
        inEjemplo = true;
        preguntaActual = 0;
    }

    private void Update()
    {

    }

    /// <summary>
    /// Marks the left option as the current choice, highlights its background and plays its clip
    /// for the current item; confirming is a separate step in checkCorrecta.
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

        // Stops whatever clip audioManager holds before swapping in the new one, so two clips
        // never overlap; audioManager.currentAudio must already be set before the first call.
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
        // The right background takes the centre button's disabledColor, so the right and centre
        // buttons need the same ColorBlock for the highlight to match.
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
    /// Reached through tareas.Nueva from checkCorrecta once the confirm clip ends; it does nothing
    /// unless an option was picked, and clears isSelected so the next item must be answered afresh.
    /// </summary>
    public void cambioSiguientePregunta()
    {
        if (isSelected == true)
        {
            isSelected = false;
            // Items 1 to 5 move to the next index and restart the intro; for example, after item 3
            // the index becomes 4 and StartItem plays audiosInstrucciones[4].
            if (preguntaActual < 6)
            {
                preguntaActual++;
                StartItem();
                cambioSpritesBotones();
            }

            else if (preguntaActual >= 6)
            {
                // Finishing branch after item 6: the activity panel is hidden, the map shown and
                // the SilabaFinal script enabled before any results are written.
                WorldMap.SetActive(true);
                ActividadSilabaInicial.SetActive(false);
                silabafinalScript.enabled = true;

                StopwatchScript.StopStopwatch();
                ActivityTime = StopwatchScript.currentTime;
                // Converts seconds to whole milliseconds for the record; for example 12.3456 s
                // becomes 12345.6 and "F0" rounds it to "12346".
                ActivityTimeString = (ActivityTime*1000).ToString("F0");
                StopwatchScript.currentTime = 0;

                // The activity time is added to the test total and the stopwatch was zeroed above,
                // so the next activity starts its count from 0.
                Manager.TestTotalTime += ActivityTime;
                Manager.UpdateTime();

                // Each completion adds 4 stars and refreshes the counter text straight away.
                Manager.StarsCounter += 4;
                Manager.StarsCounterText.text = Manager.StarsCounter.ToString();

                Manager.listaRespuestas.binding[0].RegistroTiempoActividades.SilabaInicialTiempo = ActivityTimeString;
                Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.SilabaInicialPuntaje = puntajeRespuestas;
                // Setting Manager.SilabaInicial to true here is what makes a later EndItem keep
                // the recorded answers instead of wiping them.
                Manager.CF = true;
                Manager.SilabaInicial = true;

                SetScreenMapButtonAsFinish(true);

                silabafinalScript.gameObject.SetActive(true);
                // Reset and deactivation come last, after every result has been copied into the
                // Manager.
                ReiniciarManager.ReiniciarSilabaInicial();
                ManagerActividadGO.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Clears all three highlights and loads the current item's option sprites and question text;
    /// the sprite goes onto the Image component on each button's own object.
    /// </summary>
    public void cambioSpritesBotones()
    {
        fondoBotonIzquierda.color = notSelectedColor;
        fondoBotonCentro.color = notSelectedColor;
        fondoBotonDerecha.color = notSelectedColor;

        BotonIzquierda.GetComponent<Image>().sprite = imagenesAlternativasBotonIzquierda[preguntaActual];
        BotonCentro.GetComponent<Image>().sprite = imagenesAlternativasBotonCentro[preguntaActual];
        BotonDerecha.GetComponent<Image>().sprite = imagenesAlternativasBotonDerecha[preguntaActual];

        textoInstrucciones.text = textosPreguntas[preguntaActual];
    }


    public void checkCorrecta()
    {
        // A scored item is graded only once an option is chosen for it; cambioSiguientePregunta
        // clears isSelected when it moves on, and advances only while it is set.
        if (preguntaActual >= 1 && isSelected == false)
        {
            return;
        }

        // Item 0 only shows feedback and records nothing; items 1 to 6 record the answer and then
        // move on after the confirm clip.
        switch (preguntaActual)
        {
            case 0:
                // botonSeleccionado is not checked for a pick here, so a confirm with no pick
                // since OnEnable compares a null string and lands in the wrong branch.
                if (botonSeleccionado == respuestasCorrectas[preguntaActual])
                {
                    Debug.Log("Correcto");
                    popUpBien.SetActive(true);

                    audioManager.isPlaying = false;
                    audioManager.currentAudio.Stop();

                    audioManager.isPlaying = true;

                    audioManager.currentAudio = audiosCorrecciones[0];
                    audioManager.currentAudio.Play();
                    // All inputs are locked while the feedback popup is up; the popup's own
                    // controls lead on through changePaginaEjemplo or salirEjemplo.
                    BotonInstruccion.interactable = false;
                    BotonIzquierda.enabled = false;
                    BotonDerecha.enabled = false;
                    BotonCentro.enabled = false;
                    BotonConfirmar.interactable = false;

                    // Leaving example mode makes the instruction button replay audio rather than
                    // restart the intro chain.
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


                    // A wrong example answer keeps the index at 0, so the example can be tried
                    // again.
                    preguntaActual = 0;

                }
                break;

            // Answers are stored at preguntaActual - 1 because the example has no slot; item 1
            // writes ListaRespuestasSilabaInicial[0] and item 6 writes [5], so that list needs six
            // entries.
            case 1:
                if (botonSeleccionado == respuestasCorrectas[preguntaActual])
                {
                    Debug.Log("Correcto");
                    Manager.listaRespuestas.binding[0].ListaRespuestasSilabaInicial[preguntaActual - 1].respuestaCorrecta = "1";
                    // Stores the word for the chosen option next to the right/wrong flag written
                    // just above.
                    selectedButton();

                    puntajeRespuestas++;
                    if (isSelected == true)
                        PuntajeDescontado--;


                }
                else if (botonSeleccionado != respuestasCorrectas[preguntaActual])
                {
                    Debug.Log("incorrecto");
                    Manager.listaRespuestas.binding[0].ListaRespuestasSilabaInicial[preguntaActual - 1].respuestaCorrecta = "0";
                    selectedButton();

                    if (isSelected == true)
                        PuntajeDescontado--;


                }


                audioManager.isPlaying = false;
                audioManager.currentAudio.Stop();

                audioManager.isPlaying = true;

                audioManager.currentAudio = audioConfirmar;
                audioManager.currentAudio.Play();

                // The wait is the confirm clip's length plus half a second, so a 1.5 s clip moves
                // to the next item 2 seconds after confirming.
                TiempoEspera = audioManager.currentAudio.clip.length;
                // Buttons stay locked from here until the next item's option chain ends in
                // DeselectButtons.
                DisableButtons();
                tareas.Nueva(TiempoEspera + 0.5f, cambioSiguientePregunta);

                break;
            // Cases 2 to 6 repeat case 1 with preguntaActual as the index, so an edit to one case
            // has to be made in all six.
            case 2:
                if (botonSeleccionado == respuestasCorrectas[preguntaActual])
                {
                    Debug.Log("Correcto");
                    Manager.listaRespuestas.binding[0].ListaRespuestasSilabaInicial[preguntaActual - 1].respuestaCorrecta = "1";
                    selectedButton();

                    puntajeRespuestas++;

                    if (isSelected == true)
                        PuntajeDescontado--;



                }
                else if (botonSeleccionado != respuestasCorrectas[preguntaActual])
                {
                    Debug.Log("incorrecto");
                    Manager.listaRespuestas.binding[0].ListaRespuestasSilabaInicial[preguntaActual - 1].respuestaCorrecta = "0";
                    selectedButton();

                    if (isSelected == true)
                        PuntajeDescontado--;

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
                    Manager.listaRespuestas.binding[0].ListaRespuestasSilabaInicial[preguntaActual - 1].respuestaCorrecta = "1";
                    selectedButton();

                    puntajeRespuestas++;

                    if (isSelected == true)
                        PuntajeDescontado--;



                }
                else if (botonSeleccionado != respuestasCorrectas[preguntaActual])
                {
                    Debug.Log("incorrecto");
                    Manager.listaRespuestas.binding[0].ListaRespuestasSilabaInicial[preguntaActual - 1].respuestaCorrecta = "0";
                    selectedButton();

                    if (isSelected == true)
                        PuntajeDescontado--;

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
                if (botonSeleccionado == respuestasCorrectas[preguntaActual])
                {
                    Debug.Log("Correcto");
                    Manager.listaRespuestas.binding[0].ListaRespuestasSilabaInicial[preguntaActual - 1].respuestaCorrecta = "1";
                    selectedButton();

                    puntajeRespuestas++;

                    if (isSelected == true)
                        PuntajeDescontado--;


                }
                else if (botonSeleccionado != respuestasCorrectas[preguntaActual])
                {
                    Debug.Log("incorrecto");
                    Manager.listaRespuestas.binding[0].ListaRespuestasSilabaInicial[preguntaActual - 1].respuestaCorrecta = "0";
                    selectedButton();

                    if (isSelected == true)
                        PuntajeDescontado--;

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
                if (botonSeleccionado == respuestasCorrectas[preguntaActual])
                {
                    Debug.Log("Correcto");
                    Manager.listaRespuestas.binding[0].ListaRespuestasSilabaInicial[preguntaActual - 1].respuestaCorrecta = "1";
                    selectedButton();

                    puntajeRespuestas++;

                    if (isSelected == true)
                        PuntajeDescontado--;


                }
                else if (botonSeleccionado != respuestasCorrectas[preguntaActual])
                {
                    Debug.Log("incorrecto");
                    Manager.listaRespuestas.binding[0].ListaRespuestasSilabaInicial[preguntaActual - 1].respuestaCorrecta = "0";
                    selectedButton();

                    if (isSelected == true)
                        PuntajeDescontado--;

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
            // The last scored item; the cambioSiguientePregunta call it queues takes the finishing
            // branch because the index is already 6.
            case 6:
                if (botonSeleccionado == respuestasCorrectas[preguntaActual])
                {
                    Debug.Log("Correcto");
                    Manager.listaRespuestas.binding[0].ListaRespuestasSilabaInicial[preguntaActual - 1].respuestaCorrecta = "1";
                    selectedButton();

                    puntajeRespuestas++;
                    if (isSelected == true)
                        PuntajeDescontado--;


                }
                else if (botonSeleccionado != respuestasCorrectas[preguntaActual])
                {
                    Debug.Log("incorrecto");
                    Manager.listaRespuestas.binding[0].ListaRespuestasSilabaInicial[preguntaActual - 1].respuestaCorrecta = "0";
                    selectedButton();

                    if (isSelected == true)
                        PuntajeDescontado--;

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
    /// Routes to the label writer for the picked side; a value other than the three known strings
    /// writes no label, leaving alternativaMarcada unchanged.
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
    /// The label stored for each item is fixed here and is not read from the sprite or audio
    /// arrays, so changing an item's left picture means changing its case here too; items outside 1
    /// to 6 write nothing.
    /// </summary>
    public void nameBotonIzquierda()
    {
        switch (preguntaActual)
        {
            case 1:
                Manager.listaRespuestas.binding[0].ListaRespuestasSilabaInicial[preguntaActual - 1].alternativaMarcada = "Loro";
                break;
            case 2:
                Manager.listaRespuestas.binding[0].ListaRespuestasSilabaInicial[preguntaActual - 1].alternativaMarcada = "Corona";
                break;
            case 3:
                Manager.listaRespuestas.binding[0].ListaRespuestasSilabaInicial[preguntaActual - 1].alternativaMarcada = "Tomate";
                break;
            case 4:
                Manager.listaRespuestas.binding[0].ListaRespuestasSilabaInicial[preguntaActual - 1].alternativaMarcada = "Luna";
                break;
            case 5:
                Manager.listaRespuestas.binding[0].ListaRespuestasSilabaInicial[preguntaActual - 1].alternativaMarcada = "Ratón";
                break;
            case 6:
                Manager.listaRespuestas.binding[0].ListaRespuestasSilabaInicial[preguntaActual - 1].alternativaMarcada = "Gusano";
                break;
        }
    }

    /// <summary>
    /// Same rule as nameBotonIzquierda for the centre option: the word per item is fixed here.
    /// </summary>
    public void nameBotonCentro()
    {
        switch (preguntaActual)
        {
            case 1:
                Manager.listaRespuestas.binding[0].ListaRespuestasSilabaInicial[preguntaActual - 1].alternativaMarcada = "Gato";
                break;
            case 2:
                Manager.listaRespuestas.binding[0].ListaRespuestasSilabaInicial[preguntaActual - 1].alternativaMarcada = "Espejo";
                break;
            case 3:
                Manager.listaRespuestas.binding[0].ListaRespuestasSilabaInicial[preguntaActual - 1].alternativaMarcada = "Tenedor";
                break;
            case 4:
                Manager.listaRespuestas.binding[0].ListaRespuestasSilabaInicial[preguntaActual - 1].alternativaMarcada = "Lana";
                break;
            case 5:
                Manager.listaRespuestas.binding[0].ListaRespuestasSilabaInicial[preguntaActual - 1].alternativaMarcada = "Regla";
                break;
            case 6:
                Manager.listaRespuestas.binding[0].ListaRespuestasSilabaInicial[preguntaActual - 1].alternativaMarcada = "Maleta";
                break;
        }
    }

    /// <summary>
    /// Same rule as nameBotonIzquierda for the right option: the word per item is fixed here.
    /// </summary>
    public void nameBotonDerecha()
    {
        switch (preguntaActual)
        {
            case 1:
                Manager.listaRespuestas.binding[0].ListaRespuestasSilabaInicial[preguntaActual - 1].alternativaMarcada = "Gorro";
                break;
            case 2:
                Manager.listaRespuestas.binding[0].ListaRespuestasSilabaInicial[preguntaActual - 1].alternativaMarcada = "Cama";
                break;
            case 3:
                Manager.listaRespuestas.binding[0].ListaRespuestasSilabaInicial[preguntaActual - 1].alternativaMarcada = "Caballo";
                break;
            case 4:
                Manager.listaRespuestas.binding[0].ListaRespuestasSilabaInicial[preguntaActual - 1].alternativaMarcada = "Saco";
                break;
            case 5:
                Manager.listaRespuestas.binding[0].ListaRespuestasSilabaInicial[preguntaActual - 1].alternativaMarcada = "Perro";
                break;
            case 6:
                Manager.listaRespuestas.binding[0].ListaRespuestasSilabaInicial[preguntaActual - 1].alternativaMarcada = "Gallina";
                break;
        }
    }




    /// <summary>
    /// Acts only on whichever feedback popup is active and does not close it; after a right example
    /// it also starts the activity stopwatch, while after a wrong one it only stops the audio.
    /// </summary>
    public void changePaginaEjemplo()
    {

        if (popUpBien.activeInHierarchy)
        {
            StopwatchScript.StartStopwatch();

            audioManager.isPlaying = false;
            audioManager.currentAudio.Stop();


        }

        if (popUpMal.activeInHierarchy)
        {

            audioManager.isPlaying = false;
            audioManager.currentAudio.Stop();
        }

    }

    /// <summary>
    /// Early exit to the world map: closes both popups, stops timing, adds the elapsed time to the
    /// total and saves the session.
    /// </summary>
    public void EndItem()
    {
        popUpBien.SetActive(false);
        popUpMal.SetActive(false);
        WorldMap.SetActive(true);

        ActividadSilabaInicial.SetActive(false);
        silabafinalScript.gameObject.SetActive(true);


        StopwatchScript.StopStopwatch();
        ActivityTime = StopwatchScript.currentTime;
        StopwatchScript.currentTime = 0;

        Manager.TestTotalTime += ActivityTime;
        Manager.UpdateTime();

        // Partial answers are wiped only when the activity was never finished; once
        // cambioSiguientePregunta has set SilabaInicial, the stored results are kept.
        if (Manager.SilabaInicial == false)
        {
            ErraseData();
        }


        // Clearing tareas.listaTareas before leaving drops the calls handed to tareas.Nueva by
        // StartItem's audio chain or checkCorrecta, so none of them fires after exit.
        tareas.listaTareas.Clear();

        audioManager.isPlaying = false;
        audioManager.currentAudio.Stop();

        silabafinalScript.gameObject.SetActive(true);

        // Saving happens after ErraseData, so a wipe reaches the saved session as well.
        Manager.SaveSessionTemporal();
        Manager.LoginScript.SaveDataLogin();

        ReiniciarManager.ReiniciarSilabaInicial();
        ManagerActividadGO.SetActive(false);

    }

    /// <summary>
    /// Empties this activity's time, score and every per-item answer in binding[0]; the entries are
    /// kept, only their fields are blanked.
    /// </summary>
    private void ErraseData()
    {
        Manager.listaRespuestas.binding[0].RegistroTiempoActividades.SilabaInicialTiempo = "";
        Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.SilabaInicialPuntaje = 0;

        foreach (itemSilabaInicial item in Manager.listaRespuestas.binding[0].ListaRespuestasSilabaInicial)
        {
            item.alternativaMarcada = "";
            item.respuestaCorrecta = "";
        }
    }

    /// <summary>
    /// Exit to the main menu that always discards this activity's results, even a finished run, and
    /// clears the completion flag before saving and checking the upload.
    /// </summary>
    public void BackToMap()
    {
        MainMenu.SetActive(true);
        ActividadSilabaInicial.SetActive(false);


        StopwatchScript.StopStopwatch();
        ActivityTime = StopwatchScript.currentTime;
        StopwatchScript.currentTime = 0;

        Manager.TestTotalTime += ActivityTime;
        Manager.UpdateTime();
        // The time spent still counts toward TestTotalTime even though the answers are erased.
        ErraseData();



        Manager.SilabaInicial = false;
        tareas.listaTareas.Clear();

        audioManager.isPlaying = false;
        audioManager.currentAudio.Stop();

        ReiniciarManager.ReiniciarSilabaInicial();
        ManagerActividadGO.SetActive(false);

        Manager.SaveSessionTemporal();
        Manager.LoginScript.SaveDataLogin();
        Manager.CheckUploadTest();
    }

    /// <summary>
    /// In example mode this restarts the whole intro, option chain included; afterwards it only
    /// replays the current item's instruction and leaves the buttons as they are.
    /// </summary>
    public void OnClickBotonInstruccion()
    {
        if (inEjemplo == true)
            StartItem();

        if (inEjemplo == false)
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
    /// First link of the option preview chain: highlights and plays the left option, then hands
    /// PlayAudioCentro to tareas.Nueva with the clip length plus 1 second, for example 3 s for a 2
    /// s clip.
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

        tareas.Nueva(TiempoEspera + 1f, PlayAudioCentro);

    }

    /// <summary>
    /// Second link: highlights and plays the centre option, then hands PlayAudioDerecha to
    /// tareas.Nueva after its clip plus 1 second.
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
    /// Last link: plays the right option and hands DeselectButtons to tareas.Nueva, which ends the
    /// lock set by StartItem.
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
    /// Starts an item: loads its pictures and text, plays its instruction, locks every control and
    /// queues PlayAudioIzquierda to begin the option preview chain.
    /// </summary>
    public void StartItem()
    {
        cambioSpritesBotones();

        audioManager.isPlaying = false;
        audioManager.currentAudio.Stop();

        audioManager.isPlaying = true;

        audioManager.currentAudio = audiosInstrucciones[preguntaActual];
        audioManager.currentAudio.Play();

        // Option buttons are turned off through enabled rather than interactable, so their look
        // does not change while locked.
        BotonInstruccion.interactable = false;
        BotonIzquierda.enabled = false;
        BotonCentro.enabled = false;
        BotonDerecha.enabled = false;
        BotonConfirmar.interactable = false;
        BotonInstruccion.image.color = ColorButtons[0];
        BotonConfirmar.image.color = ColorButtons[0];

        // The example starts its chain right when the instruction ends; scored items add 1 second,
        // so a 2.5 s instruction waits 2.5 s on item 0 and 3.5 s on item 2.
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
    /// Ends the preview chain: clears the highlights and gives back every control that StartItem or
    /// DisableButtons locked.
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
    /// Leaves the example by running StartItem at the current index and starting the stopwatch; the
    /// text line repeats what cambioSpritesBotones inside StartItem already set.
    /// </summary>
    public void salirEjemplo()
    {
        Debug.Log("starting item");
        StartItem();

        textoInstrucciones.text = textosPreguntas[preguntaActual];

        StopwatchScript.StartStopwatch();

    }


    /// <summary>
    /// Confirm is locked too, so a second confirm in the wait cannot record the item again;
    /// DeselectButtons turns it back on.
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
