/*
 * A drum-tapping activity where each tap, once the drum is active, plays a sound, adds to a
 * syllable counter and swaps the drumstick images. Checking an answer compares the tap count with
 * the expected count for the current item. StartItem plays the instructions and keeps every
 * control locked until that clip's length has passed, then enableButtons unlocks them and loads
 * the item's audio. The practice item shows a right or wrong pop-up, and only closing the right
 * one moves on to scored items, whose answers go into the shared answer list until item 7 records
 * the time, score and stars and saves the session. Before any new clip starts,
 * audioManager.currentAudio is stopped and replaced.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Drum-tapping syllable activity. Item 0 is the practice item with feedback pop-ups, and items 1
/// to 6 are scored and timed.
/// </summary>
public class SegmentacionSilabica : MonoBehaviour
{   
    public ManagerRespuestas Manager;
    public ReiniciarTestsScript ReiniciarManager;
    public AudioLogic audioManager; // Logico para audios //

    /// <summary>
    /// 0 is the practice item and 1 to 6 are scored items; 7 means all are answered. Answers for
    /// item n are stored at index n - 1.
    /// </summary>
    public int currentPregunta;
    /// <summary>
    /// Taps counted for the current item, reset to 0 by changePregunta after every check.
    /// </summary>
    public int contadorSilabas;
    public string[] palabrasPreguntas;
    /// <summary>
    /// Indexed by currentPregunta from 0 to 6, so it needs seven entries, as does audiosPreguntas.
    /// </summary>
    public int[] silabasPregunta;
    public int silabasPreguntaActual;

    /// <summary>
    /// Number of correct scored answers, from 0 to 6, saved as the activity score when item 7 is
    /// reached.
    /// </summary>
    public int puntajeRespuestas;
    /// <summary>
    /// Decremented once for every scored answer, whether it is right or wrong.
    /// </summary>
    public int PuntajeDescontado;
    /// <summary>
    /// Length of the last clip started; StartItem uses it as the delay before enableButtons runs.
    /// </summary>
    public float TiempoEspera;

    [Header("UI Desactivables")]

    public GameObject popUpEjemploBien;
    public GameObject popUpEjemploMal;
    public Button nextButton;
    public TMP_Text textButtonPopUp;
    /// <summary>
    /// Entry 0 labels the correct pop-up and entry 1 the incorrect one; changePaginaEjemplo tells
    /// the pop-ups apart by this text, so the two must differ.
    /// </summary>
    public string[] textoPopUp;

    public GameObject screenSegmentacionSilabica;
    public GameObject screenMapaMundo;
    public GameObject ManagerActividadGO;
    public GameObject silabainicialPrePantalla;
    public GameObject MainMenu;
    public SilabaInicial silabaInicialScript;

    /// <summary>
    /// Entry 0 tints locked controls and entry 1 tints unlocked ones.
    /// </summary>
    public Color[] ColorButtons;

    [Header("Screen Mapa Button")]
    public Image ScreenMapButtonImage;
    public Sprite ScreenMapFinishSprite, ScreenMapUnfinishSprite;

    [Header("Otros")]

    public StopwatchTest StopwatchScript;
    public float ActivityTime;
    public string ActivityTimeString;
    public GameObject BaquetaAnim1;
    public GameObject BaquetaAnim2;
    /// <summary>
    /// Gates contarSilaba; stays false while the instructions play and after leaving the activity.
    /// </summary>
    public bool tamborActive;

    public GameObject ConfirmRestartGO;

    [Header("Audios")]

    public AudioSource AudioTambor;
    public AudioSource audioInstrucciones;
    public AudioSource[] audiosCorreccion;
    public AudioSource[] audiosPreguntas;
    public Button BotonInstruccion;
    public Button audioButton;
    public Button TamborButton;
    public RawImage[] BaquetasImage;

    private void SetScreenMapButtonAsFinish(bool isFinish)
    {
        ScreenMapButtonImage.sprite = isFinish ? ScreenMapFinishSprite : ScreenMapUnfinishSprite;
    }

    public void contarSilaba()
    {
        // Taps made while the drum is locked are ignored and not counted.
        if (tamborActive)
        {
            AudioTambor.Play();
            contadorSilabas++;
            animacionTambor();
        }
    }

    public void changenumeroSilabas()
    {
        Debug.Log("cambiando silabas");
        // Item 7 means every item is answered, so no count or audio is loaded for it.
        if (currentPregunta != 7)
        {
            silabasPreguntaActual = silabasPregunta[currentPregunta];
            audioManager.isPlaying = false;
            // The playing clip is stopped before currentAudio is replaced, so clips from two items
            // never overlap.
            audioManager.currentAudio.Stop();
            audioManager.isPlaying = true;
            audioManager.currentAudio = audiosPreguntas[currentPregunta];
            audioManager.currentAudio.Play();
            TiempoEspera = audioManager.currentAudio.clip.length;
        }
    }

    public void changePregunta()
    {
        // The practice item is not advanced here, so a wrong practice answer leaves item 0 in
        // place for another try; for example, checking item 3 moves to item 4 and loads
        // silabasPregunta[4].
        if (currentPregunta > 0)
        {
            currentPregunta++;
            changenumeroSilabas();
        }
        // Cleared for item 0 too, so a practice retry counts from zero.
        contadorSilabas = 0;
        if (currentPregunta == 0)
        {
            // On the practice item the button components are disabled while the feedback pop-up is
            // shown.
            nextButton.enabled = false;
            BotonInstruccion.enabled = false;
            audioButton.enabled = false;
            TamborButton.enabled = false;

        }
        else if (currentPregunta >= 7)
        {
            // All six scored items are answered: timing, score and completion are recorded and
            // saved.
            screenSegmentacionSilabica.SetActive(false);
            screenMapaMundo.SetActive(true);
            silabaInicialScript.enabled = true;

            StopwatchScript.StopStopwatch();
            ActivityTime = StopwatchScript.currentTime;
            // Scaled by 1000 and rounded to a whole number, so 84.2567 becomes "84257".
            ActivityTimeString = (ActivityTime * 1000).ToString("F0");
            StopwatchScript.currentTime = 0;
            Manager.TestTotalTime = Manager.TestTotalTime + ActivityTime;
            Manager.UpdateTime();
            // Each completion adds four stars to the shared counter.
            Manager.StarsCounter += 4;
            Manager.StarsCounterText.text = Manager.StarsCounter.ToString();
            Manager.listaRespuestas.binding[0].RegistroTiempoActividades.SegmentacionSilabicaTiempo = ActivityTimeString;
            Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.SegmentacionSilabicaPuntaje = puntajeRespuestas;
            Manager.SegmentSilabica = true;
            // With CF set, confirmRestartItem asks for confirmation before the activity can be
            // reopened.
            Manager.CF = true;
            SetScreenMapButtonAsFinish(true);
            Manager.SaveSessionTemporal();
            Manager.LoginScript.SaveDataLogin();
            silabainicialPrePantalla.SetActive(true);
            silabaInicialScript.gameObject.SetActive(true);
            // The reset runs only after the results have been saved.
            ReiniciarManager.ReiniciarSegmentacionSilabica();
            ManagerActividadGO.SetActive(false);
        }
    }

    public void checkCorrecta()
    {
        if (silabasPreguntaActual == contadorSilabas)
        {
            Debug.Log("CORRECTO");
            if (currentPregunta == 0)
            {
                popUpEjemploBien.SetActive(true);
                textButtonPopUp.text = textoPopUp[0];
                audioManager.isPlaying = false;
                audioManager.currentAudio.Stop();
                audioManager.isPlaying = true;
                audioManager.currentAudio = audiosCorreccion[0];
                audioManager.currentAudio.Play();
            }
            if (currentPregunta >= 1)
            {
                PuntajeDescontado--;
                puntajeRespuestas++;
                // Item n is stored at index n - 1, so item 1 goes to slot 0 and item 6 to slot 5;
                // the tap count is kept as text.
                Manager.listaRespuestas.binding[0].ListaRespuestasSegmentacionSilabica[currentPregunta - 1].contadorSilabas = contadorSilabas.ToString();
                Manager.listaRespuestas.binding[0].ListaRespuestasSegmentacionSilabica[currentPregunta - 1].respuestaCorrecta = "1";
            }
            // On the practice item this only resets the counter, because advancing waits for the
            // pop-up to close.
            changePregunta();

        }
        else if (silabasPreguntaActual != contadorSilabas)
        {
            Debug.Log("INCORRECTO");
            if (currentPregunta == 0)
            {
                popUpEjemploMal.SetActive(true);
                textButtonPopUp.text = textoPopUp[1];
                audioManager.isPlaying = false;
                audioManager.currentAudio.Stop();
                audioManager.isPlaying = true;
                audioManager.currentAudio = audiosCorreccion[1];
                audioManager.currentAudio.Play();
            }
            if (currentPregunta >= 1)
            {
                PuntajeDescontado--;
                Manager.listaRespuestas.binding[0].ListaRespuestasSegmentacionSilabica[currentPregunta - 1].contadorSilabas = contadorSilabas.ToString();
                Manager.listaRespuestas.binding[0].ListaRespuestasSegmentacionSilabica[currentPregunta - 1].respuestaCorrecta = "0";
            }
            changePregunta();

        }
    }

    public void changePaginaEjemplo()
    {
        // The button text, set by checkCorrecta, shows which pop-up is being closed.
        if (textButtonPopUp.text == textoPopUp[0])
        {
            // The practice was passed, so item 1 is loaded and timing starts only from here.
            currentPregunta++;
            silabasPreguntaActual = silabasPregunta[currentPregunta];
            audioManager.isPlaying = false;
            audioManager.currentAudio.Stop();
            audioManager.isPlaying = true;
            audioManager.currentAudio = audiosPreguntas[currentPregunta];
            audioManager.currentAudio.Play();
            StopwatchScript.StartStopwatch();
        }
        else if (textButtonPopUp.text == textoPopUp[1])
        {
            //Sonido cuando cierra del mensaje de incorrecto
            audioManager.isPlaying = false;
            // Closing the wrong-answer pop-up keeps item 0 and only silences the correction audio.
            audioManager.currentAudio.Stop();
        }
    }

    public void PlaySonidoInstruccion()
    {
        audioManager.isPlaying = false;
        audioManager.currentAudio.Stop();
        audioManager.isPlaying = true;
        audioManager.currentAudio = audioInstrucciones;
        audioManager.currentAudio.Play();
    }

    /// <summary>
    /// Leaves partway through for the world map; the elapsed time still adds to the test total.
    /// </summary>
    public void EndItem()
    {
        popUpEjemploBien.SetActive(false);
        popUpEjemploMal.SetActive(false);
        screenSegmentacionSilabica.SetActive(false);
        screenMapaMundo.SetActive(true);
        silabaInicialScript.enabled = true;

        StopwatchScript.StopStopwatch();
        ActivityTime = StopwatchScript.currentTime;
        StopwatchScript.currentTime = 0;
        Manager.TestTotalTime = Manager.TestTotalTime + ActivityTime;
        Manager.UpdateTime();

        // Clears pending delayed tasks so enableButtons cannot fire after the activity is closed.
        tareas.listaTareas.Clear();
        audioManager.isPlaying = false;
        audioManager.currentAudio.Stop();

        silabaInicialScript.gameObject.SetActive(true);

        // A result that was already completed is kept; otherwise the partial answers are erased
        // and the map button shows unfinished.
        if (!Manager.SegmentSilabica)
        {

            ErraseData();
            SetScreenMapButtonAsFinish(false);

        }
        // Saved after the erase, so the saved session holds no partial answers.
        Manager.SaveSessionTemporal();
        Manager.LoginScript.SaveDataLogin();
        ManagerActividadGO.SetActive(false);
        tamborActive = false;
        ReiniciarManager.ReiniciarSegmentacionSilabica();
    }
    /// <summary>
    /// Returns to the main menu; unlike EndItem, it erases the answers unconditionally, clears both
    /// completion flags and then calls CheckUploadTest.
    /// </summary>
    public void BackToMap()
    {
        screenSegmentacionSilabica.SetActive(false);
        MainMenu.SetActive(true);
        StopwatchScript.StopStopwatch();
        ActivityTime = StopwatchScript.currentTime;
        StopwatchScript.currentTime = 0;
        Manager.TestTotalTime = Manager.TestTotalTime + ActivityTime;
        Manager.UpdateTime();
        tareas.listaTareas.Clear();
        audioManager.isPlaying = false;
        audioManager.currentAudio.Stop();
        ManagerActividadGO.SetActive(false);
        tamborActive = false;
        Manager.CF = false;
        Manager.SegmentSilabica = false;
        ErraseData();
        SetScreenMapButtonAsFinish(false);
        Manager.SaveSessionTemporal();
        Manager.LoginScript.SaveDataLogin();
        ReiniciarManager.ReiniciarSegmentacionSilabica();
        Manager.CheckUploadTest();
    }

    // Borra todos los datos recolectados en las respuestas y puntajes
    private void ErraseData()
    {

        Manager.listaRespuestas.binding[0].RegistroTiempoActividades.SegmentacionSilabicaTiempo = "";
        Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.SegmentacionSilabicaPuntaje = 0;

        // Every answer slot in the list has its count and correctness emptied, whatever the number
        // of slots.
        foreach (var item in Manager.listaRespuestas.binding[0].ListaRespuestasSegmentacionSilabica)
        {
            item.contadorSilabas = "";
            item.respuestaCorrecta = "";
        }

    }

    public void onclickAudioButton()
    {
        audioManager.isPlaying = false;
        audioManager.currentAudio.Stop();
        audioManager.isPlaying = true;
        // Replays the current item's question audio, which is the practice item's audio while
        // currentPregunta is 0.
        audioManager.currentAudio = audiosPreguntas[currentPregunta];
        audioManager.currentAudio.Play();
    }

    public void StartItem()
    {
        Manager.LoginScript.SaveDataLogin();
        PlaySonidoInstruccion();
        // Read after PlaySonidoInstruccion, so this is the length of the instruction clip.
        TiempoEspera = audioManager.currentAudio.clip.length;
        BotonInstruccion.interactable = false;
        audioButton.interactable = false;
        nextButton.interactable = false;
        TamborButton.interactable = false;
        BotonInstruccion.image.color = ColorButtons[0];
        audioButton.image.color = ColorButtons[0];
        nextButton.image.color = ColorButtons[0];
        TamborButton.image.color = ColorButtons[0];
        BaquetasImage[0].color = ColorButtons[0];
        BaquetasImage[1].color = ColorButtons[0];
        BaquetasImage[2].color = ColorButtons[0];
        BaquetasImage[3].color = ColorButtons[0];

        tamborActive = false;

        // Schedules enableButtons after that delay; a 12.5 second instruction clip keeps the drum
        // and buttons locked for 12.5 seconds.
        tareas.Nueva(TiempoEspera, enableButtons);
    }

    public void enableButtons()
    {
        tamborActive = true;
        BotonInstruccion.interactable = true;
        audioButton.interactable = true;
        nextButton.interactable = true;
        TamborButton.interactable = true;
        BotonInstruccion.image.color = ColorButtons[1];
        audioButton.image.color = ColorButtons[1];
        nextButton.image.color = ColorButtons[1];
        TamborButton.image.color = ColorButtons[1];
        BaquetasImage[0].color = ColorButtons[1];
        BaquetasImage[1].color = ColorButtons[1];
        BaquetasImage[2].color = ColorButtons[1];
        BaquetasImage[3].color = ColorButtons[1];
        // Loads the count and audio for currentPregunta and overwrites TiempoEspera with that
        // clip's length.
        changenumeroSilabas();
        tareas.listaTareas.Clear();
    }

    public void animacionTambor()
    {
        // Swaps the two drumstick objects; when both are active or both are inactive, neither
        // branch runs and they stay as they are.
        if (BaquetaAnim1.activeInHierarchy && !BaquetaAnim2.activeInHierarchy)
        {
            BaquetaAnim1.SetActive(false);
            BaquetaAnim2.SetActive(true);
        }
        else if (!BaquetaAnim1.activeInHierarchy && BaquetaAnim2.activeInHierarchy)
        {
            BaquetaAnim1.SetActive(true);
            BaquetaAnim2.SetActive(false);
        }
    }

    public void confirmRestartItem()
    {
        // Outside demo mode, a completed activity (CF true) shows the restart confirmation instead
        // of reopening, while demo mode always opens it directly.
        if(!Manager.inDemo){
            if (!Manager.CF)
            {
                MainMenu.SetActive(false);
                screenSegmentacionSilabica.SetActive(true);
                ManagerActividadGO.SetActive(true);
            }
            else if (Manager.CF)
            {
                ConfirmRestartGO.SetActive(true);
            }
        } else if (Manager.inDemo){
            MainMenu.SetActive(false);
            screenSegmentacionSilabica.SetActive(true);
            ManagerActividadGO.SetActive(true);
        }
    }
}
