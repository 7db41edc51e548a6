/*
 * Runs a timed word-sorting reading activity. A word shown in PalabraTxT is dragged onto one of
 * three targets, and checkAnswer compares CollisionerSize.LastCollision with the category
 * hard-coded for the current index. Index 0 is a practice word that only shows correction panels
 * and plays feedback audio. salirEjemplo then moves to indices 1 to 33, which are scored and
 * written into ManagerRespuestas at ListaRespuestasItemEficaciaLectora[PalabraActual - 1], via
 * respuestaCorrecta or RespuestaIncorrecta followed by SiguientePalabra. The run ends in TimeUp,
 * which saves time, score and completion, either after the last word or when Update sees the
 * countdown reach zero; EndItem instead leaves early and blanks the saved data, and StartItem with
 * enableButtons keeps dragging off until the instruction audio has had time to play.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class FluidezDragDrop : MonoBehaviour

{

    /// <summary>
    /// Every save path writes to binding[0] of this manager's listaRespuestas, so that entry and
    /// its item list must exist before any scored answer is given.
    /// </summary>
    [Header("Manager")]
    public ManagerRespuestas Manager;
    
    public ReiniciarTestsScript ReiniciarManager;

    [Header("Palabras")]
    public string[] Palabras;
    /// <summary>
    /// Index into Palabras and into the checkAnswer switch: 0 is the practice word, 1 to 33 are
    /// scored, and reaching 34 ends the run. A scored word's record slot is PalabraActual - 1, so
    /// word 1 fills slot 0 and word 33 fills slot 32.
    /// </summary>
    public int PalabraActual = 0;
    public TMP_Text PalabraTxT;

    [Header("UI Ejemplo")]
    public bool inEjemplo = false;
    public GameObject CorrecionTxT1;
    public GameObject CorrecionTxT2;
    public TMP_Text CorrecionTXT2Texto;
    public Button BotonInstruccion;

    [Header("Otros")]
    public GameObject MainMenu;
    public GameObject ActividadGO;
    public GameObject ManagerActividadGO;
    public GameObject ConfirmRestartGO;
    /// <summary>
    /// Supplies the countdown that Update polls; TimeUp and EndItem both stop it and set
    /// currentTimeCountdown back to 180.
    /// </summary>
    public StopwatchTest StopwatchScript;

    /// <summary>
    /// Number of correct scored answers; TimeUp stores it as the activity score.
    /// </summary>
    public int PuntajeRespuestas = 0;
    /// <summary>
    /// Decremented once for every scored answer, correct or not, so after n answers it is n below
    /// its starting value.
    /// </summary>
    public int PuntajeDescontado = 0;
    /// <summary>
    /// Scored answers given, correct or not; copied into the record after each answer and reset to
    /// 0 whenever the component is enabled.
    /// </summary>
    public int PalabrasRespondidas = 0;

    /// <summary>
    /// Set in TimeUp from the seconds still left on the countdown when it is stopped, not from the
    /// seconds spent.
    /// </summary>
    public float TextReadingTime;
    public string TextReadingTimeString;

    /// <summary>
    /// Gates accumulation of tiempoRespuestaPalabra in Update; switched on by salirEjemplo and off
    /// by TimeUp.
    /// </summary>
    public bool stopwatchActive = false;
    /// <summary>
    /// Seconds spent on the current word; SiguientePalabra sets it back to 0 each time it shows a
    /// new word.
    /// </summary>
    public float tiempoRespuestaPalabra = 0;
    public string tiempoRespuestaPalabraString;

    /// <summary>
    /// Supplies LastCollision, the target name that checkAnswer compares with "Comida", "Persona"
    /// and "Animales".
    /// </summary>
    public CollisionerSize CollisionerSize;
    public GameObject PalabraDrag;

    [Header("Audios")]
    public AudioLogic audioManager;
    public AudioSource audiosInstruccion;
    public AudioSource[] audiosCorreccion;
    /// <summary>
    /// Set by StartItem to the instruction clip length and used as the delay before enableButtons
    /// runs.
    /// </summary>
    public float TiempoEspera;
    public Image[] Cofres;

    public GameObject[] CofresAbiertos;
    public Color[] ColorButtons;

    /// <summary>
    /// Set false in StartItem and true in enableButtons once the instruction clip's length has
    /// elapsed.
    /// </summary>
    public bool DragEnabled;

    [Header("Screen Mapa Button")]
    public Image ScreenMapButtonImage;
    public Sprite ScreenMapFinishSprite;
    public Sprite ScreenMapUnfinishSprite;
    /// <summary>
    /// Shows the finish sprite after TimeUp and the unfinished one after EndItem.
    /// </summary>
    private void SetScreenMapButtonAsFinish(bool isFinish) {
        this.ScreenMapButtonImage.sprite = isFinish
            ? this.ScreenMapFinishSprite
            : this.ScreenMapUnfinishSprite;
    }

    void OnEnable(){
        // Only this counter is reset on enable; PalabraActual, PuntajeRespuestas and
        // PuntajeDescontado keep whatever values they already hold.
        PalabrasRespondidas=0;
    }

    void Update()
    {
        // The activeInHierarchy check stops this from firing again on later frames, because TimeUp
        // deactivates ManagerActividadGO. A run ended here gets no star reward, since
        // SiguientePalabra adds the stars only after the last word.
        if(this.StopwatchScript.currentTimeCountdown <= 0 && this.ManagerActividadGO.activeInHierarchy){
            this.TimeUp();
            // TimeUp has already written its own reading time into the record by this point, so
            // this changes only the field and not the saved value.
            this.TextReadingTimeString = "00:00";
            this.StopwatchScript.currentTimeCountdown = 180f;
        }
        if(this.stopwatchActive){
            this.tiempoRespuestaPalabra += Time.deltaTime;
        }
        // Converted to whole milliseconds every frame so the answer handlers can read it at any
        // moment; for example 2.3456 s becomes "2346".
        this.tiempoRespuestaPalabraString = (this.tiempoRespuestaPalabra*1000).ToString("F0");
    }
    /// <summary>
    /// Leaving the practice advances PalabraActual from 0 to 1, which shows the first scored word.
    /// The per-word timer and the 180 s countdown only start running after that.
    /// </summary>
    public void salirEjemplo(){
        // Cleared before advancing so the next answer takes the scored branch in respuestaCorrecta
        // and RespuestaIncorrecta.
        this.inEjemplo = false;
        this.SiguientePalabra();
        this.stopwatchActive = true;
        this.StopwatchScript.StartCountdown();
    }

    public void RespuestaIncorrecta(){

        if(inEjemplo){
            // For the practice word checkAnswer calls this only on Persona or Animales, so one of
            // these two branches runs; with any other value the panel below would show with its
            // previous text and audio.
            if(CollisionerSize.LastCollision=="Animales"){
                this.CorrecionTXT2Texto.text = "Inténtalo nuevamente, la palabra uva no es un animal.";
                // The audio switch clears isPlaying and stops the current clip before replacing
                // the reference, so the old clip does not keep playing under the new one. Index 1
                // goes with Animales, 2 with Persona, and respuestaCorrecta uses 0.
                audioManager.isPlaying = false;
                audioManager.currentAudio.Stop();
                audioManager.currentAudio = audiosCorreccion[1];
                audioManager.isPlaying = true;
                audioManager.currentAudio.Play();
            }else if(CollisionerSize.LastCollision == "Persona"){
                this.CorrecionTXT2Texto.text = "Inténtalo nuevamente, la palabra uva no es una persona.";
                audioManager.isPlaying = false;
                audioManager.currentAudio.Stop();
                audioManager.currentAudio = audiosCorreccion[2];
                audioManager.isPlaying = true;
                audioManager.currentAudio.Play(); 
            }
            //Correccion text2
            this.CorrecionTxT2.SetActive(true);
            // Disables the Button component itself and hides the draggable word, so the practice
            // word cannot be answered again while the correction is shown.
            this.BotonInstruccion.enabled=false;  
            this.PalabraDrag.SetActive(false);
        }else if(!inEjemplo){
            // PalabraActual still points at the answered word here, so these writes and
            // registrarError fill slot PalabraActual - 1 before SiguientePalabra moves on.
            this.PalabrasRespondidas++;
            this.Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.EficaciaLectoraCantidadPalabrasRespondidas = PalabrasRespondidas;
            this.Manager.listaRespuestas.binding[0].ListaRespuestasItemEficaciaLectora[this.PalabraActual-1].tiempoRespuesta = tiempoRespuestaPalabraString;
            this.registrarError();
            this.PuntajeDescontado--;
            this.SiguientePalabra();
        }
    }
    public void respuestaCorrecta(){
        if(inEjemplo){
            //correccion text 1
            this.CorrecionTxT1.SetActive(true);
            this.BotonInstruccion.enabled=false;   
            this.PalabraDrag.SetActive(false);

            audioManager.isPlaying = false;
            audioManager.currentAudio.Stop();
            audioManager.currentAudio = audiosCorreccion[0];
            audioManager.isPlaying = true;
            audioManager.currentAudio.Play();   
        }else if(!inEjemplo){
            this.PalabrasRespondidas++;
            this.Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.EficaciaLectoraCantidadPalabrasRespondidas = PalabrasRespondidas;
            // Reads Palabras at PalabraActual, so word 5 is stored in slot 4 with the correct
            // label, its time and a "1" flag.
            this.Manager.listaRespuestas.binding[0].ListaRespuestasItemEficaciaLectora[this.PalabraActual-1].palabra = (Palabras[PalabraActual])+" Palabra clasificada correctamente";
            this.Manager.listaRespuestas.binding[0].ListaRespuestasItemEficaciaLectora[this.PalabraActual-1].tiempoRespuesta = tiempoRespuestaPalabraString;
            this.Manager.listaRespuestas.binding[0].ListaRespuestasItemEficaciaLectora[this.PalabraActual-1].respuestaCorrecta = "1";
            PuntajeRespuestas++;
            this.PuntajeDescontado--;
            // Must come last: it increments PalabraActual, and calling it earlier would write this
            // answer into the next word's slot.
            this.SiguientePalabra();
        }

    }

    public void registrarError(){
        // Uses the same slot rule as respuestaCorrecta, storing the incorrect label and a "0"
        // flag; callers must run it before SiguientePalabra advances the index.
        this.Manager.listaRespuestas.binding[0].ListaRespuestasItemEficaciaLectora[this.PalabraActual-1].palabra = (Palabras[PalabraActual])+" Palabra clasificada incorrectamente";
        this.Manager.listaRespuestas.binding[0].ListaRespuestasItemEficaciaLectora[this.PalabraActual-1].respuestaCorrecta = "0";
    }
    public void SiguientePalabra(){
        // Keeps the index at 34 or below. Answering word 33 takes it to 34, for which changeWord
        // has no case, so the text stays as it was and the check below ends the run.
        if(this.PalabraActual <= 33){
            this.PalabraActual++;
            changeWord();
            // Restarts the per-word timer so the next word's time is measured from zero.
            this.tiempoRespuestaPalabra = 0;
        }   
        // Reached only after the last word; the 4 stars are added here rather than in TimeUp, so a
        // run ended by the countdown earns none.
        if(this.PalabraActual >= 34){
            this.TimeUp();
            //ganar puntos al terminar items
            this.Manager.StarsCounter = this.Manager.StarsCounter+4;
            this.Manager.StarsCounterText.text = this.Manager.StarsCounter.ToString();
        }
    }

    public void changeWord(){
        // Each case from 0 to 33 does the same lookup; any other index matches no case, leaves
        // PalabraTxT unchanged and never reads the array.
        switch (PalabraActual){
            case 0:
                this.PalabraTxT.text = Palabras[PalabraActual];
            break;
            case 1:
                this.PalabraTxT.text = Palabras[PalabraActual];
            break;
            case 2:
                this.PalabraTxT.text = Palabras[PalabraActual];
            break;
            case 3:
                this.PalabraTxT.text = Palabras[PalabraActual];
            break;
            case 4:
                this.PalabraTxT.text = Palabras[PalabraActual];
            break;
            case 5:
                this.PalabraTxT.text = Palabras[PalabraActual];
            break;
            case 6:
                this.PalabraTxT.text = Palabras[PalabraActual];
            break;
            case 7:
                this.PalabraTxT.text = Palabras[PalabraActual];
            break;
            case 8:
                this.PalabraTxT.text = Palabras[PalabraActual];
            break;
            case 9:
                this.PalabraTxT.text = Palabras[PalabraActual];
            break;
            case 10:
                this.PalabraTxT.text = Palabras[PalabraActual];
            break;
            case 11:
                this.PalabraTxT.text = Palabras[PalabraActual];
            break;
            case 12:
                this.PalabraTxT.text = Palabras[PalabraActual];
            break;
            case 13:
                this.PalabraTxT.text = Palabras[PalabraActual];
            break;
            case 14:
                this.PalabraTxT.text = Palabras[PalabraActual];
            break;
            case 15:
                this.PalabraTxT.text = Palabras[PalabraActual];
            break;
            case 16:
                this.PalabraTxT.text = Palabras[PalabraActual];
            break;
            case 17:
                this.PalabraTxT.text = Palabras[PalabraActual];
            break;
            case 18:
                this.PalabraTxT.text = Palabras[PalabraActual];
            break;
            case 19:
                this.PalabraTxT.text = Palabras[PalabraActual];
            break;
            case 20:
                this.PalabraTxT.text = Palabras[PalabraActual];
            break;
            case 21:
                this.PalabraTxT.text = Palabras[PalabraActual];
            break;
            case 22:
                this.PalabraTxT.text = Palabras[PalabraActual];
            break;
            case 23:
                this.PalabraTxT.text = Palabras[PalabraActual];
            break;
            case 24:
                this.PalabraTxT.text = Palabras[PalabraActual];
            break;
            case 25:
                this.PalabraTxT.text = Palabras[PalabraActual];
            break;
            case 26:
                this.PalabraTxT.text = Palabras[PalabraActual];
            break;
            case 27:
                this.PalabraTxT.text = Palabras[PalabraActual];
            break;
            case 28:
                this.PalabraTxT.text = Palabras[PalabraActual];
            break;
            case 29:
                this.PalabraTxT.text = Palabras[PalabraActual];
            break;
            case 30:
                this.PalabraTxT.text = Palabras[PalabraActual];
            break;
            case 31:
                this.PalabraTxT.text = Palabras[PalabraActual];
            break;
            case 32:
                this.PalabraTxT.text = Palabras[PalabraActual];
            break;
            case 33:
                this.PalabraTxT.text = Palabras[PalabraActual];
            break;
        }
    }

    public void checkAnswer(){
        // Each case holds the expected category for one index. A matching LastCollision counts as
        // correct and either of the other two categories as incorrect. Any other value, such as no
        // target hit, does nothing and keeps the same word on screen, and indices outside 0 to 33
        // match no case.
        switch (PalabraActual){
            case 0:
                // Index 0 is the practice word, so while inEjemplo is true this result only drives
                // the practice feedback.
                if(this.CollisionerSize.LastCollision == "Comida"){
                    this.respuestaCorrecta();
                }else if(this.CollisionerSize.LastCollision == "Persona" || this.CollisionerSize.LastCollision == "Animales" ){
                    this.RespuestaIncorrecta();
                }
            break;
            case 1:
                if(this.CollisionerSize.LastCollision == "Persona"){
                    this.respuestaCorrecta();
                }else if(this.CollisionerSize.LastCollision == "Animales" || this.CollisionerSize.LastCollision == "Comida"){
                    this.RespuestaIncorrecta();
                }
            break;
            case 2:
                if(this.CollisionerSize.LastCollision == "Comida"){
                    this.respuestaCorrecta();
                }else if(this.CollisionerSize.LastCollision == "Persona" || this.CollisionerSize.LastCollision == "Animales" ){
                    this.RespuestaIncorrecta();
                }
            break;
            case 3:
                if(this.CollisionerSize.LastCollision == "Comida"){
                    this.respuestaCorrecta();
                }else if(this.CollisionerSize.LastCollision == "Persona" || this.CollisionerSize.LastCollision == "Animales" ){
                    this.RespuestaIncorrecta();
                }
            break;
            case 4:
                if(this.CollisionerSize.LastCollision == "Persona"){
                    this.respuestaCorrecta();
                }else if(this.CollisionerSize.LastCollision == "Animales" || this.CollisionerSize.LastCollision == "Comida"){
                    this.RespuestaIncorrecta();
                }
            break;
            case 5:
                if(this.CollisionerSize.LastCollision == "Animales"){
                    this.respuestaCorrecta();
                }else if(this.CollisionerSize.LastCollision == "Persona" || this.CollisionerSize.LastCollision == "Comida"){
                    this.RespuestaIncorrecta();
                }
            break;
            case 6:
                if(this.CollisionerSize.LastCollision == "Persona"){
                    this.respuestaCorrecta();
                }else if(this.CollisionerSize.LastCollision == "Animales" || this.CollisionerSize.LastCollision == "Comida"){
                    this.RespuestaIncorrecta();
                }
            break;
            case 7:
                if(this.CollisionerSize.LastCollision == "Animales"){
                    this.respuestaCorrecta();
                }else if(this.CollisionerSize.LastCollision == "Persona" || this.CollisionerSize.LastCollision == "Comida"){
                    this.RespuestaIncorrecta();
                }
            break;
            case 8:
                if(this.CollisionerSize.LastCollision == "Comida"){
                    this.respuestaCorrecta();
                }else if(this.CollisionerSize.LastCollision == "Persona" || this.CollisionerSize.LastCollision == "Animales" ){
                    this.RespuestaIncorrecta();
                }
            break;
            case 9:
                if(this.CollisionerSize.LastCollision == "Animales"){
                    this.respuestaCorrecta();
                }else if(this.CollisionerSize.LastCollision == "Persona" || this.CollisionerSize.LastCollision == "Comida"){
                    this.RespuestaIncorrecta();
                }
            break;
            case 10:
                if(this.CollisionerSize.LastCollision == "Animales"){
                    this.respuestaCorrecta();
                }else if(this.CollisionerSize.LastCollision == "Persona" || this.CollisionerSize.LastCollision == "Comida"){
                    this.RespuestaIncorrecta();
                }
            break;
            case 11:
                if(this.CollisionerSize.LastCollision == "Persona"){
                    this.respuestaCorrecta();
                }else if(this.CollisionerSize.LastCollision == "Animales" || this.CollisionerSize.LastCollision == "Comida"){
                    this.RespuestaIncorrecta();
                }
            break;
            case 12:
                if(this.CollisionerSize.LastCollision == "Animales"){
                    this.respuestaCorrecta();
                }else if(this.CollisionerSize.LastCollision == "Persona" || this.CollisionerSize.LastCollision == "Comida"){
                    this.RespuestaIncorrecta();
                }
            break;
            case 13:
                if(this.CollisionerSize.LastCollision == "Comida"){
                    this.respuestaCorrecta();
                }else if(this.CollisionerSize.LastCollision == "Persona" || this.CollisionerSize.LastCollision == "Animales"){
                    this.RespuestaIncorrecta();
                }
            break;
            case 14:
                if(this.CollisionerSize.LastCollision == "Persona"){
                    this.respuestaCorrecta();
                }else if(this.CollisionerSize.LastCollision == "Animales" || this.CollisionerSize.LastCollision == "Comida"){
                    this.RespuestaIncorrecta();
                }
            break;
            case 15:
                if(this.CollisionerSize.LastCollision == "Comida"){
                    this.respuestaCorrecta();
                }else if(this.CollisionerSize.LastCollision == "Persona" || this.CollisionerSize.LastCollision == "Animales"){
                    this.RespuestaIncorrecta();
                }
            break;
            case 16:
                if(this.CollisionerSize.LastCollision == "Animales"){
                    this.respuestaCorrecta();
                }else if(this.CollisionerSize.LastCollision == "Persona" || this.CollisionerSize.LastCollision == "Comida"){
                    this.RespuestaIncorrecta();
                }
            break;
            case 17:
                if(this.CollisionerSize.LastCollision == "Animales"){
                    this.respuestaCorrecta();
                }else if(this.CollisionerSize.LastCollision == "Persona" || this.CollisionerSize.LastCollision == "Comida"){
                    this.RespuestaIncorrecta();
                }
            break;
            case 18:
                if(this.CollisionerSize.LastCollision == "Comida"){
                    this.respuestaCorrecta();
                }else if(this.CollisionerSize.LastCollision == "Persona" || this.CollisionerSize.LastCollision == "Animales" ){
                    this.RespuestaIncorrecta();
                }
            break;
            case 19:
                if(this.CollisionerSize.LastCollision == "Persona"){
                    this.respuestaCorrecta();
                }else if(this.CollisionerSize.LastCollision == "Animales" || this.CollisionerSize.LastCollision == "Comida"){
                    this.RespuestaIncorrecta();
                }
            break;
            case 20:
                if(this.CollisionerSize.LastCollision == "Animales"){
                    this.respuestaCorrecta();
                }else if(this.CollisionerSize.LastCollision == "Persona" || this.CollisionerSize.LastCollision == "Comida"){
                    this.RespuestaIncorrecta();
                }
            break;
            case 21:
                if(this.CollisionerSize.LastCollision == "Comida"){
                    this.respuestaCorrecta();
                }else if(this.CollisionerSize.LastCollision == "Persona" || this.CollisionerSize.LastCollision == "Animales" ){
                    this.RespuestaIncorrecta();
                }
            break;
            case 22:
                if(this.CollisionerSize.LastCollision == "Persona"){
                    this.respuestaCorrecta();
                }else if(this.CollisionerSize.LastCollision == "Animales" || this.CollisionerSize.LastCollision == "Comida"){
                    this.RespuestaIncorrecta();
                }
            break;
            case 23:
                if(this.CollisionerSize.LastCollision == "Animales"){
                    this.respuestaCorrecta();
                }else if(this.CollisionerSize.LastCollision == "Persona" || this.CollisionerSize.LastCollision == "Comida"){
                    this.RespuestaIncorrecta();
                }
            break;
            case 24:
                if(this.CollisionerSize.LastCollision == "Animales"){
                    this.respuestaCorrecta();
                }else if(this.CollisionerSize.LastCollision == "Persona" || this.CollisionerSize.LastCollision == "Comida"){
                    this.RespuestaIncorrecta();
                }
            break;
            case 25:
                if(this.CollisionerSize.LastCollision == "Comida"){
                    this.respuestaCorrecta();
                }else if(this.CollisionerSize.LastCollision == "Persona" || this.CollisionerSize.LastCollision == "Animales"){
                    this.RespuestaIncorrecta();
                }
            break;
            case 26:
                if(this.CollisionerSize.LastCollision == "Persona"){
                    this.respuestaCorrecta();
                }else if(this.CollisionerSize.LastCollision == "Animales" || this.CollisionerSize.LastCollision == "Comida"){
                    this.RespuestaIncorrecta();
                }
            break;
            case 27:
                if(this.CollisionerSize.LastCollision == "Comida"){
                    this.respuestaCorrecta();
                }else if(this.CollisionerSize.LastCollision == "Persona" || this.CollisionerSize.LastCollision == "Animales" ){
                    this.RespuestaIncorrecta();
                }
            break;
            case 28:
                if(this.CollisionerSize.LastCollision == "Comida"){
                    this.respuestaCorrecta();
                }else if(this.CollisionerSize.LastCollision == "Persona" || this.CollisionerSize.LastCollision == "Animales" ){
                    this.RespuestaIncorrecta();
                }
            break;
            case 29:
                if(this.CollisionerSize.LastCollision == "Animales"){
                    this.respuestaCorrecta();
                }else if(this.CollisionerSize.LastCollision == "Persona" || this.CollisionerSize.LastCollision == "Comida"){
                    this.RespuestaIncorrecta();
                }
            break;
            case 30:
                if(this.CollisionerSize.LastCollision == "Animales"){
                    this.respuestaCorrecta();
                }else if(this.CollisionerSize.LastCollision == "Persona" || this.CollisionerSize.LastCollision == "Comida"){
                    this.RespuestaIncorrecta();
                }
            break;
            case 31:
                if(this.CollisionerSize.LastCollision == "Animales"){
                    this.respuestaCorrecta();
                }else if(this.CollisionerSize.LastCollision == "Persona" || this.CollisionerSize.LastCollision == "Comida"){
                    this.RespuestaIncorrecta();
                }
            break;
            case 32:
                if(this.CollisionerSize.LastCollision == "Comida"){
                    this.respuestaCorrecta();
                }else if(this.CollisionerSize.LastCollision == "Persona" || this.CollisionerSize.LastCollision == "Animales" ){
                    this.RespuestaIncorrecta();
                }
            break;
            // Last scored word; its answer goes through SiguientePalabra, which then ends the run.
            case 33:
                if(this.CollisionerSize.LastCollision == "Animales"){
                    this.respuestaCorrecta();
                }else if(this.CollisionerSize.LastCollision == "Persona" || this.CollisionerSize.LastCollision == "Comida"){
                    this.RespuestaIncorrecta();
                }
            break;
        }
    }

    /// <summary>
    /// Shared ending for a finished run, called from SiguientePalabra after the last word or from
    /// Update when the countdown runs out.
    /// </summary>
    public void TimeUp(){

        // The countdown is stopped before its value is read below, so the stored time is the value
        // at this call.
        this.StopwatchScript.StopCountdown();
        this.MainMenu.SetActive(true);
        this.ActividadGO.SetActive(false);
        this.ManagerActividadGO.SetActive(false);
        
        //obtener tiempo
        this.StopwatchScript.StopStopwatch();
        // Stores the seconds left as milliseconds text, so 42.5 s left becomes "42500"; it is then
        // set back to 180 so the next run starts full.
        this.TextReadingTime = this.StopwatchScript.currentTimeCountdown;
        this.TextReadingTimeString = (this.TextReadingTime*1000).ToString("F0");
        this.StopwatchScript.currentTimeCountdown = 180f;
        //Guardar en BINDING
        this.Manager.listaRespuestas.binding[0].RegistroTiempoActividades.EficaciaLectoraTiempo = this.TextReadingTimeString;
        this.Manager.UpdateTime();
        //Guardar Puntaje
        this.Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.EficaciaLectoraPuntaje = PuntajeRespuestas;
        this.Manager.SaveSessionTemporal();
        //Guardar Completado
        this.Manager.FL = true;
        // Cambiar sprite de boton
        this.SetScreenMapButtonAsFinish(true);
        this.Manager.CheckUploadTest();
        this.Manager.LoginScript.SaveDataLogin();
        //regresar variables
        stopwatchActive = false;
        this.tiempoRespuestaPalabra = 0;
        this.ReiniciarManager.ReiniciarFluidez();
        // Clears the whole shared task list, dropping any pending delayed call such as the
        // enableButtons scheduled by StartItem.
        tareas.listaTareas.Clear();
    }

    /// <summary>
    /// Leaves the activity unfinished. It shuts down the UI and timers as TimeUp does, but sets FL
    /// false, blanks the saved fields and stores no time or score.
    /// </summary>
    public void EndItem(){

        this.CorrecionTxT1.SetActive(false);
        this.CorrecionTxT2.SetActive(false);

        this.StopwatchScript.StopCountdown();
        this.MainMenu.SetActive(true);
        this.ActividadGO.SetActive(false);
        this.ManagerActividadGO.SetActive(false);
        this.StopwatchScript.StopStopwatch();
        this.StopwatchScript.currentTimeCountdown = 180f;
        this.Manager.UpdateTime();
        //Guardar si fue completado
        this.Manager.FL = false;
        // Runs before SaveSessionTemporal so that the save writes the blanked record.
        this.ErraseData();
        this.SetScreenMapButtonAsFinish(false);
        this.Manager.SaveSessionTemporal();
        this.Manager.CheckUploadTest();
        this.Manager.LoginScript.SaveDataLogin();
        this.ReiniciarManager.ReiniciarFluidez();
        tareas.listaTareas.Clear();
    }
    /// <summary>
    /// Resets every item in the list, not only the answered ones, leaving empty strings and zero
    /// counts.
    /// </summary>
    private void ErraseData(){
        this.Manager.listaRespuestas.binding[0].RegistroTiempoActividades.EficaciaLectoraTiempo = "";
        this.Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.EficaciaLectoraPuntaje = 0;
        this.Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.EficaciaLectoraCantidadPalabrasRespondidas = 0;
        foreach(itemFluidez item in this.Manager.listaRespuestas.binding[0].ListaRespuestasItemEficaciaLectora){
            item.palabra = "";
            item.respuestaCorrecta = "";
            item.tiempoRespuesta = "";
        }
    }
    /// <summary>
    /// Uses the same stop-then-replace order as the correction clips, so a playing feedback clip is
    /// cut off when the instruction restarts.
    /// </summary>
    public void onClickBotonInstruccion(){
        audioManager.isPlaying = false;
        audioManager.currentAudio.Stop();
        audioManager.currentAudio = audiosInstruccion;
        audioManager.isPlaying = true;
        audioManager.currentAudio.Play();
        Debug.Log("PLAYED INSTRUCCION");
    }
    /// <summary>
    /// Stops the current clip without changing which clip audioManager holds.
    /// </summary>
    public void stopAudio() {
        this.audioManager.isPlaying = false;
        this.audioManager.currentAudio.Stop();
    }
    /// <summary>
    /// Order matters: onClickBotonInstruccion assigns the instruction clip to currentAudio before
    /// its length is read for the wait below.
    /// </summary>
    public void StartItem(){
        Manager.LoginScript.SaveDataLogin();

        //Iniciar Audio
        this.onClickBotonInstruccion();
        //Desactivar drag
        this.DragEnabled = false;
        //Desactivar botonInstruccion
        this.BotonInstruccion.interactable = false;
        // ColorButtons[0] is applied while the button is locked, and ColorButtons[1] is set again
        // in enableButtons.
        this.BotonInstruccion.image.color = this.ColorButtons[0];
        //iniciar tiempo de espera
        TiempoEspera = this.audioManager.currentAudio.clip.length;
        // Schedules enableButtons after TiempoEspera, the clip length in seconds, so a 7.5 s clip
        // keeps dragging and the button locked for that long.
        tareas.Nueva(this.TiempoEspera, this.enableButtons); 
    }

    public void enableButtons(){
        this.DragEnabled = true;
        this.BotonInstruccion.interactable = true;
        this.BotonInstruccion.image.color = this.ColorButtons[1];
        // Clears every pending task in the shared list, not only the call that just ran.
        tareas.listaTareas.Clear();
    }

    /// <summary>
    /// Opens the activity directly in demo mode or when it is not yet completed; a completed
    /// activity (FL true) only shows the restart confirmation.
    /// </summary>
    public void confirmRestartItem(){
        if(!Manager.inDemo){
            if(!Manager.FL){
                this.MainMenu.SetActive(false);
                this.ActividadGO.SetActive(true);
                this.ManagerActividadGO.SetActive(true);
            }else if(Manager.FL){
                this.ConfirmRestartGO.SetActive(true);
            }
        }else if(Manager.inDemo){
            this.MainMenu.SetActive(false);
            this.ActividadGO.SetActive(true);
            this.ManagerActividadGO.SetActive(true);
        }
    }
}
