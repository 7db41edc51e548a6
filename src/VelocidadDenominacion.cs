/*
 * Runs a three-part timed activity, "objetos", then "colores", then "numeros", and each part steps
 * through pages 0 to 2. Pages 0 and 1 are instruction pages that swap example images and play a
 * narration clip. Page 2 is a timed page that fills twenty image slots. AvanzarPagina moves the
 * shared idActividad/paginaActual state forward and redraws it through ActivateGameObjects and
 * AudioandDisableButtons, and RegistrarTiempo then reads that already-advanced state to start or
 * stop StopwatchScript and write each part's result into Manager.listaRespuestas.binding[0]. The
 * skip, erase and exit paths (siguienteSubItem, skipItem, EndItem, BackToMenu) share the same
 * state and add elapsed stopwatch time to Manager.TestTotalTime, while buttons stay locked during
 * each narration clip until enableButtons runs.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class VelocidadDenominacion : MonoBehaviour
{
    [Header("Respuestas")]
    public ManagerRespuestas Manager;
    public ReiniciarTestsScript RestartManager;

    [Header("Identificadores")]
    public string idActividad;
    /// <summary>
    /// Page within the current part. Pages 0 and 1 are instruction pages and page 2 is the timed
    /// grid. Only AvanzarPagina reaches 3, which either rolls over to page 0 of the next part or,
    /// under numeros, closes the screen.
    /// </summary>
    public int paginaActual;
    /// <summary>
    /// Running error totals, one per part. registrarError adds one and copies the new total into
    /// the stored record.
    /// </summary>
    public int ErroresObjetos, ErroresColores, ErroresNumeros;

    [Header("Botones Registro")]
    public Button botonErrores;
    public Button NextPageButton, SkipButton, BotonInstruccion, BotonSubItemButton;

    [Header("GameObjects Activables")]
    public GameObject botonesActividadGO, ImagenesEjemploGO, ImagenesEjemplo2GO, ImagenesActividadGO, botonesInstruccion, botonAtras, ManagerActividadGO, BotonSubItem, ConfirmRestartGO;
    /// <summary>
    /// Needs at least five entries, since SiguienteSubItemButton toggles indices 0 to 4.
    /// </summary>
    public GameObject[] ConfirmSkipGO;

    [Header("UI Ejemplos")]
    public RawImage[] holderEjemplos;
    /// <summary>
    /// Fifteen textures, five per part: objetos uses 0 to 4, colores 5 to 9 and numeros 10 to 14.
    /// </summary>
    public Texture2D[] imagenesEjemplos;
    /// <summary>
    /// Twenty slots for the timed page; ActivateGameObjects writes indices 0 to 19.
    /// </summary>
    public RawImage[] holderImagenesActividad;
    /// <summary>
    /// Fifteen textures, in the same five-per-part layout as imagenesEjemplos.
    /// </summary>
    public Texture2D[] texturasImagenesActividad;

    public TMP_Text textoInstruccion;

    /// <summary>
    /// One texture per part for page 1, indexed 0, 1 and 2.
    /// </summary>
    public Texture2D[] holderEjemplos2;
    public RawImage ejemplo2Img;

    /// <summary>
    /// Index 0 is applied while buttons are locked and index 1 when enableButtons unlocks them.
    /// </summary>
    public Color[] ColorButtons;

    [Header("Textos Instrucciones")]
    public string[] textosInstrucciones;
    public GameObject ScreenVelocidadDenominacion;
    public GameObject ScreenWorldMap;

    [Header("Otros")]
    public StopwatchTest StopwatchScript;
    /// <summary>
    /// Last stopwatch reading taken when a part ended; RegistrarTiempo also adds it to
    /// Manager.TestTotalTime.
    /// </summary>
    public float ActivityTime;
    /// <summary>
    /// ActivityTime multiplied by 1000 and rounded to a whole number, which is the form stored in
    /// the answer record.
    /// </summary>
    public string ActivityTimeString;

    [Header("AudioSources")]
    public AudioLogic audioManager;
    /// <summary>
    /// Six narration clips, using the same 2 × part + page index as textosInstrucciones.
    /// </summary>
    public AudioSource[] AudiosInstrucciones;
    /// <summary>
    /// Set to the length of the clip just started and passed to tareas.Nueva as the lock duration.
    /// </summary>
    public float TiempoEspera;

    [Header("Screen Mapa Button")]
    public Image ScreenMapButtonImage;
    public Sprite ScreenMapFinishSprite;
    public Sprite ScreenMapUnfinishSprite;

    private void SetScreenMapButtonAsFinish(bool isFinish)
    {
        ScreenMapButtonImage.sprite = isFinish ? ScreenMapFinishSprite : ScreenMapUnfinishSprite;
    }

    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// Abandons the current part and moves to the next one. Unlike skipItem, it stops the audio,
    /// clears tareas, adds the stopwatch time to the total and erases the part's stored results
    /// unless Manager already marks that part complete.
    /// </summary>
    public void siguienteSubItem()
    {
        // Clearing isPlaying without setting toggleChange means AudioLogic.Update does nothing
        // here; the explicit Stop call is what silences the clip.
        audioManager.isPlaying = false;
        audioManager.currentAudio.Stop();
        // Empties tareas.listaTareas so the page being left cannot keep a pending enableButtons
        // entry from AudioandDisableButtons.
        tareas.listaTareas.Clear();
        switch (idActividad)
        {
            case "objetos":
                paginaActual = 0;

                // ErraseData switches on idActividad, so it has to run before idActividad changes
                // below, or it would clear the wrong part.
                if (Manager.VelDenObjetos == false)
                {
                    ErraseData();
                }

                idActividad = "colores";
                // Adds the time spent on objetos to Manager.TestTotalTime and zeroes the stopwatch
                // before colores starts.
                ResetStopWatch();
                ActivateGameObjects();
                AudioandDisableButtons();
                break;
            case "colores":
                paginaActual = 0;

                if (Manager.VelDenColores == false)
                {
                    ErraseData();
                }

                idActividad = "numeros";
                ResetStopWatch();
                ActivateGameObjects();
                AudioandDisableButtons();
                break;
            case "numeros":

                if (Manager.VelDenNumeros == false)
                {
                    ErraseData();
                }

                // EndItem calls ResetStopWatch itself, so this branch does not call it.
                EndItem();
                break;
        }
    }

    /// <summary>
    /// Clears the stored time string and error count of the part named by idActividad and marks
    /// that part incomplete in Manager. Callers must run it while idActividad still names the part
    /// being discarded.
    /// </summary>
    void ErraseData()
    {
        switch (idActividad)
        {
            case "objetos":
                Manager.listaRespuestas.binding[0].RegistroTiempoActividades.TiempoFigurasVelocidadDeDenominacion = "";
                Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.ErroresFigurasVelocidadDeDenominacion = 0;
                Manager.VelDenObjetos = false;
                break;
            case "colores":
                Manager.listaRespuestas.binding[0].RegistroTiempoActividades.TiempoColoresVelocidadDeDenominacion = "";
                Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.ErroresColoresVelocidadDeDenominacion = 0;
                Manager.VelDenColores = false;
                break;
            case "numeros":
                Manager.listaRespuestas.binding[0].RegistroTiempoActividades.TiempoNumerosVelocidadDeDenominacion = "";
                Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.ErroresNumerosVelocidadDeDenominacion = 0;
                Manager.VelDenNumeros = false;
                break;
            default:
                print("idActividad = " + idActividad);
                break;
        }
    }

    /// <summary>
    /// Stops the stopwatch and moves its reading into the running total without writing any
    /// per-part time. Example: currentTime 4.5 with TestTotalTime 30 leaves TestTotalTime at 34.5
    /// and currentTime at 0.
    /// </summary>
    void ResetStopWatch()
    {
        StopwatchScript.StopStopwatch();
        ActivityTime = StopwatchScript.currentTime;
        StopwatchScript.currentTime = 0;

        Manager.TestTotalTime += ActivityTime;
        Manager.UpdateTime();
    }

    /// <summary>
    /// Jumps to page 0 of the next part, or ends the activity under numeros. Audio, the stopwatch,
    /// tareas and the stored results are left as they are.
    /// </summary>
    public void skipItem()
    {
        switch (idActividad)
        {
            case "objetos":
                paginaActual = 0;

                idActividad = "colores";
                ActivateGameObjects();
                AudioandDisableButtons();
                break;
            case "colores":
                paginaActual = 0;

                idActividad = "numeros";
                ActivateGameObjects();
                AudioandDisableButtons();
                break;
            case "numeros":
                EndItem();
                break;
        }
    }

    /// <summary>
    /// Counts one naming error against the current part. Any idActividad outside the three known
    /// strings records nothing.
    /// </summary>
    public void registrarError()
    {
        switch (idActividad)
        {
            case "objetos":
                ErroresObjetos += 1;
                Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.ErroresFigurasVelocidadDeDenominacion = ErroresObjetos;
                break;

            case "colores":
                ErroresColores += 1;
                Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.ErroresColoresVelocidadDeDenominacion = ErroresColores;
                break;

            case "numeros":
                ErroresNumeros += 1;
                Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.ErroresNumerosVelocidadDeDenominacion = ErroresNumeros;
                break;
        }
    }

    /// <summary>
    /// Moves one page forward and redraws the result. Under objetos and colores, reaching page 3
    /// wraps at once to page 0 of the next part, so the page number seen afterwards is never 3 for
    /// those parts.
    /// </summary>
    public void AvanzarPagina()
    {
        audioManager.isPlaying = false;
        audioManager.currentAudio.Stop();
        switch (idActividad)
        {
            case "objetos":
                // Example under objetos: page 2 becomes 3, which resets to 0 with idActividad
                // "colores", so ActivateGameObjects below draws colores page 0.
                if (paginaActual < 3)
                {
                    paginaActual++;
                }
                if (paginaActual == 3)
                {
                    paginaActual = 0;
                    idActividad = "colores";
                }
                break;

            case "colores":
                if (paginaActual < 3)
                {
                    paginaActual++;
                }

                if (paginaActual == 3)
                {
                    paginaActual = 0;
                    idActividad = "numeros";
                }

                break;

            case "numeros":
                if (paginaActual < 3)
                {
                    paginaActual++;
                }

                // At numeros page 3 the screens close and paginaActual stays at 3.
                // ActivateGameObjects has no page-3 branch and AudioandDisableButtons skips pages
                // above 1, so the two calls below change nothing. RegistrarTiempo keys its final
                // save off this state.
                if (paginaActual == 3)
                {
                    ScreenVelocidadDenominacion.SetActive(false);
                    ScreenWorldMap.SetActive(true);

                    ManagerActividadGO.SetActive(false);
                }

                break;
        }

        // Redraws the state the switch left and, on pages 0 and 1, starts that page's narration
        // with the buttons locked.
        ActivateGameObjects();
        AudioandDisableButtons();
    }


    /// <summary>
    /// Shows the UI for the current part and page by switching panels on and off and assigning
    /// textures. Pages outside 0 to 2 match no branch and leave the screen untouched.
    /// </summary>
    public void ActivateGameObjects()
    {
        switch (idActividad)
        {
            case "objetos":
                if (paginaActual == 0)
                {
                    // Page 2 does not set textoInstruccion, so the grid keeps the page-1
                    // instruction text.
                    textoInstruccion.text = textosInstrucciones[0];

                    ImagenesEjemploGO.SetActive(true);
                    botonesActividadGO.SetActive(false);
                    ImagenesEjemplo2GO.SetActive(false);
                    ImagenesActividadGO.SetActive(false);
                    botonesInstruccion.SetActive(true);

                    // Each part copies its own five example textures into the same five slots;
                    // colores starts at 5 and numeros at 10.
                    holderEjemplos[0].texture = imagenesEjemplos[0];
                    holderEjemplos[1].texture = imagenesEjemplos[1];
                    holderEjemplos[2].texture = imagenesEjemplos[2];
                    holderEjemplos[3].texture = imagenesEjemplos[3];
                    holderEjemplos[4].texture = imagenesEjemplos[4];
                }

                if (paginaActual == 1)
                {
                    textoInstruccion.text = textosInstrucciones[1];

                    ImagenesEjemploGO.SetActive(false);
                    botonesActividadGO.SetActive(false);
                    ImagenesEjemplo2GO.SetActive(true);
                    botonesInstruccion.SetActive(true);
                    ImagenesActividadGO.SetActive(false);

                    // Page 1 reuses a single image slot and picks the texture by part: 0 for
                    // objetos, 1 for colores, 2 for numeros.
                    ejemplo2Img.texture = holderEjemplos2[0];

                }

                if (paginaActual == 2)
                {
                    ImagenesEjemploGO.SetActive(false);
                    botonesActividadGO.SetActive(true);
                    ImagenesEjemplo2GO.SetActive(false);
                    botonesInstruccion.SetActive(false);
                    ImagenesActividadGO.SetActive(true);

                    // The twenty slots use this part's five textures (0 to 4) in a fixed order,
                    // and each texture appears exactly four times.
                    holderImagenesActividad[0].texture = texturasImagenesActividad[0];
                    holderImagenesActividad[1].texture = texturasImagenesActividad[2];
                    holderImagenesActividad[2].texture = texturasImagenesActividad[3];
                    holderImagenesActividad[3].texture = texturasImagenesActividad[1];
                    holderImagenesActividad[4].texture = texturasImagenesActividad[1];

                    holderImagenesActividad[5].texture = texturasImagenesActividad[0];
                    holderImagenesActividad[6].texture = texturasImagenesActividad[4];
                    holderImagenesActividad[7].texture = texturasImagenesActividad[3];
                    holderImagenesActividad[8].texture = texturasImagenesActividad[2];
                    holderImagenesActividad[9].texture = texturasImagenesActividad[3];

                    holderImagenesActividad[10].texture = texturasImagenesActividad[1];
                    holderImagenesActividad[11].texture = texturasImagenesActividad[4];
                    holderImagenesActividad[12].texture = texturasImagenesActividad[3];
                    holderImagenesActividad[13].texture = texturasImagenesActividad[4];
                    holderImagenesActividad[14].texture = texturasImagenesActividad[0];

                    holderImagenesActividad[15].texture = texturasImagenesActividad[2];
                    holderImagenesActividad[16].texture = texturasImagenesActividad[4];
                    holderImagenesActividad[17].texture = texturasImagenesActividad[1];
                    holderImagenesActividad[18].texture = texturasImagenesActividad[2];
                    holderImagenesActividad[19].texture = texturasImagenesActividad[0];
                }
                break;

            case "colores":
                if (paginaActual == 0)
                {
                    textoInstruccion.text = textosInstrucciones[2];

                    ImagenesEjemploGO.SetActive(true);
                    botonesActividadGO.SetActive(false);
                    ImagenesEjemplo2GO.SetActive(false);
                    ImagenesActividadGO.SetActive(false);
                    botonesInstruccion.SetActive(true);

                    holderEjemplos[0].texture = imagenesEjemplos[5];
                    holderEjemplos[1].texture = imagenesEjemplos[6];
                    holderEjemplos[2].texture = imagenesEjemplos[7];
                    holderEjemplos[3].texture = imagenesEjemplos[8];
                    holderEjemplos[4].texture = imagenesEjemplos[9];
                }

                if (paginaActual == 1)
                {
                    textoInstruccion.text = textosInstrucciones[3];

                    ImagenesEjemploGO.SetActive(false);
                    botonesActividadGO.SetActive(false);
                    ImagenesEjemplo2GO.SetActive(true);
                    botonesInstruccion.SetActive(true);
                    ImagenesActividadGO.SetActive(false);

                    ejemplo2Img.texture = holderEjemplos2[1];

                }

                if (paginaActual == 2)
                {
                    ImagenesEjemploGO.SetActive(false);
                    botonesActividadGO.SetActive(true);
                    ImagenesEjemplo2GO.SetActive(false);
                    botonesInstruccion.SetActive(false);
                    ImagenesActividadGO.SetActive(true);

                    // The same twenty-slot pattern uses the colores textures 5 to 9, each
                    // appearing four times in a different order.
                    holderImagenesActividad[0].texture = texturasImagenesActividad[5];
                    holderImagenesActividad[1].texture = texturasImagenesActividad[6];
                    holderImagenesActividad[2].texture = texturasImagenesActividad[7];
                    holderImagenesActividad[3].texture = texturasImagenesActividad[8];
                    holderImagenesActividad[4].texture = texturasImagenesActividad[9];

                    holderImagenesActividad[5].texture = texturasImagenesActividad[7];
                    holderImagenesActividad[6].texture = texturasImagenesActividad[9];
                    holderImagenesActividad[7].texture = texturasImagenesActividad[6];
                    holderImagenesActividad[8].texture = texturasImagenesActividad[7];
                    holderImagenesActividad[9].texture = texturasImagenesActividad[6];

                    holderImagenesActividad[10].texture = texturasImagenesActividad[9];
                    holderImagenesActividad[11].texture = texturasImagenesActividad[5];
                    holderImagenesActividad[12].texture = texturasImagenesActividad[9];
                    holderImagenesActividad[13].texture = texturasImagenesActividad[8];
                    holderImagenesActividad[14].texture = texturasImagenesActividad[5];

                    holderImagenesActividad[15].texture = texturasImagenesActividad[8];
                    holderImagenesActividad[16].texture = texturasImagenesActividad[6];
                    holderImagenesActividad[17].texture = texturasImagenesActividad[7];
                    holderImagenesActividad[18].texture = texturasImagenesActividad[5];
                    holderImagenesActividad[19].texture = texturasImagenesActividad[8];
                }
                break;

            case "numeros":
                if (paginaActual == 0)
                {
                    textoInstruccion.text = textosInstrucciones[4];

                    ImagenesEjemploGO.SetActive(true);
                    botonesActividadGO.SetActive(false);
                    ImagenesEjemplo2GO.SetActive(false);
                    ImagenesActividadGO.SetActive(false);
                    botonesInstruccion.SetActive(true);

                    holderEjemplos[0].texture = imagenesEjemplos[10];
                    holderEjemplos[1].texture = imagenesEjemplos[11];
                    holderEjemplos[2].texture = imagenesEjemplos[12];
                    holderEjemplos[3].texture = imagenesEjemplos[13];
                    holderEjemplos[4].texture = imagenesEjemplos[14];
                }

                if (paginaActual == 1)
                {
                    textoInstruccion.text = textosInstrucciones[5];

                    ImagenesEjemploGO.SetActive(false);
                    botonesActividadGO.SetActive(false);
                    ImagenesEjemplo2GO.SetActive(true);
                    botonesInstruccion.SetActive(true);
                    ImagenesActividadGO.SetActive(false);

                    ejemplo2Img.texture = holderEjemplos2[2];

                }

                if (paginaActual == 2)
                {
                    ImagenesEjemploGO.SetActive(false);
                    botonesActividadGO.SetActive(true);
                    ImagenesEjemplo2GO.SetActive(false);
                    botonesInstruccion.SetActive(false);
                    ImagenesActividadGO.SetActive(true);

                    // The numeros grid uses textures 10 to 14, each appearing four times.
                    holderImagenesActividad[0].texture = texturasImagenesActividad[10];
                    holderImagenesActividad[1].texture = texturasImagenesActividad[12];
                    holderImagenesActividad[2].texture = texturasImagenesActividad[14];
                    holderImagenesActividad[3].texture = texturasImagenesActividad[13];
                    holderImagenesActividad[4].texture = texturasImagenesActividad[11];

                    holderImagenesActividad[5].texture = texturasImagenesActividad[14];
                    holderImagenesActividad[6].texture = texturasImagenesActividad[11];
                    holderImagenesActividad[7].texture = texturasImagenesActividad[10];
                    holderImagenesActividad[8].texture = texturasImagenesActividad[12];
                    holderImagenesActividad[9].texture = texturasImagenesActividad[13];

                    holderImagenesActividad[10].texture = texturasImagenesActividad[13];
                    holderImagenesActividad[11].texture = texturasImagenesActividad[14];
                    holderImagenesActividad[12].texture = texturasImagenesActividad[11];
                    holderImagenesActividad[13].texture = texturasImagenesActividad[10];
                    holderImagenesActividad[14].texture = texturasImagenesActividad[12];

                    holderImagenesActividad[15].texture = texturasImagenesActividad[12];
                    holderImagenesActividad[16].texture = texturasImagenesActividad[10];
                    holderImagenesActividad[17].texture = texturasImagenesActividad[13];
                    holderImagenesActividad[18].texture = texturasImagenesActividad[14];
                    holderImagenesActividad[19].texture = texturasImagenesActividad[11];
                }
                break;
        }
    }

    /// <summary>
    /// Reads the state AvanzarPagina has already advanced to, so it has to run after that call.
    /// Page 2 of any part starts the stopwatch. Arriving at page 0 of colores or numeros, or at
    /// page 3 of numeros, means the previous grid has just ended, so its time is stopped, stored
    /// and saved.
    /// </summary>
    public void RegistrarTiempo()
    {
        switch (idActividad)
        {
            case "objetos":
                if (paginaActual == 2)
                {
                    StopwatchScript.StartStopwatch();
                }
                break;

            case "colores":
                #region
                if (paginaActual == 0)
                {
                    // Arriving at colores page 0 closes the objetos grid, so the result below is
                    // written to the objetos fields.
                    StopwatchScript.StopStopwatch();
                    ActivityTime = StopwatchScript.currentTime;
                    // Example: a currentTime of 12.3456 becomes 12345.6, which is stored as
                    // "12346".
                    ActivityTimeString = (ActivityTime * 1000f).ToString("F0");
                    StopwatchScript.currentTime = 0;


                    Manager.TestTotalTime += ActivityTime;
                    Manager.UpdateTime();


                    // Adds one star for each completed part and mirrors the count in the on-screen
                    // text.
                    Manager.StarsCounter++;
                    Manager.StarsCounterText.text = Manager.StarsCounter.ToString();

                    Manager.listaRespuestas.binding[0].RegistroTiempoActividades.TiempoFigurasVelocidadDeDenominacion = ActivityTimeString;
                    Manager.VelDenObjetos = true;
                    Manager.VD = true;
                    Manager.LoginScript.SaveDataLogin();

                    // Marks the map button as finished as soon as the first part is recorded, not
                    // only after all three parts.
                    SetScreenMapButtonAsFinish(true);
                }
                #endregion

                if (paginaActual == 2)
                {
                    StopwatchScript.StartStopwatch();
                }
                break;

            case "numeros":

                #region
                if (paginaActual == 0)
                {
                    // Arriving at numeros page 0 closes the colores grid, so this branch fills the
                    // colores fields.
                    StopwatchScript.StopStopwatch();
                    ActivityTime = StopwatchScript.currentTime;
                    ActivityTimeString = (ActivityTime * 1000f).ToString("F0");
                    StopwatchScript.currentTime = 0;


                    Manager.TestTotalTime += ActivityTime;
                    Manager.UpdateTime();


                    Manager.StarsCounter++;
                    Manager.StarsCounterText.text = Manager.StarsCounter.ToString();

                    Manager.listaRespuestas.binding[0].RegistroTiempoActividades.TiempoColoresVelocidadDeDenominacion = ActivityTimeString;
                    Manager.VelDenColores = true;
                    Manager.VD = true;
                    Manager.LoginScript.SaveDataLogin();

                    SetScreenMapButtonAsFinish(true);
                }

                if (paginaActual == 2)
                {
                    StopwatchScript.StartStopwatch();
                }

                if (paginaActual == 3)
                {
                    // Page 3 exists only under numeros, after AvanzarPagina has closed the screen,
                    // and here it ends the numeros grid.
                    StopwatchScript.StopStopwatch();
                    ActivityTime = StopwatchScript.currentTime;
                    ActivityTimeString = (ActivityTime * 1000f).ToString("F0");
                    StopwatchScript.currentTime = 0;

                    Manager.TestTotalTime += ActivityTime;
                    Manager.UpdateTime();

                    Manager.StarsCounter++;
                    Manager.StarsCounterText.text = Manager.StarsCounter.ToString();

                    Manager.listaRespuestas.binding[0].RegistroTiempoActividades.TiempoNumerosVelocidadDeDenominacion = ActivityTimeString;
                    // SaveSessionTemporal and CheckUploadTest are called only on this completion
                    // path and in EndItem.
                    Manager.SaveSessionTemporal();
                    Manager.VD = true;
                    Manager.VelDenNumeros = true;
                    Manager.CheckUploadTest();
                    Manager.LoginScript.SaveDataLogin();
                    SetScreenMapButtonAsFinish(true);

                    // Restarts the activity through RestartManager and clears tareas, but only
                    // after the results above have been saved.
                    RestartManager.ReiniciarVelocidadDenominacion();
                    tareas.listaTareas.Clear();
                }
                #endregion
                break;
        }
    }

    /// <summary>
    /// Closes the activity without recording a numeros time or a star. It is called from
    /// siguienteSubItem and skipItem under numeros, adds the remaining stopwatch time to the total,
    /// returns to the map, then saves, uploads and restarts the activity.
    /// </summary>
    public void EndItem()
    {
        ResetStopWatch();
        ScreenVelocidadDenominacion.SetActive(false);
        ScreenWorldMap.SetActive(true);

        ManagerActividadGO.SetActive(false);

        Manager.SaveSessionTemporal();
        Manager.CheckUploadTest();
        Manager.LoginScript.SaveDataLogin();

        RestartManager.ReiniciarVelocidadDenominacion();
        tareas.listaTareas.Clear();
    }

    /// <summary>
    /// Leaves partway through a part. The elapsed time still counts toward TestTotalTime, but
    /// ErraseData wipes the current part's stored time and errors and marks it incomplete, even if
    /// it was marked complete.
    /// </summary>
    public void BackToMenu()
    {
        ResetStopWatch();
        ScreenVelocidadDenominacion.SetActive(false);
        ScreenWorldMap.SetActive(true);

        ManagerActividadGO.SetActive(false);
        // Leaving during objetos clears Manager.VD and restores the unfinished sprite. Leaving
        // during colores or numeros keeps the finished state that RegistrarTiempo set when an
        // earlier part ended.
        if (idActividad == "objetos")
        {
            Manager.VD = false;
            SetScreenMapButtonAsFinish(false);
        }


        ErraseData();

        Manager.SaveSessionTemporal();
        Manager.LoginScript.SaveDataLogin();

        RestartManager.ReiniciarVelocidadDenominacion();
        tareas.listaTareas.Clear();
    }

    /// <summary>
    /// On pages 0 and 1, plays clip 2 × part + page (for example, numeros page 1 plays clip 5) and
    /// makes it audioManager.currentAudio. Later Stop calls and the clip-length read in
    /// AudioandDisableButtons then act on this clip. Page 2 plays nothing.
    /// </summary>
    public void OnClickInstruccionButton()
    {
        switch (idActividad)
        {
            case "objetos":

                if (paginaActual == 0)
                {
                    // Stopping the previous currentAudio before swapping keeps two narration clips
                    // from overlapping. toggleChange is left false, so AudioLogic.Update does not
                    // replay or stop the new clip.
                    audioManager.isPlaying = false;
                    audioManager.currentAudio.Stop();
                    audioManager.isPlaying = true;
                    audioManager.currentAudio = AudiosInstrucciones[0];
                    AudiosInstrucciones[0].Play();
                    Debug.Log("PLAYED AUDIO 1");
                }
                if (paginaActual == 1)
                {
                    audioManager.isPlaying = false;
                    audioManager.currentAudio.Stop();
                    audioManager.isPlaying = true;
                    audioManager.currentAudio = AudiosInstrucciones[1];
                    AudiosInstrucciones[1].Play();
                    Debug.Log("PLAYED AUDIO 2");
                }
                break;

            case "colores":

                if (paginaActual == 0)
                {
                    audioManager.isPlaying = false;
                    audioManager.currentAudio.Stop();
                    audioManager.isPlaying = true;
                    audioManager.currentAudio = AudiosInstrucciones[2];
                    AudiosInstrucciones[2].Play();
                    Debug.Log("PLAYED AUDIO 3");
                }
                if (paginaActual == 1)
                {
                    audioManager.isPlaying = false;
                    audioManager.currentAudio.Stop();
                    audioManager.isPlaying = true;
                    audioManager.currentAudio = AudiosInstrucciones[3];
                    AudiosInstrucciones[3].Play();
                    Debug.Log("PLAYED AUDIO 4");
                }
                break;

            case "numeros":

                if (paginaActual == 0)
                {
                    audioManager.isPlaying = false;
                    audioManager.currentAudio.Stop();
                    audioManager.isPlaying = true;
                    audioManager.currentAudio = AudiosInstrucciones[4];
                    AudiosInstrucciones[4].Play();
                    Debug.Log("PLAYED AUDIO 5");
                }
                if (paginaActual == 1)
                {
                    audioManager.isPlaying = false;
                    audioManager.currentAudio.Stop();
                    audioManager.currentAudio = AudiosInstrucciones[5];
                    audioManager.isPlaying = true;
                    AudiosInstrucciones[5].Play();
                    Debug.Log("PLAYED AUDIO 6");
                }
                break;
        }
    }

    /// <summary>
    /// Runs only for instruction pages. It saves login data, starts the narration and locks four
    /// buttons for the length of the clip, then hands enableButtons to tareas so they unlock
    /// afterwards.
    /// </summary>
    public void AudioandDisableButtons()
    {

        if (paginaActual <= 1)
        {
            Manager.LoginScript.SaveDataLogin();
            OnClickInstruccionButton();
            // SkipButton is made non-interactable but keeps its color, unlike the other three
            // buttons.
            BotonInstruccion.interactable = false;
            SkipButton.interactable = false;
            NextPageButton.interactable = false;
            BotonSubItemButton.interactable = false;
            BotonInstruccion.image.color = ColorButtons[0];
            NextPageButton.image.color = ColorButtons[0];
            BotonSubItemButton.image.color = ColorButtons[0];

            // Depends on OnClickInstruccionButton having just replaced currentAudio; reading the
            // clip before that call would time the previous clip.
            TiempoEspera = audioManager.currentAudio.clip.length;
            // Passes the wait time and the unlock callback to tareas.Nueva. siguienteSubItem,
            // EndItem, BackToMenu and enableButtons all clear tareas.listaTareas.
            tareas.Nueva(TiempoEspera, enableButtons);
        }
    }

    /// <summary>
    /// Unlocks the buttons locked by AudioandDisableButtons and empties tareas.listaTareas.
    /// </summary>
    public void enableButtons()
    {
        BotonInstruccion.interactable = true;
        SkipButton.interactable = true;
        NextPageButton.interactable = true;
        BotonSubItemButton.interactable = true;
        BotonInstruccion.image.color = ColorButtons[1];
        NextPageButton.image.color = ColorButtons[1];
        BotonSubItemButton.image.color = ColorButtons[1];

        tareas.listaTareas.Clear();
    }

    /// <summary>
    /// Entry point for the first page: draws the current state and starts its narration.
    /// </summary>
    public void startItem()
    {
        Manager.LoginScript.SaveDataLogin();
        ActivateGameObjects();
        AudioandDisableButtons();
    }

    /// <summary>
    /// In demo mode, or when Manager.VD is false, opens the activity straight away. Only a non-demo
    /// run with VD already true shows ConfirmRestartGO first.
    /// </summary>
    public void confirmRestartItem()
    {
        if (Manager.inDemo == false)
        {
            if (Manager.VD == false)
            {
                ScreenWorldMap.SetActive(false);
                ScreenVelocidadDenominacion.SetActive(true);
                ManagerActividadGO.SetActive(true);
            }
            else if (Manager.VD == true)
            {
                ConfirmRestartGO.SetActive(true);
            }
        }
        else if (Manager.inDemo == true)
        {
            ScreenWorldMap.SetActive(false);
            ScreenVelocidadDenominacion.SetActive(true);
            ManagerActividadGO.SetActive(true);
        }
    }

    /// <summary>
    /// Shows the confirmation panel for the current part: 0 for objetos, 1 for colores, 2 for
    /// numeros. Panel 4 appears for the first two parts and panel 3 for numeros, the last part.
    /// </summary>
    public void SiguienteSubItemButton()
    {
        switch (idActividad) //velocidad de denominacion
        {
            case "objetos":
                ConfirmSkipGO[0].SetActive(true);
                ConfirmSkipGO[1].SetActive(false);
                ConfirmSkipGO[2].SetActive(false);
                ConfirmSkipGO[3].SetActive(false);
                ConfirmSkipGO[4].SetActive(true);


                break;

            case "colores":
                ConfirmSkipGO[0].SetActive(false);
                ConfirmSkipGO[1].SetActive(true);
                ConfirmSkipGO[2].SetActive(false);
                ConfirmSkipGO[3].SetActive(false);
                ConfirmSkipGO[4].SetActive(true);
                break;

            case "numeros":
                ConfirmSkipGO[0].SetActive(false);
                ConfirmSkipGO[1].SetActive(false);
                ConfirmSkipGO[2].SetActive(true);
                ConfirmSkipGO[3].SetActive(true);
                ConfirmSkipGO[4].SetActive(false);
                break;
        }
    }
}
