/*
 * Runs a timed word-reading activity in which an evaluator marks each displayed word as read
 * correctly or not. At the end it records the result and hands over to the pseudoword screen.
 * StartItem plays the instruction audio and schedules enableButtons on the shared tareas queue for
 * when the clip ends; enableButtons unlocks the buttons and starts the StopwatchTest countdown.
 * Each answer plays a confirm sound, raises a counter, locks the buttons, schedules LoroShutUp to
 * unlock them half a second later, and calls SiguientePalabra to show the next word. After index
 * 45, or when Update sees the countdown drop below zero, the counts and time are written into
 * Manager.listaRespuestas.binding[0], Manager.LP is set and the session is saved. BackToMap always
 * discards the stored result, while EndItem keeps it once Manager.LP is set.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LecturaPalabras : MonoBehaviour
{
    [Header("Manager")]
    public ManagerRespuestas Manager;

    /// <summary>
    /// Every exit path calls ReiniciarLecturaPalabras on it last, after the results have been
    /// copied into Manager.
    /// </summary>
    public ReiniciarTestsScript ReiniciarManager;

    [Header("AudioLogic")]
    public AudioLogic audioManager;
    /// <summary>
    /// Seconds to wait before the buttons unlock, taken from the instruction clip's length in
    /// StartItem.
    /// </summary>
    public float TiempoEsperado;

    //Audios de Player
    [Header("Audios Instrucciones")]
    public AudioSource audioInstruccion;
    /// <summary>
    /// Played on every answer, replacing whatever clip audioManager was playing at that moment.
    /// </summary>
    public AudioSource audioConfirmar;

    //Palabras
    [Header("Palabras")]
    public string[] Palabras;
    /// <summary>
    /// Index into Palabras of the word on screen; SiguientePalabra moves it up to 45, so Palabras
    /// needs at least 46 entries or changeWord throws IndexOutOfRangeException.
    /// </summary>
    public int PalabraActual;

    //Uso de elementos logicos de UI activacion etc...
    public TMP_Text PalabraTxT;
    /// <summary>
    /// Count of words marked correct; it becomes the stored score when the activity ends or times
    /// out.
    /// </summary>
    public int PuntajeRespuestas;
    /// <summary>
    /// Count of words marked incorrect; each one also adds to Manager.errores through
    /// registrarError.
    /// </summary>
    public int RespuestasIncorrectas;

    [Header("Otros")]
    public GameObject MainMenu;

    /// <summary>
    /// Shown by every exit except BackToMap, so the pseudoword activity follows this one.
    /// </summary>
    public GameObject ScreenPseudopalabras; //Reciclaje del script de Lectura Pseudopalabras
    public GameObject ActividadGO;
    public GameObject ManagerActividadGO;
    public GameObject ManagerPseudopalabrasGO; //Mismo caso que ScreenPseudopalabras
    /// <summary>
    /// Its currentTimeCountdown is read as seconds left out of 180 and is put back to 180 on every
    /// exit path.
    /// </summary>
    public StopwatchTest StopwatchScript;
    /// <summary>
    /// Shown by confirmRestartItem instead of reopening the activity when a result is already
    /// stored.
    /// </summary>
    public GameObject ConfirmRestartGO;
    /// <summary>
    /// Seconds the run took, derived from the countdown when it finishes or fixed at 180 on
    /// timeout.
    /// </summary>
    public float ActivityTime;
    public string ActivityTimeString;

    //Define Botones
    public Button BotonCorrecto;
    public Button BotonIncorrecto;
    /// <summary>
    /// Index 0 tints the buttons while they are locked during the instructions, index 1 once they
    /// unlock.
    /// </summary>
    public Color[] ColorButtons;

    //Dibujo de Loro
    public RawImage Loro;
    /// <summary>
    /// Index 0 is shown right after an answer and index 1 when LoroShutUp runs half a second later.
    /// </summary>
    public Texture[] LoroIMGS;

    //Booleano de Confirmar que esta en modo de ejemplo
    [Header("UI Ejemplo")]
    public bool inEjemplo;
    public GameObject CorrecionTxT1;
    public GameObject CorrecionTxT2;
    public Button BotonInstruccion;

    [Header("Screen Mapa Button")]
    public Image ScreenMapButtonImage;
    public Sprite ScreenMapFinishSprite;
    public Sprite ScreenMapUnfinishSprite;

    /// <summary>
    /// Called with true by both result-recording paths and with false wherever the stored result is
    /// erased.
    /// </summary>
    void SetScreenMapButtonAsFinish(bool isFinish)
    {
        ScreenMapButtonImage.sprite = isFinish ? ScreenMapFinishSprite : ScreenMapUnfinishSprite;
    }

    /// <summary>
    /// Replaces any inspector-assigned Manager with the ManagerRespuestas on the object tagged
    /// ManagerRespuesta; if no object has that tag, FindGameObjectWithTag returns null and this
    /// line throws.
    /// </summary>
    void Start()
    {
        //Intenta encontrar al Manager, puede estar mal implementado pero es lo que funciona...
        Manager = GameObject.FindGameObjectWithTag("ManagerRespuesta").GetComponent<ManagerRespuestas>();
    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame, but EndItemTimeout deactivates ManagerActividadGO and resets the
        // countdown to 180, so the timeout fires once per run.
        if (StopwatchScript.currentTimeCountdown < 0 && ManagerActividadGO.activeInHierarchy == true)
        {
            EndItemTimeout();
        }
    }

    //Cuando se realiza un error siendo un ejemplo se manda la notificacion lectura
    public void registrarError()
    {
        // Adds to the manager's shared error tally, which is kept apart from this activity's
        // RespuestasIncorrectas.
        Manager.errores = Manager.errores + 1;
    }

    //Notifica la finalizacion del ejemplo y empiece! libre
    public void salirEjemplo()
    {
        inEjemplo = false;
    }

    //Funciones de los botones
    public void RespuestaIncorrecta()
    {
        //Sonido de Confirmar Respuesta
        audioManager.isPlaying = false;
        // Stops the clip still playing, such as the instructions or an earlier confirm sound,
        // before swapping in the confirm sound so the two do not overlap.
        audioManager.currentAudio.Stop();
        audioManager.isPlaying = true;
        audioManager.currentAudio = audioConfirmar;
        audioManager.currentAudio.Play();

        RespuestasIncorrectas = RespuestasIncorrectas + 1;

        registrarError();
        // The unlock is queued before advancing, so on the last word the finish path clears it and
        // it cannot clear the tasks of the activity that starts next.
        tareas.Nueva(0.5f, LoroShutUp);
        // Advancing runs before the parrot and button changes below, so on the last word those
        // changes still happen after the activity screen has been closed.
        SiguientePalabra();

        // The buttons stay locked until LoroShutUp runs 0.5 s later, so a quick second tap cannot
        // score the same word twice.
        Loro.texture = LoroIMGS[0];

        BotonCorrecto.interactable = false;
        BotonIncorrecto.interactable = false;
    }

    /// <summary>
    /// Same flow as RespuestaIncorrecta, except it raises PuntajeRespuestas and leaves
    /// Manager.errores alone.
    /// </summary>
    public void RespuestaCorrecta()
    {

        //Sonido de Confirmar Respuesta
        audioManager.isPlaying = false;
        audioManager.currentAudio.Stop();
        audioManager.isPlaying = true;
        audioManager.currentAudio = audioConfirmar;
        audioManager.currentAudio.Play();

        PuntajeRespuestas = PuntajeRespuestas + 1;

        tareas.Nueva(0.5f, LoroShutUp);
        SiguientePalabra();

        Loro.texture = LoroIMGS[0];

        BotonCorrecto.interactable = false;
        BotonIncorrecto.interactable = false;
    }

    public void SiguientePalabra()
    {
        // Indices 0 to 44 advance one word; only 45 finishes the activity, and any value above 45
        // matches neither branch, so the call then does nothing.
        if (PalabraActual < 45)
        {
            PalabraActual = PalabraActual + 1;

            changeWord();
        }
        else if (PalabraActual == 45)
        {                        
            //Termino la actividad enviar datos
            MainMenu.SetActive(false);
            ScreenPseudopalabras.SetActive(true);
            ActividadGO.SetActive(false);
            ManagerActividadGO.SetActive(false);
            ManagerPseudopalabrasGO.SetActive(true);

            StopwatchScript.StopCountdown();
            // Elapsed seconds out of the 180-second countdown, e.g. 130 left gives 50; the string
            // below multiplies by 1000 and drops decimals with F0, so 50 becomes "50000".
            ActivityTime = 180 - StopwatchScript.currentTimeCountdown;
            //Store in seconds
            ActivityTimeString = (ActivityTime * 1000f).ToString("F0");
            // Reset to full time so the next run, and Update's below-zero check, start again from
            // 180.
            StopwatchScript.currentTimeCountdown = 180;

            // Only this completed-run path adds its time to TestTotalTime and gives the four
            // stars; the timeout path does neither.
            Manager.TestTotalTime += ActivityTime;

            Manager.UpdateTime();

            Manager.StarsCounter += 4;
            Manager.StarsCounterText.text = Manager.StarsCounter.ToString();
            // Results go into the first binding entry and are all written before
            // SaveSessionTemporal and CheckUploadTest are called.
            Manager.listaRespuestas.binding[0].RegistroTiempoActividades.LecturaPalabrasTiempo = ActivityTimeString;
            Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.LecturaPalabrasPuntaje = PuntajeRespuestas;
            Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.LecturaPalabrasRespuestasIncorrectas = RespuestasIncorrectas;
            Manager.SaveSessionTemporal();
            // Manager.LP marks a stored result: EndItem keeps the data while it is true and
            // confirmRestartItem asks before reopening; LecturaPseudopalabras sets the same flag.
            Manager.LP = true;

            SetScreenMapButtonAsFinish(true);
            Manager.CheckUploadTest();
            Manager.LoginScript.SaveDataLogin();
            ReiniciarManager.ReiniciarLecturaPalabras();
            // This also drops the LoroShutUp that the answer handler queued just before calling
            // SiguientePalabra.
            tareas.listaTareas.Clear();            
        }
    }

    public void changeWord()
    {
        // Every case from 0 to 45 sets the label to Palabras[PalabraActual]; any other index
        // leaves the current text on screen.
        switch (PalabraActual)
        {
            case 0:
                PalabraTxT.text = Palabras[PalabraActual];
                break;
            case 1:
                PalabraTxT.text = Palabras[PalabraActual];
                break;
            case 2:
                PalabraTxT.text = Palabras[PalabraActual];
                break;
            case 3:
                PalabraTxT.text = Palabras[PalabraActual];
                break;
            case 4:
                PalabraTxT.text = Palabras[PalabraActual];
                break;
            case 5:
                PalabraTxT.text = Palabras[PalabraActual];
                break;
            case 6:
                PalabraTxT.text = Palabras[PalabraActual];
                break;
            case 7:
                PalabraTxT.text = Palabras[PalabraActual];
                break;
            case 8:
                PalabraTxT.text = Palabras[PalabraActual];
                break;
            case 9:
                PalabraTxT.text = Palabras[PalabraActual];
                break;
            case 10:
                PalabraTxT.text = Palabras[PalabraActual];
                break;
            case 11:
                PalabraTxT.text = Palabras[PalabraActual];
                break;
            case 12:
                PalabraTxT.text = Palabras[PalabraActual];
                break;
            case 13:
                PalabraTxT.text = Palabras[PalabraActual];
                break;
            case 14:
                PalabraTxT.text = Palabras[PalabraActual];
                break;
            case 15:
                PalabraTxT.text = Palabras[PalabraActual];
                break;
            case 16:
                PalabraTxT.text = Palabras[PalabraActual];
                break;
            case 17:
                PalabraTxT.text = Palabras[PalabraActual];
                break;
            case 18:
                PalabraTxT.text = Palabras[PalabraActual];
                break;
            case 19:
                PalabraTxT.text = Palabras[PalabraActual];
                break;
            case 20:
                PalabraTxT.text = Palabras[PalabraActual];
                break;
            case 21:
                PalabraTxT.text = Palabras[PalabraActual];
                break;
            case 22:
                PalabraTxT.text = Palabras[PalabraActual];
                break;
            case 23:
                PalabraTxT.text = Palabras[PalabraActual];
                break;
            case 24:
                PalabraTxT.text = Palabras[PalabraActual];
                break;
            case 25:
                PalabraTxT.text = Palabras[PalabraActual];
                break;
            case 26:
                PalabraTxT.text = Palabras[PalabraActual];
                break;
            case 27:
                PalabraTxT.text = Palabras[PalabraActual];
                break;
            case 28:
                PalabraTxT.text = Palabras[PalabraActual];
                break;
            case 29:
                PalabraTxT.text = Palabras[PalabraActual];
                break;
            case 30:
                PalabraTxT.text = Palabras[PalabraActual];
                break;
            case 31:
                PalabraTxT.text = Palabras[PalabraActual];
                break;
            case 32:
                PalabraTxT.text = Palabras[PalabraActual];
                break;
            case 33:
                PalabraTxT.text = Palabras[PalabraActual];
                break;
            case 34:
                PalabraTxT.text = Palabras[PalabraActual];
                break;
            case 35:
                PalabraTxT.text = Palabras[PalabraActual];
                break;
            case 36:
                PalabraTxT.text = Palabras[PalabraActual];
                break;
            case 37:
                PalabraTxT.text = Palabras[PalabraActual];
                break;
            case 38:
                PalabraTxT.text = Palabras[PalabraActual];
                break;
            case 39:
                PalabraTxT.text = Palabras[PalabraActual];
                break;
            case 40:
                PalabraTxT.text = Palabras[PalabraActual];
                break;
            case 41:
                PalabraTxT.text = Palabras[PalabraActual];
                break;
            case 42:
                PalabraTxT.text = Palabras[PalabraActual];
                break;
            case 43:
                PalabraTxT.text = Palabras[PalabraActual];
                break;
            case 44:
                PalabraTxT.text = Palabras[PalabraActual];
                break;
            case 45:
                PalabraTxT.text = Palabras[PalabraActual];
                break;
        }
    }

    //Funcion para enviar resultados a la base de datos
    public void EndItemTimeout()
    {
        // Unlike the finish in SiguientePalabra, this records the full 180 seconds and adds
        // neither time to TestTotalTime nor any stars.
        MainMenu.SetActive(false);
        ScreenPseudopalabras.SetActive(true);
        ManagerPseudopalabrasGO.SetActive(true);
        ActividadGO.SetActive(false);
        ManagerActividadGO.SetActive(false);
        StopwatchScript.StopCountdown();
        // A timed-out run is logged as the whole 180 seconds, which the line below turns into
        // "180000".
        ActivityTime = 180;
        //Store in seconds
        ActivityTimeString = (ActivityTime * 1000f).ToString("F0");
        StopwatchScript.currentTimeCountdown = 180;

        // The counts reached so far are kept, so a timeout still stores the words marked before
        // time ran out.
        Manager.listaRespuestas.binding[0].RegistroTiempoActividades.LecturaPalabrasTiempo = ActivityTimeString;
        Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.LecturaPalabrasPuntaje = PuntajeRespuestas;
        Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.LecturaPalabrasRespuestasIncorrectas = RespuestasIncorrectas;
        Manager.SaveSessionTemporal();
        // A timeout counts as a stored result, so later EndItem calls keep it and restarting asks
        // for confirmation.
        Manager.LP = true;

        SetScreenMapButtonAsFinish(true);
        Manager.CheckUploadTest();
        Manager.LoginScript.SaveDataLogin();
        ReiniciarManager.ReiniciarLecturaPalabras();
        tareas.listaTareas.Clear();
    }

    public void EndItem()
    {
        // Leaves for the pseudoword screen without recording this run's counts or time.
        MainMenu.SetActive(false);
        ScreenPseudopalabras.SetActive(true);
        ManagerPseudopalabrasGO.SetActive(true);
        ActividadGO.SetActive(false);
        ManagerActividadGO.SetActive(false);
        StopwatchScript.StopCountdown();
        StopwatchScript.currentTimeCountdown = 180;

        // If an earlier run set Manager.LP, its stored result and finished map icon are kept;
        // otherwise the stored fields are cleared and the icon is reset.
        if (Manager.LP == false)
        {
            ErraseData();
            SetScreenMapButtonAsFinish(false);
        }

        Manager.SaveSessionTemporal();
        Manager.CheckUploadTest();
        Manager.LoginScript.SaveDataLogin();
        ReiniciarManager.ReiniciarLecturaPalabras();
        tareas.listaTareas.Clear();
    }

    public void BackToMap()
    {
        // Returns to the map and always discards the stored result, because Manager.LP is cleared
        // before ErraseData runs.
        MainMenu.SetActive(true);
        ActividadGO.SetActive(false);
        ManagerActividadGO.SetActive(false);
        StopwatchScript.StopCountdown();
        StopwatchScript.currentTimeCountdown = 180;

        Manager.LP = false;
        ErraseData();
        SetScreenMapButtonAsFinish(false);

        Manager.SaveSessionTemporal();
        Manager.CheckUploadTest();
        Manager.LoginScript.SaveDataLogin();
        ReiniciarManager.ReiniciarLecturaPalabras();
        tareas.listaTareas.Clear();
    }

    /// <summary>
    /// Resets only the three stored fields for this activity to an empty time and zero counts; this
    /// object's own counters are not touched here.
    /// </summary>
    void ErraseData()
    {
        Manager.listaRespuestas.binding[0].RegistroTiempoActividades.LecturaPalabrasTiempo = "";
        Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.LecturaPalabrasPuntaje = 0;
        Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.LecturaPalabrasRespuestasIncorrectas = 0;
    }

    //Abrir el audio de instrucciones
    public void onClickBotonInstruccion()
    {
        audioManager.isPlaying = false;
        audioManager.currentAudio.Stop();
        audioManager.isPlaying = true;
        // currentAudio is replaced, so StartItem reads the instruction clip's length from it right
        // after this call.
        audioManager.currentAudio = audioInstruccion;
        audioManager.currentAudio.Play();
    }

    //Activar los botones al inicio del audio y activar cronometro al final del audio
    public void StartItem(){

        Manager.LoginScript.SaveDataLogin(); //Funcion de Single Web GL

        // Must run before TiempoEsperado is read below, because it makes audioInstruccion the
        // currentAudio whose clip length sets the delay.
        onClickBotonInstruccion();

        //Desactiva los botones
        BotonCorrecto.interactable = false;
        BotonIncorrecto.interactable = false;
        BotonInstruccion.interactable = false;

        //Cambia el color de los botones cuando estan desactivados
        BotonCorrecto.image.color = ColorButtons[0];
        BotonIncorrecto.image.color = ColorButtons[0];
        BotonInstruccion.image.color = ColorButtons[0];

        // E.g. a 12-second instruction clip unlocks the buttons and starts the countdown 12
        // seconds after this call.
        TiempoEsperado = audioManager.currentAudio.clip.length;
        tareas.Nueva(TiempoEsperado, enableButtons );
    }

    //Funcion para prender los botones
    public void enableButtons()
    {
        // Runs once the instruction clip's length has elapsed, as scheduled by StartItem.
        BotonCorrecto.interactable = true;
        BotonIncorrecto.interactable = true;
        BotonInstruccion.interactable = true;

        //Cambia el color de los botones cuando estan activados
        BotonCorrecto.image.color = ColorButtons[1];
        BotonIncorrecto.image.color = ColorButtons[1];
        BotonInstruccion.image.color = ColorButtons[1];

        // The countdown starts only when answering becomes possible, so the time spent on
        // instructions is not counted in ActivityTime.
        StopwatchScript.StartCountdown();

        tareas.listaTareas.Clear();
    }

    //funcion que retorna la imagen a la normalidad del loro
    public void LoroShutUp()
    {
        // The instruction button is not changed here; it stays as enableButtons left it.
        tareas.listaTareas.Clear();
        BotonCorrecto.interactable = true;
        BotonIncorrecto.interactable = true;
        Loro.texture = LoroIMGS[1];
    }

    public void confirmRestartItem()
    {
        // In demo mode the activity always reopens directly; otherwise a stored result
        // (Manager.LP) brings up ConfirmRestartGO instead of reopening.
        if (Manager.inDemo == false)
        {
            if (Manager.LP == false)
            {
                MainMenu.SetActive(false);
                ActividadGO.SetActive(true);
                ManagerActividadGO.SetActive(true);
            }
            else if (Manager.LP == true)
            {
                ConfirmRestartGO.SetActive(true);
            }
        }
        else if (Manager.inDemo == true)
        {
            MainMenu.SetActive(false);
            ActividadGO.SetActive(true);
            ManagerActividadGO.SetActive(true);
        }
    }
}
