/*
 * Runs the timed pseudoword-reading activity with the same answer loop as LecturaPalabras.
 * Instructions play, then enableButtons unlocks the buttons and starts the countdown; each answer
 * locks them, LoroShutUp frees them 0.5 s later, and SiguientePalabra shows the next item.
 * Finishing after index 45, or timing out, returns to the main menu. Either path writes the
 * pseudoword time and counts into Manager.listaRespuestas.binding[0], sets Manager.LecturaPseudoP
 * and Manager.LP, and saves. EndItem leaves without a result and always erases the stored
 * pseudoword fields.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LecturaPseudopalabras : MonoBehaviour
{
    [Header("Manager")]
    public ManagerRespuestas Manager;

    /// <summary>
    /// Every exit path calls ReiniciarLecturaPseudopalabras on it last, after the results have been
    /// copied into Manager.
    /// </summary>
    public ReiniciarTestsScript ReiniciarManager;

    [Header("AudioLogic")]
    public AudioLogic audioManager;
    /// <summary>
    /// Seconds until the buttons unlock: the instruction clip length minus 0.5, set in StartItem.
    /// </summary>
    public float TiempoEsperado;
    //Audios de Player
    [Header("Audios Instrucciones")]
    public AudioSource audioInstruccion;
    public AudioSource audioConfirmar;

    //Palabras
    [Header("Palabras")]
    public string[] Palabras;
    /// <summary>
    /// Index into Palabras of the item on screen; it runs up to 45, so Palabras needs at least 46
    /// entries or changeWord throws IndexOutOfRangeException.
    /// </summary>
    public int PalabraActual;

    //Uso de elementos logicos de UI activacion etc...
    public TMP_Text PalabraTxT;
    /// <summary>
    /// Items marked correct; stored as the pseudoword score on finish or timeout.
    /// </summary>
    public int PuntajeRespuestas;
    /// <summary>
    /// Items marked incorrect; each one also adds to Manager.errores through registrarError.
    /// </summary>
    public int RespuestasIncorrectas;

    [Header("Otros")]
    public GameObject MainMenu;

    public GameObject ActividadGO;
    public GameObject ManagerActividadGO;
    /// <summary>
    /// Its currentTimeCountdown is read as seconds left out of 180 and is reset to 180 on every
    /// exit path.
    /// </summary>
    public StopwatchTest StopwatchScript;
    public GameObject ConfirmRestartGO;
    public float ActivityTime;
    public string ActivityTimeString;

    //Define Botones
    public Button BotonCorrecto;
    public Button BotonIncorrecto;
    /// <summary>
    /// Index 0 tints the locked buttons during the instructions and index 1 the unlocked ones.
    /// </summary>
    public Color[] ColorButtons;

    //Dibujo de Loro
    public RawImage Loro;
    /// <summary>
    /// Index 0 is shown right after an answer and index 1 when LoroShutUp runs.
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
    /// Called with true when a result is recorded, and with false from EndItem only while
    /// Manager.LP is false.
    /// </summary>
    void SetScreenMapButtonAsFinish(bool isFinish)
    {
        ScreenMapButtonImage.sprite = isFinish ? ScreenMapFinishSprite : ScreenMapUnfinishSprite;
    }

    /// <summary>
    /// Overwrites any inspector-assigned Manager with the one found by the ManagerRespuesta tag;
    /// this throws if no object carries that tag.
    /// </summary>
    void Start()
    {
        //Intenta encontrar al Manager, puede estar mal implementado pero es lo que funciona...
        Manager = GameObject.FindGameObjectWithTag("ManagerRespuesta").GetComponent<ManagerRespuestas>();
    }

    // Update is called once per frame
    void Update()
    {
        // EndItemTimeout deactivates ManagerActividadGO and resets the countdown, so this fires
        // only once per run.
        if(StopwatchScript.currentTimeCountdown < 0 && ManagerActividadGO.activeInHierarchy == true)
        {
            EndItemTimeout();
        }
    }

    //Notifica la finalizacion del ejemplo y empiece! libre
    public void salirEjemplo()
    {
        inEjemplo = false;
    }

    //Cuando se realiza un error siendo un ejemplo se manda la notificacion lectura
    public void registrarError()
    {
        // Shares the manager's error tally with LecturaPalabras, so both activities add to the
        // same total.
        Manager.errores = Manager.errores + 1;
    }

    //Funciones de los botones
    public void RespuestaIncorrecta()
    {

        //Sonido de Confirmar Respuesta
        audioManager.isPlaying = false;
        audioManager.currentAudio.Stop();
        audioManager.isPlaying = true;
        audioManager.currentAudio = audioConfirmar;
        audioManager.currentAudio.Play();


        RespuestasIncorrectas = RespuestasIncorrectas + 1;

        registrarError();
        // The unlock is queued before advancing, so on the last word the finish path clears it and
        // it cannot clear the tasks of the activity that starts next.
        tareas.Nueva(0.5f, LoroShutUp);
        // The unlock is already queued when the final item's finish path clears the task list, so
        // it is dropped there.
        SiguientePalabra();

        // Buttons stay locked until LoroShutUp runs, so one item cannot be answered twice.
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
        // Indices 0 to 44 advance; only 45 ends the activity, and larger values do nothing.
        if (PalabraActual < 45)
        {
            PalabraActual = PalabraActual + 1;

            changeWord();
        }
        else if (PalabraActual == 45)
        {
            //Termino la actividad enviar datos

            MainMenu.SetActive(true);
            // With MainMenu shown just above, this activity hands back to the map rather than
            // opening another activity screen.
            ActividadGO.SetActive(false);
            ManagerActividadGO.SetActive(false);

            StopwatchScript.StopCountdown();
            // E.g. 95 seconds left gives 85, stored below as "85000" after the ×1000 and F0
            // formatting.
            ActivityTime = 180 - StopwatchScript.currentTimeCountdown;
            //Store in seconds
            ActivityTimeString = (ActivityTime * 1000f).ToString("F0");
            StopwatchScript.currentTimeCountdown = 180;

            // Completing adds the elapsed time and four stars to the test totals.
            Manager.TestTotalTime += ActivityTime;

            Manager.UpdateTime();

            Manager.StarsCounter += 4;
            Manager.StarsCounterText.text = Manager.StarsCounter.ToString();

            // All three results are written before SaveSessionTemporal is called.
            Manager.listaRespuestas.binding[0].RegistroTiempoActividades.LecturaPseudopalabrasTiempo = ActivityTimeString;
            Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.LecturaPseudopalabrasPuntaje = PuntajeRespuestas;
            Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.LecturaPseudopalabrasRespuestasIncorrectas = RespuestasIncorrectas;
            Manager.SaveSessionTemporal();
            
            // LecturaPseudoP is set on every completion and timeout and cleared only by EndItem.
            if (Manager.LecturaPseudoP == false)
            {
                Manager.LecturaPseudoP = true;
            }

            // Sets the same Manager.LP flag that LecturaPalabras uses to keep its result in
            // EndItem and to ask before restarting.
            Manager.LP = true;

            SetScreenMapButtonAsFinish(true);
            Manager.CheckUploadTest();
            Manager.LoginScript.SaveDataLogin();
            ReiniciarManager.ReiniciarLecturaPseudopalabras();
            // Drops the LoroShutUp that the answer handler queued before calling SiguientePalabra.
            tareas.listaTareas.Clear();
        }
    }

    public void changeWord()
    {
        // Every case from 0 to 45 sets the label to Palabras[PalabraActual]; other indices leave
        // the text unchanged.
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
        // Unlike LecturaPalabras's timeout, this one adds the 180 seconds to TestTotalTime, but it
        // still gives no stars.
        MainMenu.SetActive(true);
        ActividadGO.SetActive(false);
        ManagerActividadGO.SetActive(false);

        StopwatchScript.StopCountdown();
        // A timeout is logged as the full 180 seconds, i.e. "180000" after the conversion below.
        ActivityTime = 180;
        //Store in seconds
        ActivityTimeString = (ActivityTime * 1000f).ToString("F0");
        StopwatchScript.currentTimeCountdown = 180;

        Manager.TestTotalTime += ActivityTime;

        Manager.UpdateTime();

        // The counts reached before time ran out are stored as the result.
        Manager.listaRespuestas.binding[0].RegistroTiempoActividades.LecturaPseudopalabrasTiempo = ActivityTimeString;
        Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.LecturaPseudopalabrasPuntaje = PuntajeRespuestas;
        Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.LecturaPseudopalabrasRespuestasIncorrectas = RespuestasIncorrectas;
        Manager.SaveSessionTemporal();
        if (Manager.LecturaPseudoP == false)
        {
            Manager.LecturaPseudoP = true;
        }

        // A timeout counts as a stored result for Manager.LP, the same as a completed run.
        Manager.LP = true;

        SetScreenMapButtonAsFinish(true);
        Manager.CheckUploadTest();
        Manager.LoginScript.SaveDataLogin();
        ReiniciarManager.ReiniciarLecturaPseudopalabras();
        tareas.listaTareas.Clear();
    }

    public void EndItem()
    {
        // Leaves to the main menu without recording the current run.
        MainMenu.SetActive(true);
        ActividadGO.SetActive(false);
        ManagerActividadGO.SetActive(false);

        StopwatchScript.StopCountdown();
        StopwatchScript.currentTimeCountdown = 180;

        // Always erases the stored pseudoword result and clears LecturaPseudoP, even when an
        // earlier run completed.
        ErraseData();
        Manager.LecturaPseudoP = false;

        // The map icon is reset only while Manager.LP is false; otherwise it keeps whatever sprite
        // it showed.
        if (Manager.LP == false)
        {
            SetScreenMapButtonAsFinish(false);
        }

        Manager.SaveSessionTemporal();
        Manager.CheckUploadTest();
        Manager.LoginScript.SaveDataLogin();
        ReiniciarManager.ReiniciarLecturaPseudopalabras();
        tareas.listaTareas.Clear();
    }

    void ErraseData()
    {
        // Resets only the stored pseudoword fields; this object's counters and PalabraActual are
        // left as they are.
        Manager.listaRespuestas.binding[0].RegistroTiempoActividades.LecturaPseudopalabrasTiempo = "";
        Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.LecturaPseudopalabrasPuntaje = 0;
        Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.LecturaPseudopalabrasRespuestasIncorrectas = 0;
    }

    //Abrir el audio de instrucciones
    public void onClickBotonInstruccion()
    {
        audioManager.isPlaying = false;
        audioManager.currentAudio.Stop();
        audioManager.isPlaying = true;
        // currentAudio now holds the instruction clip, which StartItem reads next for its length.
        audioManager.currentAudio = audioInstruccion;
        audioManager.currentAudio.Play();
    }

    //Activar los botones al inicio del audio y activar cronometro al final del audio
    public void StartItem(){

        Manager.LoginScript.SaveDataLogin(); //Funcion de Single Web GL

        // Must run before TiempoEsperado is computed, since it makes audioInstruccion the
        // currentAudio.
        onClickBotonInstruccion();

        //Desactiva los botones
        BotonCorrecto.interactable = false;
        BotonIncorrecto.interactable = false;
        BotonInstruccion.interactable = false;

        //Cambia el color de los botones cuando estan desactivados
        BotonCorrecto.image.color = ColorButtons[0];
        BotonIncorrecto.image.color = ColorButtons[0];
        BotonInstruccion.image.color = ColorButtons[0];

        // E.g. a 12-second clip gives 11.5, so the buttons unlock half a second before the
        // instructions finish.
        TiempoEsperado = audioManager.currentAudio.clip.length - 0.5f;
        tareas.Nueva(TiempoEsperado, enableButtons );
    }

    //Funcion para prender los botones
    public void enableButtons()
    {
        BotonCorrecto.interactable = true;
        BotonIncorrecto.interactable = true;
        BotonInstruccion.interactable = true;

        //Cambia el color de los botones cuando estan activados
        BotonCorrecto.image.color = ColorButtons[1];
        BotonIncorrecto.image.color = ColorButtons[1];
        BotonInstruccion.image.color = ColorButtons[1];

        // The countdown starts only once answering is possible, so instruction time is not
        // counted.
        StopwatchScript.StartCountdown();

        tareas.listaTareas.Clear();
    }

    //funcion que retorna la imagen a la normalidad del loro
    public void LoroShutUp()
    {
        // Runs 0.5 s after each non-final answer; it restores the answer buttons and the idle
        // parrot frame but does not change BotonInstruccion.
        BotonCorrecto.interactable = true;
        BotonIncorrecto.interactable = true;
        Loro.texture = LoroIMGS[1];

        tareas.listaTareas.Clear();
    }
}
