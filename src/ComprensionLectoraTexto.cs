/*
 * Runs the text reading comprehension activity in two timed phases. During reading, StartItem
 * plays an instruction clip and then EnableTextButtons shows the text controls and starts the
 * stopwatch. FinishReading stores the reading time and the count of reading errors logged by
 * RegistrarErrores, then TimeUp switches to the question phase. TimeUp plays the question
 * instruction and, through tareas.Nueva and the clip length, unlocks the three answer buttons and
 * restarts the stopwatch. SiguientePregunta walks eight question panels and, after the last one,
 * saves the question time and score. EndItem abandons the activity and wipes both phases' stored
 * results.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ComprensionLectoraTexto : MonoBehaviour
{
    //METODOS DE ACTIVIDAD\\
    //Ciclo: EstablecerOrden()-> Instrucciones()-> Empezar()-> EscogerAlternativa()-> SiguientePregunta()-> Actividad()

    //VARIABLES DE ACTIVIDAD\\
    [Header("Manager")]
    public ManagerRespuestas Manager;
    public ReiniciarTestsScript ReiniciarManager;

    //AUDIOS
    [Header("AudioLogic")]
    public AudioLogic audioManager;
    /// <summary>
    /// Holds the length of the clip just started, so the callback handed to tareas.Nueva waits for
    /// that clip.
    /// </summary>
    public float TiempoEsperado;
    
    //Audio Instrucciones
    //Son para el audio de la instruccion, para que diga cual es la palabra a marcar
    [Header("Audios Instrucciones")]
    public AudioSource audioInstruccion;
    public AudioSource audioInstruccionPreguntas;
    public AudioSource audioConfirmar;

    //Preguntas UI
    //La variable "PreguntaActual" es para que el juego sepa cual es la palabra correcta actual
    [Header("Preguntas")]
    public int PreguntaActual; //1° la
    /// <summary>
    /// Needs at least eight entries, because cambiarPregunta reaches PreguntasGO[PreguntaActual +
    /// 1] for PreguntaActual 0 to 6.
    /// </summary>
    public GameObject[] PreguntasGO; //1° la
    public StopwatchTest StopwatchScript;
    public float ActivityTime;
    public float TextReadingTime;
    public string ActivityTimeString;
    public string TextReadingTimeString;
    public int PuntajeRespuestas;
    /// <summary>
    /// Counts the reading errors logged during the reading phase; it is separate from the manager's
    /// global error counter.
    /// </summary>
    public int cantidadErroresLectura;
    public int PuntajeDescontado; //Sirve para evitar un puntaje negativo o para agarrar el puntaje de las que se saltaron
    public bool Responder;

    //Otros
    [Header("Otros")]
    public GameObject MainMenu;
    public GameObject ActividadGO;
    public GameObject ManagerActividadGO;
    public GameObject PreguntasActividadGO;
    public GameObject TextoGO;
    public GameObject TextoaLeerGO;
    public GameObject AtencionGO;
    public GameObject ConfirmRestartGO;
    public GameObject MostrarTextoButton;
    /// <summary>
    /// Chooses which instruction clip onClickBotonInstruccion plays: the reading one while true,
    /// the questions one otherwise.
    /// </summary>
    public bool reading;


    public Button[] TextButtons;
    public Button[] ActivityButtons;
    public Button BotonInstruccion;
    /// <summary>
    /// Every button that EnableNextQuestion and DisableNextQuestion switch together.
    /// </summary>
    public Button[] allButtons;

    //Colores
    public Color[] ColorButtons;


    [Header("Screen Mapa Button")]
    public Image ScreenMapButtonImage;
    public Sprite ScreenMapFinishSprite;
    public Sprite ScreenMapUnfinishSprite;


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

    
    /// <summary>
    /// Counts a reading error and replaces the current clip with the confirmation clip as feedback.
    /// </summary>
    public void RegistrarErrores()
    {
        //Sirve para registrar los errores que se cometen en la 
        cantidadErroresLectura++;

        audioManager.isPlaying = false;
        audioManager.currentAudio.Stop();

        audioManager.isPlaying = true;
        audioManager.currentAudio = audioConfirmar;
        audioManager.currentAudio.Play();
    }

    /// <summary>
    /// Advances first and then tests for the end. From question 7, cambiarPregunta hides the last
    /// panel and PreguntaActual becomes 8, so the same call also saves the results.
    /// </summary>
    public void SiguientePregunta()
    {

        if (PreguntaActual <= 7)
        {
            cambiarPregunta();
            PreguntaActual++;
        }

        if (PreguntaActual == 8)
        {
            MainMenu.SetActive(true);
            ActividadGO.SetActive(false);
            ManagerActividadGO.SetActive(false);
            TextoaLeerGO.SetActive(false);
            StopwatchScript.StopStopwatch();

            ActivityTime = StopwatchScript.currentTime;

            // Converts seconds to whole milliseconds as text, e.g. 45.2 s becomes "45200".
            ActivityTimeString = (ActivityTime * 1000).ToString("F0");

            StopwatchScript.currentTime = 0;

            Manager.TestTotalTime += ActivityTime;
            Manager.UpdateTime();

            // A completed text activity earns two stars, against one for the sentence activity.
            Manager.StarsCounter += 2;
            Manager.StarsCounterText.text = Manager.StarsCounter.ToString("");

            Manager.listaRespuestas.binding[0].RegistroTiempoActividades.ComprensionLectoraTextosTiempoPreguntas = ActivityTimeString;
            Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.ComprensionLectoraTextoPuntajePreguntas = PuntajeRespuestas;

            Manager.SaveSessionTemporal();
            // Marking CLT true makes confirmRestartItem ask for confirmation before reopening the
            // activity.
            Manager.CLT = true;
            SetScreenMapButtonAsFinish(true);
            Manager.CheckUploadTest();
            Manager.LoginScript.SaveDataLogin();
            ReiniciarManager.ReiniciarComprensionLectoraTexto();
            tareas.listaTareas.Clear();
        }
    }

    /// <summary>
    /// Reopens answering and makes all buttons interactable before the panel swap. Cases 0 to 6
    /// show the next panel, and case 7 only hides the last panel.
    /// </summary>
    public void cambiarPregunta()
    {
        Responder = true;
        EnableNextQuestion();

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
                break;
        }

    }

    /// <summary>
    /// The stopwatch is read and zeroed here before TimeUp runs, so question timing starts again
    /// from zero once EnableActivityButtons restarts it.
    /// </summary>
    public void FinishReading()
    {
        reading = false;
        TextReadingTime = StopwatchScript.currentTime;

        
        TextReadingTimeString = (TextReadingTime * 1000).ToString("F0");
        

        StopwatchScript.currentTime = 0;

        Manager.listaRespuestas.binding[0].RegistroTiempoActividades.ComprensionLectoraTextosTiempoTexto = TextReadingTimeString;
        Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.ComprensionLectoraTextoErroresLectura = cantidadErroresLectura;
        // Moves on to the question phase right after the reading data is stored.
        TimeUp();
    }

    /// <summary>
    /// Also writes the error count itself, so the count is stored even when this method runs
    /// without FinishReading. It hides the text, shows the questions and plays the question
    /// instruction, because reading is false before onClickBotonInstruccion is called. The answer
    /// buttons stay greyed out until the clip ends.
    /// </summary>
    public void TimeUp()
    {

        

        Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.ComprensionLectoraTextoErroresLectura = cantidadErroresLectura;

        StopwatchScript.StopStopwatch();
        PreguntasActividadGO.SetActive(true);
        TextoGO.SetActive(false);
        TextoaLeerGO.SetActive(false);
        DeactivateButtonsText();
        reading = false;
        onClickBotonInstruccion();
        ActivityButtons[0].interactable = false;
        ActivityButtons[1].interactable = false;
        ActivityButtons[2].interactable = false;
        BotonInstruccion.interactable = false;
        ActivityButtons[0].image.color = ColorButtons[0];
        ActivityButtons[1].image.color = ColorButtons[0];
        ActivityButtons[2].image.color = ColorButtons[0];
        BotonInstruccion.image.color = ColorButtons[0];

        TiempoEsperado = audioManager.currentAudio.clip.length;
        tareas.Nueva(TiempoEsperado, EnableActivityButtons);
    }

    /// <summary>
    /// Abandons the activity from either phase. Time is measured but not added to the total, CLT is
    /// cleared, stored results are wiped and the text controls are hidden.
    /// </summary>
    public void EndItem()
    {
        MainMenu.SetActive(true);
        ActividadGO.SetActive(false);
        TextoGO.SetActive(false);
        ManagerActividadGO.SetActive(false);
        TextoaLeerGO.SetActive(false);
        StopwatchScript.StopStopwatch();

        ActivityTime = StopwatchScript.currentTime;

        ActivityTimeString = (ActivityTime * 1000).ToString("F0");

        StopwatchScript.currentTime = 0;


        if (reading)
        {
            reading = false;
        }

        Manager.CLT = false;

        ErraseData();
        SetScreenMapButtonAsFinish(false);
        Manager.SaveSessionTemporal();
        Manager.CheckUploadTest();
        Manager.LoginScript.SaveDataLogin();
        ReiniciarManager.ReiniciarComprensionLectoraTexto();
        DeactivateButtonsText();
        tareas.listaTareas.Clear();
    }

    /// <summary>
    /// Clears the stored reading time, reading errors, question time and question score, then the
    /// chosen alternative and correctness flag of every question entry.
    /// </summary>
    void ErraseData()
    {
        Manager.listaRespuestas.binding[0].RegistroTiempoActividades.ComprensionLectoraTextosTiempoTexto = "";
        Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.ComprensionLectoraTextoErroresLectura = 0;

        Manager.listaRespuestas.binding[0].RegistroTiempoActividades.ComprensionLectoraTextosTiempoPreguntas = "";
        Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.ComprensionLectoraTextoPuntajePreguntas = 0;

        foreach (var item in Manager.listaRespuestas.binding[0].ListaRespuestasComprensionLectoraTexto)
        {
            item.alternativaMarcada = "";
            item.respuestaCorrecta = "";
        }
    }

    /// <summary>
    /// Stops the current clip before it starts the instruction that matches the phase, so two clips
    /// never overlap.
    /// </summary>
    public void onClickBotonInstruccion()
    {
        if (reading)
        {
            audioManager.isPlaying = false;
            audioManager.currentAudio.Stop();

            audioManager.isPlaying = true;
            audioManager.currentAudio = audioInstruccion;
            audioManager.currentAudio.Play();
        }
        else if (!reading)
        {
            audioManager.isPlaying = false;
            audioManager.currentAudio.Stop();

            audioManager.isPlaying = true;
            audioManager.currentAudio = audioInstruccionPreguntas;
            audioManager.currentAudio.Play();
        }
    }

    /// <summary>
    /// Locks the two text buttons and the instruction button while the reading instruction plays.
    /// EnableTextButtons, handed to tareas.Nueva with the clip length, unlocks them again.
    /// </summary>
    public void StartItem()
    {
        Manager.LoginScript.SaveDataLogin();
        onClickBotonInstruccion();
        TextButtons[0].interactable = false;
        TextButtons[1].interactable = false;
        BotonInstruccion.interactable = false;
        TextButtons[0].image.color = ColorButtons[0];
        TextButtons[1].image.color = ColorButtons[0];
        BotonInstruccion.image.color = ColorButtons[0];

        // The text buttons unlock after the reading instruction clip, and the reading is timed from
        // then.
        TiempoEsperado = audioManager.currentAudio.clip.length;
        tareas.Nueva(TiempoEsperado, EnableTextButtons);
    }

    /// <summary>
    /// Shows the button that reveals the text and starts the stopwatch, so reading time is measured
    /// from here until FinishReading.
    /// </summary>
    public void EnableTextButtons()
    {
        TextButtons[0].interactable = true;
        TextButtons[1].interactable = true;
        BotonInstruccion.interactable = true;

        TextButtons[0].image.color = ColorButtons[1];
        TextButtons[1].image.color = ColorButtons[1];
        BotonInstruccion.image.color = ColorButtons[1];
        MostrarTextoButton.gameObject.SetActive(true);
        StopwatchScript.StartStopwatch();
        tareas.listaTareas.Clear();
    }

    /// <summary>
    /// Starts the stopwatch for the question phase once the question instruction clip has finished.
    /// </summary>
    public void EnableActivityButtons()
    {

        ActivityButtons[0].interactable = true;
        ActivityButtons[1].interactable = true;
        ActivityButtons[2].interactable = true;
        BotonInstruccion.interactable = true;

        ActivityButtons[0].image.color = ColorButtons[1];
        ActivityButtons[1].image.color = ColorButtons[1];
        ActivityButtons[2].image.color = ColorButtons[1];
        BotonInstruccion.image.color = ColorButtons[1];
        StopwatchScript.StartStopwatch();
        tareas.listaTareas.Clear();
    }

    /// <summary>
    /// Locks every button listed in allButtons at once.
    /// </summary>
    public void DisableNextQuestion()
    {
        foreach (var item in allButtons)
        {
            item.interactable = false;
        }
    }

    public void EnableNextQuestion()
    {
        foreach (var item in allButtons)
        {
            item.interactable = true;
        }
    }

    /// <summary>
    /// In demo mode, or before the activity has been completed, this opens the activity directly.
    /// After it has been completed, it only shows the restart confirmation panel.
    /// </summary>
    public void confirmRestartItem()
    {
        if (!Manager.inDemo)
        {
            if (!Manager.CLT)
            {
                MainMenu.SetActive(false);
                ActividadGO.SetActive(true);
                ManagerActividadGO.SetActive(true);

            }
            else if (Manager.CLT)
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

    /// <summary>
    /// Hides the text controls completely rather than only locking them, so the text cannot be
    /// reopened once reading ends or the activity is left.
    /// </summary>
    public void DeactivateButtonsText()
    {
        MostrarTextoButton.SetActive(false);
        TextButtons[0].gameObject.SetActive(false);
        TextButtons[1].gameObject.SetActive(false);
    }
}
