/*
 * Runs a nine-question listening activity: an instruction clip, then a story clip, then questions,
 * each shown with three picture buttons whose option clips play one after another before the user
 * may answer. Control moves through callbacks handed to tareas.Nueva with a wait, and each step
 * sets TiempoEspera to the length of the clip it just started, so the next step waits for that
 * clip. The usual path is StartItem, onClickAudioHistoria, mostrarPreguntas, cambiarPregunta, and
 * then the changeBoton chain. currentPregunta and botonActual are the shared state: the first
 * picks which text, sprites and clips every step uses, and the second picks which button is
 * highlighted. Answers go into managerRespuestas through the SaveRespuestas methods, and
 * BacktoMenu or EndItem closes the activity, either recording the time and score or erasing them.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Every per-question array (texts, sprites, question clips and option clips) is read at index
/// currentPregunta, which runs from 0 to 8 during questions, so each array needs at least nine
/// entries.
/// </summary>
public class FluidezNivelPalabraScript : MonoBehaviour
{
    [Header("Cambio de Botones Automático")] 
    public float TiempoEspera;
    public AudioLogic audioManager;
    /// <summary>
    /// Index of the highlighted answer button: 0 is none, 1 is left, 2 is centre and 3 is right. It
    /// is a float, but the shown code only ever gives it these whole values.
    /// </summary>
    public float botonActual;
    public ManagerRespuestas managerRespuestas;
    /// <summary>
    /// False during the instruction stage and true once the story starts or questions are shown.
    /// onClickInstrucciones reads it to choose between the instruction clip and the current
    /// question's clip.
    /// </summary>
    public bool inPreguntas;
    public ReiniciarTestsScript ReiniciarManager;

    [Header("Botones")]
    public Button BtnIzquierda;
    public Button BtnCentro;
    public Button BtnDerecha;
    public Button BtnInstruccion;
    public Button BtnOculto;
    public Button BtnHistoria;
    public RawImage fondoBotonIzquierda;
    public RawImage fondoBotonCentro;
    public RawImage fondoBotonDerecha;
    public Color notSelectedColor;
    /// <summary>
    /// Index 0 is the look given to the instruction and story buttons while they are locked, and
    /// index 1 is the look once they are usable again, so at least two entries are required.
    /// </summary>
    public Color[] ColorButtons;

    [Header("Variables Assets Actividad")] 
    public int currentPregunta;
    public RawImage holderImagenHistoria;

    public AudioSource audioHistoria;
    public AudioSource audioInstruccion;
    /// <summary>
    /// Per-question clip arrays, read in parallel at currentPregunta by cambiarPregunta,
    /// onClickInstrucciones and the hover and PlayAudio methods.
    /// </summary>
    public AudioSource[] audiosPreguntas;
    public AudioSource[] audiosBotonesIzq;
    public AudioSource[] audiosBotonesCentro;
    public AudioSource[] audiosBotonesDerecha;
    public AudioSource[] audiosCorrecciones;
    public AudioSource audioConfirmar;
    
    [Header("ImagenesBotones")] 
    public Sprite[] ImagenesIzq;
    public Sprite[] ImagenesCentro;
    public Sprite[] ImagenesDer;
    
    public GameObject InstruccionesPreguntas;
    public GameObject InstruccionesEjemplo;
    public GameObject screenRespuestas;
    public GameObject screenHistoria;
    public GameObject MainMenu;
    public GameObject ScreenCompOral;
    public GameObject ManagerActividadGO;

    public GameObject ConfirmRestartGO;

    [Header("Textos Instrucciones")]
    public string[] textoCorrecciones;
    public string[] textosInstrucciones;
    public TMP_Text holderTextosInstrucciones;

    [Header("Puntajes y Otros")]
    public GameObject popupEjemploBien;
    public GameObject popupEjemploMal;

    /// <summary>
    /// Count of correct answers. Only the SaveRespuestas methods raise it, and BacktoMenu writes it
    /// into the session record.
    /// </summary>
    public int PuntajeRespuestas;
    /// <summary>
    /// Lowered by one for each answered question in the three Onpress methods.
    /// </summary>
    public int PuntajeDescontado;
    public StopwatchTest StopwatchScript;
    public float ActivityTime;
    /// <summary>
    /// Text form of ActivityTime multiplied by 1000 and rounded to a whole number, set in
    /// BacktoMenu.
    /// </summary>
    public string ActivityTimeString;

    [Header("Screen Mapa Button")]
    public Image ScreenMapButtonImage;
    public Sprite ScreenMapFinishSprite;
    public Sprite ScreenMapUnfinishSprite;

    /// <summary>
    /// Swaps the map button's sprite to the finished or unfinished one. BacktoMenu passes true and
    /// EndItem passes false.
    /// </summary>
    private void SetScreenMapButtonAsFinish(bool isFinish) {
        ScreenMapButtonImage.sprite = isFinish ? ScreenMapFinishSprite : ScreenMapUnfinishSprite;
    }

    /// <summary>
    /// Each time the object is enabled, the activity returns to the instruction stage: question
    /// mode off, example instructions shown and question instructions hidden.
    /// </summary>
    private void OnEnable()
    {
        inPreguntas = false;
        InstruccionesEjemplo.gameObject.SetActive(true);
        InstruccionesPreguntas.gameObject.SetActive(false);
    }

    private void OnDisable()
    {
        // Empties tareas.listaTareas and rewinds the highlight, so a re-enabled activity starts
        // cycling again from the left button.
        tareas.listaTareas.Clear();

        botonActual = 0;
    }

    void Start()
    {
        botonActual = 0;
    }

    void Update()
    {
        
    }


    public void PlayAudioPreguntas()
    {
    }
    /// <summary>
    /// Called first in each Onpress method. It empties tareas.listaTareas and sets botonActual to
    /// 0, so the next changeBoton begins again at the left button.
    /// </summary>
    public void ResetCurrentButton() {
        tareas.listaTareas.Clear();
        botonActual = 0;
    }
    /// <summary>
    /// Paints the background of the button numbered by botonActual with that button's disabled
    /// colour, paints the other two with notSelectedColor, and plays that button's option clip. A
    /// botonActual of 0 matches no case and changes nothing. The hover methods it calls also reset
    /// TiempoEspera to the clip length, which is the wait the changeBoton chain then uses.
    /// </summary>
    void selectCuadrante()
    {
        Debug.Log("cambiando Boton");
        switch (botonActual)
        {
            case 1:
                fondoBotonIzquierda.color = BtnIzquierda.colors.disabledColor;
                fondoBotonCentro.color = notSelectedColor;
                fondoBotonDerecha.color = notSelectedColor;
                playAudioHoverIzquierda();
                break;
            
            case 2:
                fondoBotonIzquierda.color = notSelectedColor;
                fondoBotonCentro.color = BtnCentro.colors.disabledColor;
                fondoBotonDerecha.color = notSelectedColor;
                playAudioHoverCentro();
                break;
            
            case 3:
                fondoBotonIzquierda.color = notSelectedColor;
                fondoBotonIzquierda.color = notSelectedColor;
                fondoBotonCentro.color = notSelectedColor;
                fondoBotonDerecha.color = BtnDerecha.colors.disabledColor;
                playAudioHoverDerecha();
                break;
        }
    }
    /// <summary>
    /// First of three chained steps that highlight the buttons one at a time. It advances
    /// botonActual with wrap-around, then queues changeBoton2 with TiempoEspera, which
    /// selectCuadrante has just set to the option clip's length, so the next button waits for this
    /// clip.
    /// </summary>
    public void changeBoton() {
        Debug.Log("change cuadrante 1");
        //1
        if(botonActual <=3)
        {
            botonActual++;
        }

        if (botonActual > 3)
        {
            botonActual = 1;
        }
        selectCuadrante();
        Debug.Log("cambiando a cuadrante 2");


        tareas.Nueva(TiempoEspera, changeBoton2);
    }

    /// <summary>
    /// Second step, with the same advance and highlight, then it queues changeBoton3. Started from
    /// botonActual 1, it lands on 2, the centre button.
    /// </summary>
    void changeBoton2()
    {
        Debug.Log("change cuadrante 2");
        //2
        if (botonActual <= 3)
        {
            botonActual++;
        }

        if (botonActual > 3)
        {
            botonActual = 1;
        }
        selectCuadrante();
        tareas.Nueva(TiempoEspera, changeBoton3);
    }

    /// <summary>
    /// Last step. From 2 it lands on 3, and selectCuadrante case 3 calls playAudioHoverDerecha,
    /// which queues SelectBotonOculto to unlock the buttons, so this step queues nothing itself.
    /// </summary>
    void changeBoton3()
    {
        Debug.Log("change cuadrante 3");
        //3
        if (botonActual <= 3)
        {
            botonActual++;
        }

        if (botonActual > 3)
        {
            botonActual = 1;
        }
        selectCuadrante();
    }


    /// <summary>
    /// Runs after the confirmation clip queued by selectedAnswerIzq. It resets the cycling state,
    /// lowers PuntajeDescontado, keeps the left background marked, then advances to the next
    /// question. At currentPregunta 8 the increment gives 9, cambiarPregunta does nothing for 9,
    /// and the second check sends the activity to BacktoMenu.
    /// </summary>
    public void OnpressBotonIzquierda()
    {
        ResetCurrentButton();

        Debug.Log("RESPONDO IZQ");
        PuntajeDescontado--;
        fondoBotonIzquierda.color = BtnIzquierda.colors.disabledColor;
        fondoBotonCentro.color = notSelectedColor;
        fondoBotonDerecha.color = notSelectedColor;
        
        // Only values from 0 to 8 advance. The check below then catches the step to 9.
        if (currentPregunta >= 0 && currentPregunta < 9)
        {

            currentPregunta++;         
            cambiarPregunta();
            
        }

        if (currentPregunta >= 9)
        {
            BacktoMenu();
        }
        
    }
    
    /// <summary>
    /// Same flow as OnpressBotonIzquierda, with the centre background marked instead.
    /// </summary>
    public void OnpressBotonCentro()
    {
        ResetCurrentButton();

        Debug.Log("RESPONDO Centro");
        
        PuntajeDescontado--;
        fondoBotonCentro.color = BtnCentro.colors.disabledColor;
        fondoBotonIzquierda.color = notSelectedColor;
        fondoBotonDerecha.color = notSelectedColor;
        
        if (currentPregunta >= 0 && currentPregunta < 9)
        {

            currentPregunta++;          
            cambiarPregunta();
            
        }

        if (currentPregunta >= 9)
        {
            Debug.Log("Volver Al Mapa");
            BacktoMenu();
        }
        
    }
    
    /// <summary>
    /// Same flow as OnpressBotonIzquierda, with the right background marked instead.
    /// </summary>
    public void OnpressBotonDerecha()
    {
        ResetCurrentButton();

        Debug.Log("RESPONDO Der");
        
        PuntajeDescontado--;
        fondoBotonDerecha.color = BtnDerecha.colors.disabledColor;
        fondoBotonIzquierda.color = notSelectedColor;
        fondoBotonCentro.color = notSelectedColor;
        
        if (currentPregunta >= 0 && currentPregunta < 9)
        {

            currentPregunta++;                
            cambiarPregunta();
            
        }
        
        
        if (currentPregunta >= 9)
        {
            BacktoMenu();
            Debug.Log("Volver Al Mapa");
        }
        
    }
    
    /// <summary>
    /// Stops the clip held by audioManager, swaps in the left option clip for the current question
    /// and plays it, setting audioManager.isPlaying to false and then true around the swap.
    /// TiempoEspera becomes the clip length, so the caller's next queued step waits for it.
    /// </summary>
    public void playAudioHoverIzquierda()//para hover
    {       
        audioManager.isPlaying = false;
        audioManager.currentAudio.Stop();
        audioManager.currentAudio = audiosBotonesIzq[currentPregunta];
        audioManager.isPlaying = true;
        audioManager.currentAudio.Play();

        TiempoEspera = audioManager.currentAudio.clip.length;
    }
    
    
    /// <summary>
    /// Same as the left version, but with the centre clip. It queues nothing and leaves the next
    /// step to changeBoton2 or changeBoton3.
    /// </summary>
    public void playAudioHoverCentro()//para hover
    {       
        audioManager.isPlaying = false;
        audioManager.currentAudio.Stop();
        audioManager.currentAudio = audiosBotonesCentro[currentPregunta];
        audioManager.isPlaying = true;
        audioManager.currentAudio.Play();

        TiempoEspera = audioManager.currentAudio.clip.length;
    }
    /// <summary>
    /// Same as the other hover methods, but it also queues SelectBotonOculto with the clip length.
    /// This is how the right-hand step, the last of the cycle, hands control back to the user.
    /// </summary>
    public void playAudioHoverDerecha()//para hover
    {       
        audioManager.isPlaying = false;
        audioManager.currentAudio.Stop();
        audioManager.currentAudio = audiosBotonesDerecha[currentPregunta];
        audioManager.isPlaying = true;
        audioManager.currentAudio.Play();

        TiempoEspera = audioManager.currentAudio.clip.length;

        tareas.Nueva(TiempoEspera, SelectBotonOculto);
    }


    /// <summary>
    /// Starts a separate left, centre, right sequence. Each method selects its button, marks its
    /// background, plays its option clip and queues the next method with the clip length plus one
    /// second (for example, a 2.5 s clip gives a 3.5 s wait). The sequence ends in DeselectButtons.
    /// </summary>
    public void PlayAudioIzquierda()
    {
        fondoBotonIzquierda.color = BtnIzquierda.colors.disabledColor;
        fondoBotonCentro.color = notSelectedColor;
        fondoBotonDerecha.color = notSelectedColor;
        BtnIzquierda.Select();
        audioManager.isPlaying = false;
        audioManager.currentAudio.Stop();
        audioManager.isPlaying = true;
        audioManager.currentAudio = audiosBotonesIzq[currentPregunta];
        audioManager.currentAudio.Play();
        TiempoEspera = audioManager.currentAudio.clip.length;
        tareas.Nueva(TiempoEspera + 1, PlayAudioCentro);
    }

    /// <summary>
    /// Middle of that sequence. It queues PlayAudioDerecha with its clip length plus one second.
    /// </summary>
    public void PlayAudioCentro()
    {
        BtnCentro.Select();
        fondoBotonCentro.color = BtnCentro.colors.disabledColor;
        fondoBotonIzquierda.color = notSelectedColor;
        fondoBotonDerecha.color = notSelectedColor;
        Debug.Log("CENTRO PLAYING");
        audioManager.isPlaying = false;
        audioManager.currentAudio.Stop();
        audioManager.isPlaying = true;
        audioManager.currentAudio = audiosBotonesCentro[currentPregunta];
        audioManager.currentAudio.Play();
        TiempoEspera = audioManager.currentAudio.clip.length;
        tareas.Nueva(TiempoEspera + 1, PlayAudioDerecha);
    }
    /// <summary>
    /// Final clip of the sequence. It queues DeselectButtons with the clip length plus one second.
    /// </summary>
    public void PlayAudioDerecha()
    {
        BtnDerecha.Select();
        fondoBotonDerecha.color = BtnCentro.colors.disabledColor;
        fondoBotonIzquierda.color = notSelectedColor;
        fondoBotonCentro.color = notSelectedColor;
        Debug.Log("DERECHA PLAYING");
        audioManager.isPlaying = false;
        audioManager.currentAudio.Stop();
        audioManager.isPlaying = true;
        audioManager.currentAudio = audiosBotonesDerecha[currentPregunta];
        audioManager.currentAudio.Play();
        TiempoEspera = audioManager.currentAudio.clip.length;
        tareas.Nueva(TiempoEspera + 1, DeselectButtons);
    }

    /// <summary>
    /// Ends the PlayAudio sequence: it clears all three backgrounds, re-enables the answer buttons,
    /// and makes the instruction button interactable with the ColorButtons[1] look.
    /// </summary>
    public void DeselectButtons()
    {
        fondoBotonIzquierda.color = notSelectedColor;
        fondoBotonCentro.color = notSelectedColor;
        fondoBotonDerecha.color = notSelectedColor;
        BtnInstruccion.interactable = true;
        BtnIzquierda.enabled = true;
        BtnCentro.enabled = true;
        BtnDerecha.enabled = true;
        BtnInstruccion.image.color = ColorButtons[1];
    }

    /// <summary>
    /// Plays the story clip with the instruction and story buttons disabled, then queues
    /// mostrarPreguntas with the story length plus 3 seconds (for example, a 40 s story gives a 43
    /// s wait). It also turns question mode on and rewinds botonActual.
    /// </summary>
    public void onClickAudioHistoria()
    {
        inPreguntas = true;
        audioManager.isPlaying = false;
        audioManager.currentAudio.Stop();
        audioManager.currentAudio = audioHistoria;
        audioManager.isPlaying = true;
        audioManager.currentAudio.Play();
        BtnInstruccion.enabled = false;
        BtnHistoria.enabled = false;
        TiempoEspera = audioHistoria.clip.length + 3;
        Debug.Log("AUDIO HISTORIA PLAYING");
        tareas.Nueva(TiempoEspera, mostrarPreguntas);
        botonActual = 0;
    }

    /// <summary>
    /// Replays the clip for the current stage: the instruction clip before question mode, otherwise
    /// audiosPreguntas at currentPregunta. Inside question mode, the branches for question 0 and
    /// for the other questions end in the same playback. It queues nothing and leaves TiempoEspera
    /// untouched.
    /// </summary>
    public void onClickInstrucciones()
    {
        if (!inPreguntas)
        {
            audioManager.isPlaying = false;
            audioManager.currentAudio.Stop();
            audioManager.currentAudio = audioInstruccion;
            audioManager.isPlaying = true;
            audioManager.currentAudio.Play();
        }
        
        
        else if (inPreguntas)
        {
            if (currentPregunta == 0)
            {
                if (!inPreguntas)
                {
                    audioManager.isPlaying = false;
                    audioManager.currentAudio.Stop();
                    audioManager.currentAudio = (audiosPreguntas[currentPregunta]);
                    audioManager.isPlaying = true;
                    audioManager.currentAudio.Play();
                }
                else if (inPreguntas)
                {
                    audioManager.isPlaying = false;
                    audioManager.currentAudio.Stop();
                    audioManager.currentAudio = (audiosPreguntas[currentPregunta]);
                    audioManager.isPlaying = true;
                    audioManager.currentAudio.Play();
                }
            }

            if (currentPregunta != 0)
            {
                audioManager.isPlaying = false;
                audioManager.currentAudio.Stop();
                audioManager.currentAudio = (audiosPreguntas[currentPregunta]);
                audioManager.isPlaying = true;
                audioManager.currentAudio.Play();
            }
            
        }
        
    }

    /// <summary>
    /// Loads question currentPregunta. The instruction text and the three button sprites come from
    /// the arrays at that index, then the question clip plays and changeBoton is queued with its
    /// length, which starts the highlight cycle. For 9 or more it does nothing, leaving the close
    /// to the caller.
    /// </summary>
    public void cambiarPregunta()
    {     
        if (currentPregunta < 9) 
        {
            // Reaching question 0 turns question mode on, so onClickInstrucciones replays the
            // question clip instead of the instruction clip.
            if (currentPregunta == 0)
            {
                inPreguntas = true;
            }
            
            holderTextosInstrucciones.text = textosInstrucciones[currentPregunta];

            BtnIzquierda.GetComponent<Image>().sprite = ImagenesIzq[currentPregunta];

            BtnCentro.GetComponent<Image>().sprite = ImagenesCentro[currentPregunta];

            BtnDerecha.GetComponent<Image>().sprite = ImagenesDer[currentPregunta];

            // SelectBotonOculto moves focus to the hidden button and clears the backgrounds. The
            // answer buttons it enables are disabled again just below, so they stay locked until
            // playAudioHoverDerecha queues SelectBotonOculto at the end of the cycle.
            SelectBotonOculto();
            BtnInstruccion.enabled = false;
            BtnIzquierda.enabled = false;
            BtnCentro.enabled = false;
            BtnDerecha.enabled = false;
            audioManager.isPlaying = false;
            audioManager.currentAudio.Stop();
            audioManager.currentAudio = audiosPreguntas[currentPregunta];
            audioManager.isPlaying = true;
            audioManager.currentAudio.Play();
            // Overrides the ColorButtons[1] look that SelectBotonOculto just applied, so the
            // instruction button appears locked while the question plays.
            BtnInstruccion.image.color = ColorButtons[0];

            TiempoEspera = audioManager.currentAudio.clip.length;
            tareas.Nueva(TiempoEspera, changeBoton);

            
            
        }
    }

    /// <summary>
    /// Queued by onClickAudioHistoria. It starts the stopwatch that BacktoMenu later reads, swaps
    /// the story screen for the answer screen, and loads the question at currentPregunta.
    /// </summary>
    public void mostrarPreguntas()
    {
        StopwatchScript.StartStopwatch();
        BtnInstruccion.enabled = true;
        screenRespuestas.SetActive(true);
        screenHistoria.SetActive(false);
        cambiarPregunta();
        BtnHistoria.enabled = true;
        inPreguntas = true;
    }

    /// <summary>
    /// Plays the instruction clip and shows the example instructions. It queues nothing.
    /// </summary>
    public void PlayInstruccionOnEnter()
    {
        audioManager.isPlaying = false;
        audioManager.currentAudio.Stop();
        audioManager.currentAudio = audioInstruccion;
        audioManager.isPlaying = true;
        audioManager.currentAudio.Play();
        InstruccionesEjemplo.gameObject.SetActive(true);
        
    }


    /// <summary>
    /// Writes the left option's text and a correctness flag ("1" correct, "0" wrong) into the first
    /// session binding's entry at currentPregunta, and adds one to PuntajeRespuestas when the left
    /// option is correct (questions 1, 4, 6 and 8). It must run while currentPregunta still points
    /// at the answered question, otherwise the record lands in the next question's slot. Values
    /// outside 0 to 8 fall to default and store nothing.
    /// </summary>
    public void OnPressIzquierdaSaveRespuestas()
    {

        switch (currentPregunta)
        {
            default:
                // Least likely code to be executed
                break;

            case 0:
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[0].alternativaMarcada = "Era un gato";
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[0].respuestaCorrecta = "0";
                break;

            case 1:
                Debug.Log("Correcto");
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[1].alternativaMarcada = "Porque se voló con el viento";
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[1].respuestaCorrecta = "1";
                PuntajeRespuestas += 1;

                break;

            case 2:
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[2].alternativaMarcada = "Quedó enterrado a dos metros bajo tierra";
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[2].respuestaCorrecta = "0";
                break;

            case 3:
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[3].alternativaMarcada = "En el fondo del mar";
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[3].respuestaCorrecta = "0";
                break;

            case 4:
                Debug.Log("Correcto");
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[4].alternativaMarcada = "Porque desde ahí se podía ver la piedra blanca";
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[4].respuestaCorrecta = "1";
                PuntajeRespuestas += 1;
                break;
            case 5:
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[5].alternativaMarcada = "Hay que caminar hacia la izquierda";
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[5].respuestaCorrecta = "0";
                break;
            case 6:
                Debug.Log("Correcto");
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[6].alternativaMarcada = "Una pala";
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[6].respuestaCorrecta = "1";
                PuntajeRespuestas += 1;
                break;
            case 7:
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[7].alternativaMarcada = "Porque su papá se llamaba así";
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[7].respuestaCorrecta = "0";
                break;
            case 8:
                Debug.Log("Correcto");
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[8].alternativaMarcada = "Los piratas no hubieran podido encontrar el tesoro";
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[8].respuestaCorrecta = "1";
                PuntajeRespuestas += 1;
                break;




        }
    }
    /// <summary>
    /// Same record for the centre option, which is correct for questions 2, 3 and 7. Across the
    /// three methods each question has exactly one option flagged "1", so one answer per question
    /// scores from 0 to 9.
    /// </summary>
    public void OnPressCentroSaveRespuestas()
    {
        switch (currentPregunta)
        {
            default:
                // Least likely code to be executed
                break;

            case 0:
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[0].alternativaMarcada = "Era un pirata";
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[0].respuestaCorrecta = "0";
                break;
            case 1:
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[1].alternativaMarcada = "Porque los piratas no se acordaban donde lo dejaron";
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[1].respuestaCorrecta = "0";
                break;
            case 2:
                Debug.Log("Correcto");
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[2].alternativaMarcada = "Quedo en las profundidades del mar";
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[2].respuestaCorrecta = "1";
                PuntajeRespuestas += 1;
                break;
            case 3:
                Debug.Log("Correcto");
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[3].alternativaMarcada = "En el arbol más alto de la isla";
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[3].respuestaCorrecta = "1";
                PuntajeRespuestas += 1;
                break;
            case 4:
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[4].alternativaMarcada = "Porque debajo del árbol estaba el tesoro";
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[4].respuestaCorrecta = "0";
                break;
            case 5:
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[5].alternativaMarcada = "Hay que caminar hacia la derecha";
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[5].respuestaCorrecta = "0";
                break;
            case 6:
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[6].alternativaMarcada = "Un serrucho";
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[6].respuestaCorrecta = "0";
                break;
            case 7:
                Debug.Log("Correcto");
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[7].alternativaMarcada = "Porque tenía buena memoria";
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[7].respuestaCorrecta = "1";
                PuntajeRespuestas += 1;
                break;
            case 8:
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[8].alternativaMarcada = "Se habrían demorado más en encontrar el tesoro";
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[8].respuestaCorrecta = "0";
                break;




        }
    }

    /// <summary>
    /// Same record for the right option, which is correct for questions 0 and 5. Answering the same
    /// question again overwrites its entry, but does not take back a point already added to
    /// PuntajeRespuestas.
    /// </summary>
    public void OnPressDerechaSaveRespuestas()
    {

        switch (currentPregunta)
        {
            default:
                // Least likely code to be executed
                break;

            case 0:
                Debug.Log("Correcto");
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[0].alternativaMarcada = "Era un loro";
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[0].respuestaCorrecta = "1";
                PuntajeRespuestas += 1;
                break;
            case 1:
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[1].alternativaMarcada = "Porque el loro se lo robó";
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[1].respuestaCorrecta = "0";
                break;
            case 2:
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[2].alternativaMarcada = "Quedó arriba del árbol más alto de la isla";
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[2].respuestaCorrecta = "0";
                break;
            case 3:
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[3].alternativaMarcada = "En una gran piedra blanca";
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[3].respuestaCorrecta = "0";
                break;
            case 4:
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[4].alternativaMarcada = "Porque desde ahí se ve toda la isla";
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[4].respuestaCorrecta = "0";
                break;
            case 5:
                Debug.Log("Correcto");
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[5].alternativaMarcada = "Hay que caminar hacia donde indica la flecha";
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[5].respuestaCorrecta = "1";
                PuntajeRespuestas += 1;
                break;
            case 6:
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[6].alternativaMarcada = "Un martillo";
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[6].respuestaCorrecta = "0";
                break;
            case 7:
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[7].alternativaMarcada = "Porque encontró el mapa";
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[7].respuestaCorrecta = "0";
                break;
            case 8:
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[8].alternativaMarcada = "Los piratas habrían echado mucho de menos a memorión";
                managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral[8].respuestaCorrecta = "0";
                break;


        }
    }

    //--------------Termino Guardado

    public void OnEndActividad()
    {
        // Only swaps the screens back to the main menu. Unlike BacktoMenu and EndItem, it records,
        // saves and clears nothing.
        MainMenu.SetActive(true);
        ScreenCompOral.SetActive(false);
    }



    /// <summary>
    /// Closes a completed run, and the order matters. The stopwatch is stopped and read before
    /// currentTime is zeroed, and the time and score are written into the record before
    /// SaveSessionTemporal and the upload check. The run also adds to TestTotalTime, grants stars,
    /// marks the activity done in managerRespuestas.CO and on the map button, then resets the
    /// activity and empties tareas.listaTareas.
    /// </summary>
    public void BacktoMenu()
    {
        StopwatchScript.StopCountdown();
        MainMenu.SetActive(true);
        ScreenCompOral.SetActive(false);
        ManagerActividadGO.SetActive(false);

        StopwatchScript.StopStopwatch();
        ActivityTime = StopwatchScript.currentTime;
        // Example: an ActivityTime of 83.4567 becomes 83456.7, which is formatted with no decimals
        // as "83457".
        ActivityTimeString = (ActivityTime * 1000).ToString("F0");
        StopwatchScript.currentTime = 0;

        managerRespuestas.TestTotalTime += ActivityTime;
        managerRespuestas.UpdateTime();

        // A fixed 4 stars, whatever the value of PuntajeRespuestas.
        managerRespuestas.StarsCounter += 4;
        managerRespuestas.StarsCounterText.text = managerRespuestas.StarsCounter.ToString();

        managerRespuestas.listaRespuestas.binding[0].RegistroTiempoActividades.ComprensionOralTiempo = ActivityTimeString;
        managerRespuestas.listaRespuestas.binding[0].RegistroPuntajeActividades.ComprensionOralPuntaje = PuntajeRespuestas;
        
        managerRespuestas.SaveSessionTemporal();
        managerRespuestas.CO = true;
        SetScreenMapButtonAsFinish(true);
        managerRespuestas.CheckUploadTest();
        managerRespuestas.LoginScript.SaveDataLogin(); 
        
        ReiniciarManager.ReiniciarComprensionOral();

        tareas.listaTareas.Clear();
    }

    /// <summary>
    /// Abandons the activity. currentTime is zeroed before it is read, so ActivityTime is 0 and
    /// nothing is added to TestTotalTime. The run's answers, time and score are erased, CO is set
    /// to false, and the map button shows unfinished before the session is saved and the upload
    /// check runs.
    /// </summary>
    public void EndItem()
    {
        StopwatchScript.StopCountdown();
        MainMenu.SetActive(true);
        ScreenCompOral.SetActive(false);
        ManagerActividadGO.SetActive(false);

        StopwatchScript.StopStopwatch();
        StopwatchScript.currentTime = 0;
        ActivityTime = StopwatchScript.currentTime;
        managerRespuestas.UpdateTime();
        managerRespuestas.CO = false;      

        ErraseData();
        SetScreenMapButtonAsFinish(false);
        managerRespuestas.SaveSessionTemporal();
        managerRespuestas.CheckUploadTest();
        managerRespuestas.LoginScript.SaveDataLogin();

        ReiniciarManager.ReiniciarComprensionOral();
        tareas.listaTareas.Clear();
    }

    /// <summary>
    /// Blanks the time text, sets the score to 0, and empties the marked text and flag of each
    /// stored answer in the first binding. Entries are cleared, not removed, so the list keeps its
    /// length.
    /// </summary>
    void ErraseData()
    {
        managerRespuestas.listaRespuestas.binding[0].RegistroTiempoActividades.ComprensionOralTiempo = "";
        managerRespuestas.listaRespuestas.binding[0].RegistroPuntajeActividades.ComprensionOralPuntaje = 00;

        foreach (itemComprensionOral rc in managerRespuestas.listaRespuestas.binding[0].ListaRespuestasComprensionOral)
        {
            rc.alternativaMarcada ="";
            rc.respuestaCorrecta = "";
        }
    }

    /// <summary>
    /// Stops whatever clip audioManager holds and queues nothing.
    /// </summary>
    public void stopAudio()
    {
        audioManager.isPlaying = false;
        audioManager.currentAudio.Stop();
    }

    /// <summary>
    /// Starts the stopwatch and moves on one question before loading it, so from currentPregunta 0
    /// it loads question 1. From 8 it reaches 9, and cambiarPregunta then does nothing.
    /// </summary>
    public void startTime()
    {
        StopwatchScript.StartStopwatch();
        currentPregunta++;
        cambiarPregunta();
    }

    /// <summary>
    /// Hands control back to the user. It clears the backgrounds, moves focus to the hidden button
    /// so that no answer button shows as selected, enables the answer and instruction buttons, and
    /// makes the instruction and story buttons interactable with the ColorButtons[1] look.
    /// </summary>
    public void SelectBotonOculto()
    {
        fondoBotonDerecha.color = notSelectedColor;
        fondoBotonIzquierda.color = notSelectedColor;
        fondoBotonCentro.color = notSelectedColor;
        BtnOculto.Select();
        BtnInstruccion.enabled = true;
        BtnIzquierda.enabled = true;
        BtnCentro.enabled = true;
        BtnDerecha.enabled = true;
        
        changeColorInstruccion();
    }

    /// <summary>
    /// Begins the activity. It saves login data, plays the instruction clip with the instruction
    /// and story buttons in the locked ColorButtons[0] look, and queues onClickAudioHistoria with
    /// the clip length so the story follows the instructions.
    /// </summary>
    public void StartItem()
    {
        managerRespuestas.LoginScript.SaveDataLogin();
        audioManager.isPlaying = false;
        audioManager.currentAudio.Stop();
        audioManager.currentAudio = audioInstruccion;
        audioManager.isPlaying = true;
        audioManager.currentAudio.Play();
        BtnInstruccion.enabled = false;
        BtnHistoria.enabled = false;
        TiempoEspera = audioManager.currentAudio.clip.length;
        BtnInstruccion.image.color = ColorButtons[0];
        BtnHistoria.image.color = ColorButtons[0];
        BtnInstruccion.interactable = false;
        BtnHistoria.interactable = false;
        tareas.Nueva(TiempoEspera, onClickAudioHistoria);
        // The buttons are enabled at once, but they stay non-interactable until
        // changeColorInstruccion, or DeselectButtons for the instruction button, sets interactable
        // back to true.
        EnableButtonsHistoria();
    }
    
    public void EnableButtonsHistoria()
    {
        BtnInstruccion.enabled = true;
        BtnHistoria.enabled = true;
    }


    /// <summary>
    /// Unlocks the instruction and story buttons with the ColorButtons[1] look and sets both
    /// interactable.
    /// </summary>
    public void changeColorInstruccion()
    {
        BtnInstruccion.image.color = ColorButtons[1];
        BtnInstruccion.interactable = true;
        BtnHistoria.image.color = ColorButtons[1];
        BtnHistoria.interactable = true;
    }
    
    /// <summary>
    /// Marks the left picture, plays the confirmation clip and disables the answer and instruction
    /// buttons while it plays. It then queues OnpressBotonIzquierda with the clip length plus half
    /// a second (for example, a 1.2 s clip gives 1.7 s).
    /// </summary>
    public void selectedAnswerIzq()
    {
        fondoBotonCentro.color = notSelectedColor;
        fondoBotonIzquierda.color = BtnIzquierda.colors.disabledColor;
        fondoBotonDerecha.color = notSelectedColor;
        audioManager.isPlaying = false;
        audioManager.currentAudio.Stop();
        audioManager.currentAudio = audioConfirmar;
        audioManager.isPlaying = true;
        audioManager.currentAudio.Play();
        TiempoEspera = audioManager.currentAudio.clip.length;
        BtnInstruccion.enabled = false;
        BtnIzquierda.enabled = false;
        BtnDerecha.enabled = false;
        BtnCentro.enabled = false;
        tareas.Nueva(TiempoEspera + 0.5f, OnpressBotonIzquierda);
    }

    /// <summary>
    /// Centre version of selectedAnswerIzq. It queues OnpressBotonCentro.
    /// </summary>
    public void selectedAnswerCen()
    {
        fondoBotonCentro.color = BtnCentro.colors.disabledColor;
        fondoBotonIzquierda.color = notSelectedColor;
        fondoBotonDerecha.color = notSelectedColor;
        audioManager.isPlaying = false;
        audioManager.currentAudio.Stop();
        audioManager.currentAudio = audioConfirmar;
        audioManager.isPlaying = true;
        audioManager.currentAudio.Play();
        TiempoEspera = audioManager.currentAudio.clip.length;
        BtnInstruccion.enabled = false;
        BtnIzquierda.enabled = false;
        BtnDerecha.enabled = false;
        BtnCentro.enabled = false;
        tareas.Nueva(TiempoEspera + 0.5f, OnpressBotonCentro);
    }

    /// <summary>
    /// Right version of selectedAnswerIzq. It queues OnpressBotonDerecha.
    /// </summary>
    public void selectedAnswerDer()
    {
        fondoBotonCentro.color = notSelectedColor;
        fondoBotonIzquierda.color = notSelectedColor;
        fondoBotonDerecha.color = BtnCentro.colors.disabledColor;
        audioManager.isPlaying = false;
        audioManager.currentAudio.Stop();
        audioManager.currentAudio = audioConfirmar;
        audioManager.isPlaying = true;
        audioManager.currentAudio.Play();
        TiempoEspera = audioManager.currentAudio.clip.length;
        BtnInstruccion.enabled = false;
        BtnIzquierda.enabled = false;
        BtnDerecha.enabled = false;
        BtnCentro.enabled = false;
        tareas.Nueva(TiempoEspera + 0.5f, OnpressBotonDerecha);
    }

    /// <summary>
    /// Decides whether the activity opens directly. In demo mode it always does. Otherwise it opens
    /// only while CO is false, and once CO is true (set by BacktoMenu) it shows the restart
    /// confirmation object instead.
    /// </summary>
    public void confirmRestartItem()
    { 
        if (managerRespuestas.inDemo == false) {
            if (managerRespuestas.CO == false) {
                MainMenu.SetActive(false);
                ScreenCompOral.SetActive(true);
                ManagerActividadGO.SetActive(true);

            } else if (managerRespuestas.CO == true) {
                ConfirmRestartGO.SetActive(true);
            }
        }
        else if (managerRespuestas.inDemo == true) {
            MainMenu.SetActive(false);
            ScreenCompOral.SetActive(true);
            ManagerActividadGO.SetActive(true);
        }

    }



}
