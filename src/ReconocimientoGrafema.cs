/*
 * Runs a grapheme-recognition activity made of an example round followed by twelve question
 * screens. StartItem plays the instructions and hands onclickAudioLetterButton to tareas.Nueva. In
 * example mode that method hands over enableButtons in turn, which unlocks the example buttons.
 * SalirEjemplo plays a correction clip and leaves example mode only after a correct example
 * answer. In the question phase, button scripts set respondido and correcta, Respuesta writes the
 * result into the shared ManagerRespuestas record and advances PreguntaActual, and
 * SiguientePregunta swaps the visible screen. After the twelfth answer the time and score are
 * stored and the activity closes, while EndItem wipes them instead.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ReconocimientoGrafema : MonoBehaviour
{   
    #region VARIABLES

    [Header("Manager")]
    public float TiempoEspera;
    public ManagerRespuestas Manager;
    public AudioLogic audioManager;
    public ReiniciarTestsScript ReiniciarManager;

    [Header("Preguntas")]
    public GameObject[] Preguntas;
    /// <summary>
    /// Index into Preguntas, audiosPreguntas and the saved answer list. Respuesta advances it
    /// before SiguientePregunta runs, so SiguientePregunta sees the index of the screen to show
    /// next, and the value 12 ends the activity.
    /// </summary>
    public int PreguntaActual;
    /// <summary>
    /// Set by a button script when an option is picked; Respuesta and SalirEjemplo act only while
    /// it is true.
    /// </summary>
    public bool respondido;
    public bool correcta;
    public int puntajeRespuestas;
    /// <summary>
    /// Lowered by one for every answered question, right or wrong, while puntajeRespuestas rises
    /// only on right answers; for example, 12 answers with 9 right move them by +9 and -12.
    /// </summary>
    public int PuntajeDescontado;
    /// <summary>
    /// Example-round option buttons, locked and unlocked through interactable, while
    /// BotonesActividad is toggled through the Button's enabled flag.
    /// </summary>
    public Button[] BotonesEJ;
    public Button[] BotonesActividad;

    [Header("Otros")]
    public GameObject MainMenu;
    public GameObject ActividadGO;
    public GameObject ManagerActividadGO;
    public StopwatchTest StopwatchScript;
    public float ActivityTime;
    public string ActivityTimeString;
    /// <summary>
    /// Index 0 is the colour used while the example controls are locked in StartItem, index 1 the
    /// colour set when enableButtons unlocks them.
    /// </summary>
    public Color[] ColorButtons;
    public GameObject ConfirmRestartGO;

    [Header("UI Ejemplos")]
    public GameObject EjemploGO;
    public GameObject PreguntasGO;
    public bool inEjemplo;
    public bool ejemploCorrecto; 
    public GameObject CorrecionTxT1;
    public GameObject CorrecionTxT2;
    /// <summary>
    /// Only the first three entries are recoloured by StartItem and enableButtons.
    /// </summary>
    public TMP_Text[] TextoBotonesEj;

    [Header("Audios Actividad")]
    public AudioSource audioEjemplo;
    public AudioSource[] audiosCorreccion;
    public AudioSource[] audiosPreguntas;
    public AudioSource audioInstrucciones;
    public AudioSource audioConfirmar;
    public Button BotonInstruccion;
    public Button BotonLoro;

    [Header("Screen Mapa Button")]
    public Image ScreenMapButtonImage;
    public Sprite ScreenMapFinishSprite;
    public Sprite ScreenMapUnfinishSprite;

    #endregion

    #region GENERAL

    void SetScreenMapButtonAsFinish(bool isFinish)
    {
        ScreenMapButtonImage.sprite = isFinish ? ScreenMapFinishSprite : ScreenMapUnfinishSprite; 
    }
    void Start()
    {
        // Replaces any inspector assignment with the component on the object tagged
        // ManagerRespuesta; if no such object exists, FindGameObjectWithTag returns null and the
        // GetComponent call throws.
        Manager = GameObject.FindGameObjectWithTag("ManagerRespuesta").GetComponent<ManagerRespuestas>();
    }

    /// <summary>
    /// Adds one to the shared error counter kept on ManagerRespuestas.
    /// </summary>
    public void registrarError()  
    {
        Manager.errores = Manager.errores + 1;
    }
    #endregion

    #region FUNCIONES JUEGOS

    public void SiguientePregunta() //FUNCION: Cuando termina la ejecución de preguntas reconocimiento de grafemas
    {
        // Resetting respondido first means a second call for the same answer does nothing until
        // another option is picked.
        if (!inEjemplo && respondido == true)  
        {
            respondido = false; 

            // Each case hides the screen just answered and shows the one at PreguntaActual; for
            // example, after the fourth answer PreguntaActual is 4, so screen 3 is hidden and
            // screen 4 shown. Case 12 only hides the last screen because there is no further
            // question.
            switch (PreguntaActual) //Cambia de pregunta.
            {
                case 0:
                    Preguntas[PreguntaActual - 1].SetActive(false);
                    Preguntas[PreguntaActual + 0].SetActive(true);
                    break;
                case 1:
                    Preguntas[PreguntaActual - 1].SetActive(false);
                    Preguntas[PreguntaActual + 0].SetActive(true);
                    break;
                case 2:
                    Preguntas[PreguntaActual - 1].SetActive(false);
                    Preguntas[PreguntaActual + 0].SetActive(true);
                    break;
                case 3:
                    Preguntas[PreguntaActual - 1].SetActive(false);
                    Preguntas[PreguntaActual + 0].SetActive(true);
                    break;
                case 4:
                    Preguntas[PreguntaActual - 1].SetActive(false);
                    Preguntas[PreguntaActual + 0].SetActive(true);
                    break;
                case 5:
                    Preguntas[PreguntaActual - 1].SetActive(false);
                    Preguntas[PreguntaActual + 0].SetActive(true);
                    break;
                case 6:
                    Preguntas[PreguntaActual - 1].SetActive(false);
                    Preguntas[PreguntaActual + 0].SetActive(true);
                    break;
                case 7:
                    Preguntas[PreguntaActual - 1].SetActive(false);
                    Preguntas[PreguntaActual + 0].SetActive(true);
                    break;
                case 8:
                    Preguntas[PreguntaActual - 1].SetActive(false);
                    Preguntas[PreguntaActual + 0].SetActive(true);
                    break;
                case 9:
                    Preguntas[PreguntaActual - 1].SetActive(false);
                    Preguntas[PreguntaActual + 0].SetActive(true);
                    break;
                case 10:
                    Preguntas[PreguntaActual - 1].SetActive(false);
                    Preguntas[PreguntaActual + 0].SetActive(true);
                    break;
                case 11:
                    Preguntas[PreguntaActual - 1].SetActive(false);
                    Preguntas[PreguntaActual + 0].SetActive(true);
                    break;
                case 12:
                    Preguntas[PreguntaActual - 1].SetActive(false);
                    break;
            }
            // Starts the clip of the newly shown question; once PreguntaActual is 12 it plays
            // nothing.
            automaticLetterSound(); 
            
            // Undoes the DisableButtonsActividad call made in Respuesta so the new question can be
            // answered.
            EnableButtonsActividad(); 

            if (PreguntaActual == 12) //Cierra la actividad.
            {
                MainMenu.SetActive(true);
                ActividadGO.SetActive(false);
                ManagerActividadGO.SetActive(false);
                StopwatchScript.StopStopwatch();
                ActivityTime = StopwatchScript.currentTime;
                // Scales the stopwatch value by 1000 and rounds it with F0, so 83.4567 becomes
                // "83457".
                ActivityTimeString = (ActivityTime * 1000).ToString("F0");
                // Zeroing the stopwatch here keeps this run's time out of the next activity's
                // measurement.
                StopwatchScript.currentTime = 0;
                Manager.TestTotalTime = Manager.TestTotalTime + ActivityTime;
                Manager.UpdateTime(); 
                Manager.StarsCounter ++;
                Manager.StarsCounterText.text = Manager.StarsCounter.ToString();
                // Results go into the first binding entry only, the same entry Respuesta and
                // ErraseData use.
                Manager.listaRespuestas.binding[0].RegistroTiempoActividades.ReconocimientoGrafemaTiempo = ActivityTimeString;
                Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.ReconocimientoGrafemaPuntaje = puntajeRespuestas;

                Manager.SaveSessionTemporal();
                // RG marks the activity as done; confirmRestartItem reads it to ask for
                // confirmation before a rerun, and EndItem clears it.
                Manager.RG = true;

                SetScreenMapButtonAsFinish(true);

                Manager.CheckUploadTest();
                Manager.LoginScript.SaveDataLogin();
                restartSprites();
                ReiniciarManager.ReiniciarReconocimientoGrafema();
                // Empties tareas.listaTareas so no entry registered during this run stays in the
                // list.
                tareas.listaTareas.Clear();
            }
        }
    }

    public void SalirEjemplo() //al contestar un ejemplo de la actividad, luego de seleccionar el boton de opción, al presionar el boton siguiente se ejecuta el audio de corrección.
    {
        if (inEjemplo) //indica a que actividad corresponde el ejemplo.
        {
            // A correct example plays correction clip 0 and leaves example mode; a wrong one plays
            // clip 1 and stays in it. Both lock every example and audio button.
            if (respondido && ejemploCorrecto)
            {
                CorrecionTxT1.SetActive(true);
                // Stopping the current source before swapping currentAudio keeps two clips from
                // sounding together; isPlaying is cleared around the stop and set again for the
                // new clip.
                audioManager.isPlaying = false;
                audioManager.currentAudio.Stop();
                audioManager.isPlaying = true;
                audioManager.currentAudio = audiosCorreccion[0];
                audioManager.currentAudio.Play();

                BotonesEJ[0].interactable = false;
                BotonesEJ[1].interactable = false;
                BotonesEJ[2].interactable = false;
                BotonesEJ[3].interactable = false;
                BotonesEJ[4].interactable = false;
                BotonInstruccion.interactable = false;
                BotonLoro.interactable = false;
                // Leaving example mode is what lets Respuesta, automaticLetterSound and
                // AlternativaSeleccionada act.
                inEjemplo = false;
                respondido = false;

                return;
            }
            else if (respondido && ejemploCorrecto == false)
            {
                CorrecionTxT2.SetActive(true);
                audioManager.isPlaying = false;
                audioManager.currentAudio.Stop();
                audioManager.isPlaying = true;
                audioManager.currentAudio = audiosCorreccion[1];
                audioManager.currentAudio.Play();
                BotonesEJ[0].interactable = false;
                BotonesEJ[1].interactable = false;
                BotonesEJ[2].interactable = false;
                BotonesEJ[3].interactable = false;
                BotonesEJ[4].interactable = false;
                BotonInstruccion.interactable = false;
                BotonLoro.interactable = false;
                // Staying in example mode lets the example be answered again; the buttons come
                // back only through enableButtons.
                inEjemplo = true;
                respondido = false;
            }
        }
    }

    public void Respuesta() //Guarda la respuesta del niño. (variables en manager).
    {
        if (!inEjemplo)
        {
            // Both branches record the result, lower PuntajeDescontado, advance PreguntaActual,
            // play the confirm clip and register SiguientePregunta with tareas.Nueva using the
            // clip length plus 0.5 seconds.
            if (correcta && respondido)
            {
                // The result is written before PreguntaActual is incremented, so it lands on the
                // question just answered, at the same index AlternativaSeleccionada used for the
                // letter.
                Manager.listaRespuestas.binding[0].ListaRespuestasReconocimientoGrafema[PreguntaActual].respuestaCorrecta = "1";
                puntajeRespuestas = puntajeRespuestas + 1;
                PuntajeDescontado = PuntajeDescontado - 1;
                PreguntaActual = PreguntaActual + 1;
                audioManager.isPlaying = false;
                audioManager.currentAudio.Stop();
                audioManager.isPlaying = true;
                audioManager.currentAudio = audioConfirmar;
                audioManager.currentAudio.Play();
                TiempoEspera = audioManager.currentAudio.clip.length;
                tareas.Nueva(TiempoEspera + 0.5f, SiguientePregunta);
            }
            else if (!correcta && respondido)
            {
                Manager.listaRespuestas.binding[0].ListaRespuestasReconocimientoGrafema[PreguntaActual].respuestaCorrecta = "0";
                PuntajeDescontado = PuntajeDescontado - 1;
                PreguntaActual = PreguntaActual + 1;
                audioManager.isPlaying = false;
                audioManager.currentAudio.Stop(); 
                audioManager.isPlaying = true;
                audioManager.currentAudio = audioConfirmar;
                audioManager.currentAudio.Play();
                TiempoEspera = audioManager.currentAudio.clip.length;
                tareas.Nueva(TiempoEspera + 0.5f, SiguientePregunta);
            }
            
            // Blocks further picks while the confirm clip plays, until SiguientePregunta
            // re-enables the buttons.
            if (respondido) DisableButtonsActividad();
        }
    }

    /// <summary>
    /// Unlike the finishing path in SiguientePregunta, this wipes the stored time, score and
    /// answers, clears RG and shows the unfinished map sprite before saving.
    /// </summary>
    public void EndItem() //Sale de la actividad.
    {
        CorrecionTxT1.SetActive(false);
        CorrecionTxT2.SetActive(false);
        EnableButtonsActividad();
        MainMenu.SetActive(true);
        ActividadGO.SetActive(false);
        ManagerActividadGO.SetActive(false);
        StopwatchScript.StopStopwatch();
        StopwatchScript.currentTime = 0;
        Manager.RG = false;

        ErraseData();

        SetScreenMapButtonAsFinish(false);

        Manager.SaveSessionTemporal();
        Manager.CheckUploadTest();
        Manager.LoginScript.SaveDataLogin();
        ReiniciarManager.ReiniciarReconocimientoGrafema();
        tareas.listaTareas.Clear();
    }

    /// <summary>
    /// Only the first binding entry is cleared; every answer item in it loses both its selected
    /// letter and its result.
    /// </summary>
    void ErraseData() //Se borran los datos de la actividad.
    {
        Manager.listaRespuestas.binding[0].RegistroTiempoActividades.ReconocimientoGrafemaTiempo = "";
        Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.ReconocimientoGrafemaPuntaje = 0;

        foreach (itemReconocimientoGrafema item in Manager.listaRespuestas.binding[0].ListaRespuestasReconocimientoGrafema)
        {
            item.LetraSeleccionada = "";
            item.respuestaCorrecta = "";
        }
    }
    
    public void OnClickInstruccionesButton() //Se ejecuta el audio de instrucciones.
    {
        audioManager.isPlaying = false;
        audioManager.currentAudio.Stop();
        audioManager.isPlaying = true;
        audioManager.currentAudio = audioInstrucciones;
        audioManager.currentAudio.Play();
    }

    /// <summary>
    /// In example mode it also registers enableButtons with tareas.Nueva using the example clip's
    /// length. In question mode the bound check skips playback once all twelve questions are done.
    /// </summary>
    public void onclickAudioLetterButton() //Reproduce el audio de los ejemplos / pregunta actual.
    {
        if (inEjemplo)
        {
            audioManager.isPlaying = false;
            audioManager.currentAudio.Stop();
            audioManager.isPlaying = true;
            audioManager.currentAudio = audioEjemplo;
            audioManager.currentAudio.Play();
            TiempoEspera = audioManager.currentAudio.clip.length;

            tareas.Nueva(TiempoEspera, enableButtons);
        }
        if (!inEjemplo)
        {
            if (PreguntaActual < 12)
            {
                audioManager.isPlaying = false;
                audioManager.currentAudio.Stop();
                audioManager.isPlaying = true;
                audioManager.currentAudio = audiosPreguntas[PreguntaActual];
                audioManager.currentAudio.Play();
            }
        }
    }

    public void audioStop() //Detiene el audio.
    {
        audioManager.isPlaying = false;
        audioManager.currentAudio.Stop();
    }

    /// <summary>
    /// Saves login data, starts the instruction clip, and locks and recolours the example controls
    /// with ColorButtons[0].
    /// </summary>
    public void StartItem() //Iniciar la actividad.
    {
        Manager.LoginScript.SaveDataLogin();

        OnClickInstruccionesButton();
        BotonesEJ[0].interactable = false;
        BotonesEJ[1].interactable = false;
        BotonesEJ[2].interactable = false;
        BotonesEJ[3].interactable = false;
        BotonesEJ[4].interactable = false;
        BotonInstruccion.interactable = false;
        BotonLoro.interactable = false;
        BotonesEJ[0].image.color = ColorButtons[0];
        BotonesEJ[1].image.color = ColorButtons[0];
        BotonesEJ[2].image.color = ColorButtons[0];
        BotonesEJ[3].image.color = ColorButtons[0];
        BotonesEJ[4].image.color = ColorButtons[0];
        TextoBotonesEj[0].color = ColorButtons[0];
        TextoBotonesEj[1].color = ColorButtons[0];
        TextoBotonesEj[2].color = ColorButtons[0];
        BotonInstruccion.image.color = ColorButtons[0];
        BotonLoro.image.color = ColorButtons[0];

        // currentAudio was just set to the instruction clip by OnClickInstruccionesButton, so
        // onclickAudioLetterButton is registered with the instruction clip's length.
        TiempoEspera = audioManager.currentAudio.clip.length;
        tareas.Nueva(TiempoEspera, onclickAudioLetterButton);
    }


    /// <summary>
    /// Reverses the lock from StartItem with ColorButtons[1], then clears tareas.listaTareas,
    /// dropping every registered entry, not just this one.
    /// </summary>
    public void enableButtons() //Habilita botones.
    {
        BotonesEJ[0].interactable = true;
        BotonesEJ[1].interactable = true;
        BotonesEJ[2].interactable = true;
        BotonesEJ[3].interactable = true;
        BotonesEJ[4].interactable = true;
        BotonInstruccion.interactable = true;
        BotonLoro.interactable = true;
        BotonesEJ[0].image.color = ColorButtons[1];
        BotonesEJ[1].image.color = ColorButtons[1];
        BotonesEJ[2].image.color = ColorButtons[1];
        BotonesEJ[3].image.color = ColorButtons[1];
        BotonesEJ[4].image.color = ColorButtons[1];
        TextoBotonesEj[0].color = ColorButtons[1];
        TextoBotonesEj[1].color = ColorButtons[1];
        TextoBotonesEj[2].color = ColorButtons[1];
        BotonInstruccion.image.color = ColorButtons[1];
        BotonLoro.image.color = ColorButtons[1];
        tareas.listaTareas.Clear();
    }
    
    /// <summary>
    /// Same playback as the question branch of onclickAudioLetterButton, since PreguntaActual &lt;=
    /// 11 equals PreguntaActual &lt; 12.
    /// </summary>
    public void automaticLetterSound() 
    {
        if (!inEjemplo)
        {
            if (PreguntaActual <= 11)
            {
                audioManager.isPlaying = false;
                audioManager.currentAudio.Stop();
                audioManager.isPlaying = true;
                audioManager.currentAudio = audiosPreguntas[PreguntaActual];
                audioManager.currentAudio.Play();
            }
        }
    }

    #endregion

    #region FUNCIONES DE BOTONES

    /// <summary>
    /// Works through the Button's enabled flag, not interactable, so it must be paired with
    /// EnableButtonsActividad rather than enableButtons.
    /// </summary>
    public void DisableButtonsActividad()
    {
        foreach (Button item in BotonesActividad)
        {
            item.enabled = false;
        }
        BotonInstruccion.enabled = false;
        BotonLoro.enabled = false;
    }

    public void EnableButtonsActividad()
    {
        foreach (Button item in BotonesActividad)
        {
            item.enabled = true;
        }
        BotonInstruccion.enabled = true;
        BotonLoro.enabled = true;
    }

    public void restartSprites()
    {               //Para reiniciar actividad.
        // Each button's shown sprite is reset to the highlighted sprite from its own sprite state.
        foreach (Button item in BotonesActividad)
        {
            item.image.sprite = item.spriteState.highlightedSprite;
        }
    }

    /// <summary>
    /// In demo mode, or while RG is false, the activity opens straight away; once RG is true, a
    /// confirmation panel is shown instead.
    /// </summary>
    public void confirmRestartItem()
    {
        if (!Manager.inDemo)
        {
            if (!Manager.RG)
            {
                MainMenu.SetActive(false);
                ActividadGO.SetActive(true);
                ManagerActividadGO.SetActive(true);
            }
            else if (Manager.RG)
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
    #endregion
}
