/*
 * Runs the ten-question sentence reading comprehension activity and writes its time and score into
 * the shared ManagerRespuestas record. startItem plays the instruction clip with the six answer
 * buttons greyed out and passes the clip length and EnableButtonsActivity to tareas.Nueva.
 * EnableButtonsActivity re-enables the buttons and starts the stopwatch. Each answer from
 * ComprensionLectoraFrasesButtons leads back to SiguientePregunta, which swaps the visible
 * question until PreguntaActual reaches 10 and then saves the results. EndItem leaves without
 * finishing and wipes whatever was recorded. confirmRestartItem decides whether reopening the
 * activity needs a confirmation first.
 */
using UnityEngine.UI;
using UnityEngine;
using TMPro;
using UnityEngine.EventSystems;

public class ComprensionLectoraFrases : MonoBehaviour
{

    //METODOS DE ACTIVIDAD\\
    //Ciclo: EstablecerOrden()-> Instrucciones()-> Empezar()-> EscogerAlternativa()-> SiguientePregunta()-> Actividad()

    //VARIABLES DE ACTIVIDAD\\
    [Header("Manager")]
    public ManagerRespuestas Manager;
    /// <summary>
    /// Holds the background buttons that cambiarPregunta resets to FondoBlanco when a new question
    /// appears.
    /// </summary>
    public ComprensionLectoraFrasesButtons ButtonsScript;
    public ReiniciarTestsScript ReiniciarManager;

    //AUDIOS
    [Header("AudioLogic")]
    public AudioLogic audioManager;
    /// <summary>
    /// Set from the length of the clip just started, so the callback handed to tareas.Nueva waits
    /// for that clip.
    /// </summary>
    public float TiempoEsperado;

    //Audio Instrucciones
    //Son para el audio de la instruccion, para que diga cual es la palabra a marcar
    [Header("Audios Instrucciones")]
    public AudioSource audioInstruccion;
    public AudioSource audioConfirmar;

    //Preguntas UI
    //La variable "PreguntaActual" es para que el juego sepa cual es la palabra correcta actual
    [Header("Preguntas")]
    public int PreguntaActual; //1° la
    /// <summary>
    /// Needs at least ten entries, because cambiarPregunta reaches PreguntasGO[PreguntaActual + 1]
    /// for PreguntaActual 0 to 8.
    /// </summary>
    public GameObject[] PreguntasGO; //1° la
    public int PuntajeRespuestas; //Puntaje positivo
    public int RespuestasPreguntasImplicitasCorrecta; //Puntaje positivo
    public int RespuestasPreguntasImplicitasIncorrecta; //Puntaje negativo
    public int RespuestasPreguntasExplicitasCorrecta; //Puntaje positivo
    public int RespuestasPreguntasExplicitasIncorrecta; //Puntaje negativo
    /// <summary>
    /// Lowered by one on every answer, whether it was right or wrong.
    /// </summary>
    public int PuntajeDescontado; //Sirve para evitar un puntaje negativo o para agarrar el puntaje de las que se saltaron

    //Botones
    public Button[] activityButtons;
    /// <summary>
    /// Index 0 is the greyed-out colour used while input is locked, and index 1 is the colour used
    /// once buttons are re-enabled.
    /// </summary>
    public Color[] ColorButtons;

    //Imagenes de fondo
    public Sprite FondoBlanco;
    /// <summary>
    /// True while the current question accepts a choice; the buttons script checks it before
    /// recording an answer or highlighting a background.
    /// </summary>
    public bool Responder;

    //Otros
    [Header("Otros")]
    public GameObject MainMenu;
    public GameObject ActividadGO;
    public GameObject ManagerActividadGO;
    public StopwatchTest StopwatchScript;
    public float ActivityTime;
    public string ActivityTimeString;
    public GameObject ConfirmRestartGO;


    //UI Ejemmplo
    [Header("UI Ejemplo")]
    public GameObject EjemploGO;
    public GameObject PreguntasGO2;
    public bool inEjemplo;
    public bool ejemploCorrecto;

    public GameObject CorrecionTxT1;

    public GameObject CorrecionTxT2;
    // Componentes


    public Button[] EJButtons;

    public Button BotonInstruccion;

    [Header("Screen Mapa Button")]
    public Image ScreenMapButtonImage;
    public Sprite ScreenMapFinishSprite;
    public Sprite ScreenMapUnfinishSprite;


    /// <summary>
    /// Swaps the activity's icon on the screen map between its finished and unfinished sprites.
    /// </summary>
    void SetScreenMapButtonAsFinish(bool isFinish)
    {
        if (isFinish)
        {
            ScreenMapButtonImage.sprite = ScreenMapFinishSprite;
        }
        else
        {
            ScreenMapButtonImage.sprite = ScreenMapUnfinishSprite;
        }
    }

    void Start()
    {
        // Looks up the shared answer manager by tag, so the scene needs exactly one object tagged
        // "ManagerRespuesta" that carries ManagerRespuestas.
        Manager = GameObject.FindGameObjectWithTag("ManagerRespuesta").GetComponent<ManagerRespuestas>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Adds to the global error counter on the manager, not to any counter held by this activity.
    /// </summary>
    public void RegistrarErrores()
    {
        //Sirve para registrar los errores que se cometen en la 
        Manager.errores++;
    }


    /// <summary>
    /// Runs only in example mode. A right example answer shows the first correction text and ends
    /// example mode. A wrong one shows the second text and keeps example mode on. Both branches
    /// turn off the three example buttons and the instruction button through enabled, which
    /// ChangeColor also checks.
    /// </summary>
    public void SalirEjemplo()
    {
        if (inEjemplo)
        {

            if (ejemploCorrecto)
            {
                CorrecionTxT1.SetActive(true);
                ejemploCorrecto = true;
                inEjemplo = false;
                EJButtons[0].enabled = false;
                EJButtons[1].enabled = false;
                EJButtons[2].enabled = false;
                BotonInstruccion.enabled = false;

            }
            else if (!ejemploCorrecto)
            {
                CorrecionTxT2.SetActive(true);
                ejemploCorrecto = false;
                inEjemplo = true;
                EJButtons[0].enabled = false;
                EJButtons[1].enabled = false;
                EJButtons[2].enabled = false;
                BotonInstruccion.enabled = false;
            }




        }
    }

    /// <summary>
    /// Advances first and then tests for the end. From question 9, cambiarPregunta hides the last
    /// panel and PreguntaActual becomes 10, so the same call also runs the finishing block.
    /// </summary>
    public void SiguientePregunta()
    {

        if (PreguntaActual <= 9)
        {
            cambiarPregunta();
            PreguntaActual++;
        }

        if (PreguntaActual == 10)
        {
            MainMenu.SetActive(true);
            ActividadGO.SetActive(false);
            ManagerActividadGO.SetActive(false);

            StopwatchScript.StopStopwatch();

            ActivityTime = StopwatchScript.currentTime;

            // Converts seconds to whole milliseconds as text, e.g. 12.3456 s becomes "12346".
            ActivityTimeString = (ActivityTime * 1000).ToString("F0");

            StopwatchScript.currentTime = 0;

            // Adds only this activity's time to the test total, and the stopwatch has already been
            // reset to zero for the next activity.
            Manager.TestTotalTime += ActivityTime;
            Manager.UpdateTime();

            // A completed sentence activity earns one star.
            Manager.StarsCounter += 1;
            Manager.StarsCounterText.text = Manager.StarsCounter.ToString("");

            Manager.listaRespuestas.binding[0].RegistroTiempoActividades.ComprensionLectoraFrasesTiempo = ActivityTimeString;
            Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.ComprensionLectoraFrasesPuntaje = PuntajeRespuestas;

            Manager.SaveSessionTemporal();
            // Marking CLF true makes confirmRestartItem ask for confirmation before reopening the
            // activity.
            Manager.CLF = true;
            SetScreenMapButtonAsFinish(true);
            Manager.CheckUploadTest();
            Manager.LoginScript.SaveDataLogin();
            ReiniciarManager.ReiniciarComprensionLectoraFrases();
            // Clears any pending timed tasks so that no stale callback fires after the activity
            // closes.
            tareas.listaTareas.Clear();
        }
    }

    /// <summary>
    /// Resets the three backgrounds to white, reopens answering and re-enables the buttons before
    /// the panel swap. Every case from 0 to 8 hides the current panel and shows the next, and case
    /// 9 only hides the last panel.
    /// </summary>
    public void cambiarPregunta()
    {
        ButtonsScript.imagenesFondo[0].image.sprite = FondoBlanco;
        ButtonsScript.imagenesFondo[1].image.sprite = FondoBlanco;
        ButtonsScript.imagenesFondo[2].image.sprite = FondoBlanco;
        Responder = true;
        EnableButtonsActivity();


        //La pregunta actual sale de la actividad, y se va a la siguiente.
        switch (PreguntaActual)
        {


            case 0:
                PreguntasGO[PreguntaActual].SetActive(false);
                PreguntasGO[PreguntaActual + 1].SetActive(true);
                break;

            case 1:
                PreguntasGO[PreguntaActual].SetActive(false);
                PreguntasGO[PreguntaActual + 1].SetActive(true);
                break;

            case 2:
                PreguntasGO[PreguntaActual].SetActive(false);
                PreguntasGO[PreguntaActual + 1].SetActive(true);
                break;

            case 3:
                PreguntasGO[PreguntaActual].SetActive(false);
                PreguntasGO[PreguntaActual + 1].SetActive(true);
                break;

            case 4:
                PreguntasGO[PreguntaActual].SetActive(false);
                PreguntasGO[PreguntaActual + 1].SetActive(true);
                break;

            case 5:
                PreguntasGO[PreguntaActual].SetActive(false);
                PreguntasGO[PreguntaActual + 1].SetActive(true);
                break;

            case 6:
                PreguntasGO[PreguntaActual].SetActive(false);
                PreguntasGO[PreguntaActual + 1].SetActive(true);
                break;

            case 7:
                PreguntasGO[PreguntaActual].SetActive(false);
                PreguntasGO[PreguntaActual + 1].SetActive(true);
                break;

            case 8:
                PreguntasGO[PreguntaActual].SetActive(false);
                PreguntasGO[PreguntaActual + 1].SetActive(true);
                break;

            case 9:
                PreguntasGO[PreguntaActual].SetActive(false);
                break;

        }

    }

    /// <summary>
    /// Abandons the activity. The stopwatch is reset without adding time to the total, CLF is
    /// cleared and the stored results are wiped, so the activity counts as unfinished.
    /// </summary>
    public void EndItem()
    {
        MainMenu.SetActive(true);
        ActividadGO.SetActive(false);
        ManagerActividadGO.SetActive(false);
        StopwatchScript.StopStopwatch();
        StopwatchScript.currentTime = 0;

        Manager.CLF = false;

        ErraseData();
        SetScreenMapButtonAsFinish(false);
        Manager.SaveSessionTemporal();
        Manager.CheckUploadTest();
        Manager.LoginScript.SaveDataLogin();
        ReiniciarManager.ReiniciarComprensionLectoraFrases();
        tareas.listaTareas.Clear();
    }

    /// <summary>
    /// Empties the stored time, score, chosen alternative and correctness flag of every answer
    /// entry for this activity.
    /// </summary>
    void ErraseData()
    {
        Manager.listaRespuestas.binding[0].RegistroTiempoActividades.ComprensionLectoraFrasesTiempo = "";
        Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.ComprensionLectoraFrasesPuntaje = 0;

        foreach (var item in Manager.listaRespuestas.binding[0].ListaRespuestasComprensionLectoraFrases)
        {
            item.alternativaMarcada = "";
            item.respuestaCorrecta = "";
        }
    }

    /// <summary>
    /// Stops whatever clip the shared audio logic is playing before it switches to the instruction
    /// clip, so two clips never overlap.
    /// </summary>
    public void onClickBotonInstruccion()
    {
        audioManager.isPlaying = false;
        audioManager.currentAudio.Stop();

        audioManager.isPlaying = true;
        audioManager.currentAudio = audioInstruccion;
        audioManager.currentAudio.Play();
    }

    /// <summary>
    /// Greys out and locks all six answer buttons and the instruction button while the instruction
    /// plays. EnableButtonsActivity, passed to tareas.Nueva together with the clip length, unlocks
    /// them again.
    /// </summary>
    public void startItem()
    {
        Manager.LoginScript.SaveDataLogin();
        onClickBotonInstruccion();
        activityButtons[0].interactable = false;
        activityButtons[1].interactable = false;
        activityButtons[2].interactable = false;
        activityButtons[3].interactable = false;
        activityButtons[4].interactable = false;
        activityButtons[5].interactable = false;
        activityButtons[0].image.color = ColorButtons[0];
        activityButtons[1].image.color = ColorButtons[0];
        activityButtons[2].image.color = ColorButtons[0];
        activityButtons[3].image.color = ColorButtons[0];
        activityButtons[4].image.color = ColorButtons[0];
        activityButtons[5].image.color = ColorButtons[0];
        BotonInstruccion.interactable = false;
        BotonInstruccion.image.color = ColorButtons[0];

        TiempoEsperado = audioManager.currentAudio.clip.length;
        tareas.Nueva(TiempoEsperado, EnableButtonsActivity);
    }

    /// <summary>
    /// Besides unlocking the buttons, this starts the stopwatch, so answer time is measured from
    /// the end of the instruction clip. It also clears the task list it was called from.
    /// </summary>
    public void EnableButtonsActivity()
    {

        activityButtons[0].interactable = true;
        activityButtons[1].interactable = true;
        activityButtons[2].interactable = true;
        activityButtons[3].interactable = true;
        activityButtons[4].interactable = true;
        activityButtons[5].interactable = true;

        activityButtons[0].image.color = ColorButtons[1];
        activityButtons[1].image.color = ColorButtons[1];
        activityButtons[2].image.color = ColorButtons[1];
        activityButtons[3].image.color = ColorButtons[1];
        activityButtons[4].image.color = ColorButtons[1];
        activityButtons[5].image.color = ColorButtons[1];
        BotonInstruccion.interactable = true;
        BotonInstruccion.image.color = ColorButtons[1];
        StopwatchScript.StartStopwatch();
        tareas.listaTareas.Clear();
    }

    /// <summary>
    /// Locks only buttons 3 to 5 and the instruction button. The Responder flag, set false by the
    /// buttons script, is what stops further choices on the other buttons.
    /// </summary>
    public void DisableButtonsActivity()
    {

        activityButtons[3].interactable = false;
        activityButtons[4].interactable = false;
        activityButtons[5].interactable = false;

        activityButtons[3].image.color = ColorButtons[0];
        activityButtons[4].image.color = ColorButtons[0];
        activityButtons[5].image.color = ColorButtons[0];
        BotonInstruccion.interactable = false;
    }

    /// <summary>
    /// In demo mode, or before the activity has been completed, this opens the activity directly.
    /// After it has been completed, it only shows the restart confirmation panel.
    /// </summary>
    public void confirmRestartItem()
    {
        if (!Manager.inDemo)
        {
            if (!Manager.CLF)
            {
                MainMenu.SetActive(false);
                ActividadGO.SetActive(true);
                ManagerActividadGO.SetActive(true);

            }
            else if (Manager.CLF)
            {
                ConfirmRestartGO.SetActive(true);
            }

        }
        else if (Manager.inDemo)
        {
            MainMenu.SetActive(false);
            ActividadGO.SetActive(true);
            ManagerActividadGO.SetActive(true);

        }
    }
}
