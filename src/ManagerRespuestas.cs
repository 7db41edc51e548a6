/*
 * Collects a student's form data and test progress, stores them as JSON, and drives the screens
 * for starting, resuming and finishing a test. The form handlers copy input text into codigo,
 * nombre and the first entry of listaRespuestas.binding, and per-field flags record which parts
 * are filled in. SaveSessionTemporal overwrites one fixed file under TemporalFiles, and the
 * checkIncompleteTest methods treat the existence of that folder as a session that can be resumed.
 * Finishing writes a timestamped copy into FilesToUpload, deletes the temporary data, hands off to
 * LoginScript and resets the form and all section flags.
 */
using System;
using System.IO;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using System.Text.RegularExpressions;
using System.IO.Compression;


public class ManagerRespuestas : MonoBehaviour
{
    /// <summary>
    /// Written into every saved session record by both SaveSession and SaveSessionTemporal.
    /// </summary>
    public int testID = 12;
    public LoginScreenScript LoginScript;
    [Header("Datos Alumno")]
    public string codigo;
    public string nombre;
    public string fechaTest;
    

    [Header("Campos Obligatorios")]
    public bool codigoDone;
    public bool NameDone;
    /// <summary>
    /// Per-part birth date flags set by saveDiaFecha, saveMesFecha and saveYearFecha; an input that
    /// fails its range check is cleared and its flag set back to false.
    /// </summary>
    public bool diaNacimientoListo = false;
    public bool mesNacimientoListo = false;
    public bool yearNacimientoListo = false;
    public GameObject popUpCamposObligatorios;
    public GameObject screenFormulario;
    public GameObject screenMapa;
    public Button evaluacionCursoBTN;
    public Button evaluacionPersonalizadaBTN;



    [Header("Registro Respuestas")]
    public test listaRespuestas;  // aqui se agrega lo relacionado a las respuestas de cada ejercicio.

    [Header("ElementosFormulario")]
    public TMP_InputField inputCodigo;
    public TMP_InputField inputNombre;
    public TMP_InputField inputDia;
    public TMP_InputField inputMes;
    public TMP_InputField inputYear;
    public TMP_InputField inputColegio;
    [Header("Otros")]
    public TMP_Text StarsCounterText;
    /// <summary>
    /// Kept in step with StarsCounterText; ReiniciarFormularioyBotonesTest zeroes both together.
    /// </summary>
    public int StarsCounter;

    /// <summary>
    /// Elapsed test time in seconds; UpdateTime formats it into TestTotalTimeString.
    /// </summary>
    public float TestTotalTime;
    public string TestTotalTimeString;
    /// <summary>
    /// While true, SaveSessionTemporal writes nothing and CheckUploadTest keeps the finish button
    /// hidden; startDemo sets it and VolverDemoBackButton clears it.
    /// </summary>
    public bool inDemo;
    public GameObject BackButtonConfirm;
    public Button BackButton;
    /// <summary>
    /// Gate for both startFormulario methods; each one sets it back to false when it acts, and
    /// notReadyToStart clears it as well.
    /// </summary>
    public bool readyToStart = false;

    [Header("Botones para Reanudar")]
    public bool CF = false;
    public bool CO = false;
    public bool CLT = false;
    public bool CLF = false;
    public bool LP = false;
    public bool RG = false;
    public bool FL = false;
    public bool CL = false;
    public bool VD = false;
    [Header("Boolianos de Subsecciones")]
    public bool LecturaPseudoP = false;
    public bool SegmentSilabica = false;
    public bool SilabaInicial = false;
    public bool SilabaFinal = false;
    public bool SonidoInicial = false;
    public bool SonidoFinal = false;
    public bool SintesisFonemica = false;
    public bool VelDenObjetos = false;
    public bool VelDenColores = false;
    public bool VelDenNumeros = false;

    [Space]
    public GameObject MapaGO;
    public GameObject SelectTestScreenGO;
    public GameObject LoginScreenGO;
    public GameObject FormularioGO;
    public GameObject BotonesCursoGO;
    public GameObject BotonesCursoPersonalizadoGO;

    [Header("Listo para Sincronizar")]
    public string ModoClase;
    public int PruebasFaltantes = 0;
    public Button TerminarTestButton;

    public int errores;

    void Start()
    {
        // Stops the device screen from dimming or locking while a test is running.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        NameDone = false;
        codigoDone = false;
        // fechaTest is fixed once at startup in yyyy-MM-dd form and goes into every saved record.
        getSystemDate();

        // Blanks colegio and fechaNacimiento so that a record saved without touching those fields
        // carries empty strings; this indexes binding[0], so binding must already hold at least
        // one entry.
        listaRespuestas.binding[0].colegio = "";
        listaRespuestas.binding[0].fechaNacimiento = "";
    }

    public void getSystemDate()
    {
        fechaTest = DateTime.Now.ToString("yyyy-MM-dd");
    }
    void Update()
    {
    }

    /// <summary>
    /// An empty field clears NameDone but leaves the previous nombre in place; only a non-empty
    /// field overwrites it.
    /// </summary>
    public void saveNombre()
    {
        if (string.IsNullOrEmpty(inputNombre.text))
        {
            NameDone = false;
            return;
        }
        NameDone = true;
        Debug.Log("SavedNombre");
        nombre = inputNombre.text;
    }
    /// <summary>
    /// Same rule as saveNombre: empty input only clears codigoDone, while non-empty input sets the
    /// flag and copies the text.
    /// </summary>
    public void saveCodigo()
    {
        if (string.IsNullOrEmpty(inputCodigo.text))
        {
            codigoDone = false;
            return;
        }
        codigoDone = true;
        Debug.Log("SavedCode");
        codigo = inputCodigo.text;



    }
    /// <summary>
    /// Copies the field into binding[0].colegio, and an empty field stores the empty string, so a
    /// cleared field also clears the stored school.
    /// </summary>
    public void saveColegio()
    {
        Debug.Log("SavedColegio");
        if (inputColegio.text != "")
        {
            listaRespuestas.binding[0].colegio = inputColegio.text;

        }
        else if (inputColegio.text == "")
        {
            listaRespuestas.binding[0].colegio = "";
        }


    }
    /// <summary>
    /// Stores the date only when all three parts are non-empty, joined with hyphens in
    /// day-month-year order exactly as typed and without padding; if any part is empty, the stored
    /// date is blanked.
    /// </summary>
    public void saveFecha()
    {
        if (string.IsNullOrEmpty(inputDia.text) || string.IsNullOrEmpty(inputMes.text) || string.IsNullOrEmpty(inputYear.text))
        {
            listaRespuestas.binding[0].fechaNacimiento = "";
            return;
        }

        Debug.Log("SavedFecha");
        listaRespuestas.binding[0].fechaNacimiento = inputDia.text + "-" + inputMes.text + "-" + inputYear.text;

    }

    /// <summary>
    /// Parses the day with int.Parse, so text that is not a number throws; a value outside 1 to 31
    /// clears the field and resets the day flag. Every flag combination reaches one of the rebuild
    /// branches, so the stored date is then rebuilt from all three fields as typed, which can leave
    /// empty parts such as a leading hyphen.
    /// </summary>
    public void saveDiaFecha()
    {
        if (inputDia.text != "")
        {
            int valornumericoenInput = int.Parse(inputDia.text);
            Debug.Log(valornumericoenInput);
            if (valornumericoenInput >= 1 || valornumericoenInput <= 31)
            {
                diaNacimientoListo = true;
            }
            if (valornumericoenInput < 1 || valornumericoenInput > 31)
            {
                inputDia.text = "";
                diaNacimientoListo = false;
            }
            if (!diaNacimientoListo || !mesNacimientoListo || !yearNacimientoListo)
            {
                listaRespuestas.binding[0].fechaNacimiento = inputDia.text + "-" + inputMes.text + "-" + inputYear.text;
            }
            if (!diaNacimientoListo && mesNacimientoListo && yearNacimientoListo)
            {
                listaRespuestas.binding[0].fechaNacimiento = inputDia.text + "-" + inputMes.text + "-" + inputYear.text;
            }
            if (diaNacimientoListo && mesNacimientoListo && yearNacimientoListo)
            {
                listaRespuestas.binding[0].fechaNacimiento = inputDia.text + "-" + inputMes.text + "-" + inputYear.text;
            }


        }
        // An empty day field only resets the flag; the stored date keeps whatever it held before.
        if (inputDia.text == "")
        {
            diaNacimientoListo = false;
            inputDia.text = "";
        }
    }
    /// <summary>
    /// Same pattern as saveDiaFecha, applied to the month with a range of 1 to 12; every flag
    /// combination again rebuilds the stored date from all three fields.
    /// </summary>
    public void saveMesFecha()
    {
        if (inputMes.text != "")
        {
            int valornumericoenInput = int.Parse(inputMes.text);
            Debug.Log(valornumericoenInput);
            if (valornumericoenInput >= 1 || valornumericoenInput <= 12)
            {
                mesNacimientoListo = true;
            }
            if (valornumericoenInput < 1 || valornumericoenInput > 12)
            {
                Debug.Log("MAYOR A DOCE)");
                inputMes.text = "";
                mesNacimientoListo = false;
            }
            if (!diaNacimientoListo || !mesNacimientoListo || !yearNacimientoListo)
            {
                listaRespuestas.binding[0].fechaNacimiento = inputDia.text + "-" + inputMes.text + "-" + inputYear.text;
            }
            if (!diaNacimientoListo || mesNacimientoListo || yearNacimientoListo)
            {
                listaRespuestas.binding[0].fechaNacimiento = inputDia.text + "-" + inputMes.text + "-" + inputYear.text;
            }
            if (diaNacimientoListo && mesNacimientoListo && !yearNacimientoListo)
            {
                listaRespuestas.binding[0].fechaNacimiento = inputDia.text + "-" + inputMes.text + "-" + inputYear.text;
            }
        }
        if (inputMes.text == "")
        {
            mesNacimientoListo = false;
            inputMes.text = "";
        }
    }

    /// <summary>
    /// Same pattern for the year, accepting 1950 up to the current calendar year; out-of-range
    /// input clears the field before the date is rebuilt.
    /// </summary>
    public void saveYearFecha()
    {
        if (inputYear.text != "")
        {
            int valornumericoenInput = int.Parse(inputYear.text);
            Debug.Log(valornumericoenInput);
            if (valornumericoenInput >= 1950 || valornumericoenInput <= DateTime.Today.Year)
            {
                yearNacimientoListo = true;
            }
            if (valornumericoenInput < 1950 || valornumericoenInput > DateTime.Today.Year)
            {
                inputYear.text = "";
                yearNacimientoListo = false;
            }
            if (!diaNacimientoListo || !mesNacimientoListo || !yearNacimientoListo)
            {
                listaRespuestas.binding[0].fechaNacimiento = inputDia.text + "-" + inputMes.text + "-" + inputYear.text;
            }
            if (diaNacimientoListo && mesNacimientoListo && !yearNacimientoListo)
            {
                listaRespuestas.binding[0].fechaNacimiento = inputDia.text + "-" + inputMes.text + "-" + inputYear.text;
            }
            if (diaNacimientoListo && mesNacimientoListo && yearNacimientoListo)
            {
                listaRespuestas.binding[0].fechaNacimiento = inputDia.text + "-" + inputMes.text + "-" + inputYear.text;
            }
        }
        if (inputYear.text == "")
        {
            yearNacimientoListo = false;
            inputYear.text = "";
        }
    }
    /// <summary>
    /// Formats seconds as hours, minutes and seconds, e.g. 3725 becomes 01:02:05; hh is the hours
    /// component only, so 90000 seconds (one day and one hour) formats as 01:00:00.
    /// </summary>
    public void UpdateTime()
    {
        TimeSpan timeSpan = TimeSpan.FromSeconds(TestTotalTime);
        TestTotalTimeString = timeSpan.ToString(@"hh\:mm\:ss");
    }

    /// <summary>
    /// Writes the final record into FilesToUpload, naming it after the cleaned code, the cleaned
    /// name and a timestamp to the second, so two saves for the same student within one second get
    /// the same name and the later one overwrites the earlier. The folder is not created here, so
    /// it must already exist or the write throws.
    /// </summary>
    public void SaveSession()
    {

        string date = DateTime.Now.ToString("yyyyMMddHHmmss");

        string deviceType = PlatformChecker.GetDeviceType();
        DatatoSave session = new DatatoSave(codigo, nombre, fechaTest, testID, deviceType, listaRespuestas);
        string cleanCode = RemoveSpecialChars(codigo);
        string cleanName = RemoveSpecialChars(nombre);
        string save = "respuestasAlumno_" + cleanCode + "_" + cleanName + "_" + date + ".json";
        string json = JsonUtility.ToJson(session);
        File.WriteAllText(Application.persistentDataPath + "/FilesToUpload/" + save, json);

        Debug.Log("SAVED DATA");
    }

    /// <summary>
    /// Keeps only ASCII letters and digits, so accented letters and spaces are dropped, e.g. "Ñandú
    /// 2" becomes "and2".
    /// </summary>
    public string RemoveSpecialChars(string input)
    {
        return Regex.Replace(input, "[^a-zA-Z0-9]", "");
    }

    /// <summary>
    /// Does nothing in demo mode; otherwise it creates TemporalFiles if needed and overwrites the
    /// single TemporalData.json, so only the state from the latest call is kept.
    /// </summary>
    public void SaveSessionTemporal()
    {
        if (inDemo== false)
        {
            DirectoryInfo temporalFolder = new DirectoryInfo(Path.Combine(Application.persistentDataPath + "/TemporalFiles"));
            if (!temporalFolder.Exists)
            {
                Directory.CreateDirectory(Path.Combine(Application.persistentDataPath + "/TemporalFiles"));
            }
            string deviceType = PlatformChecker.GetDeviceType();
            DatatoSave session = new DatatoSave(codigo, nombre, fechaTest, testID, deviceType, listaRespuestas);
            string save = "TemporalData.json";
            string json = JsonUtility.ToJson(session);
            File.WriteAllText(Application.persistentDataPath + "/TemporalFiles/" + save, json);

            Debug.Log("SAVED DATA TEMPORAL");
        }
    }

    /// <summary>
    /// Restores code, name, test date and answers from the temporary file, but does not read back
    /// testID or the device type; ReadAllText is called without a check, so a missing file throws.
    /// </summary>
    public  void LoadSessionTemporal()
    {
        string save = "TemporalData.json";
        string json = File.ReadAllText(Application.persistentDataPath + "/TemporalFiles/" + save);
        DatatoSave data = JsonUtility.FromJson<DatatoSave>(json);
        codigo = data.code;
        nombre = data.name;
        fechaTest = data.date;
        listaRespuestas = data.assesment;
    }
    /// <summary>
    /// The file is removed first because DirectoryInfo.Delete with no argument only removes an
    /// empty directory; once the folder is gone, the checkIncompleteTest methods stop offering to
    /// resume.
    /// </summary>
    public void DeleteSessionTemporal()
    {
        DirectoryInfo temporalFolder = new DirectoryInfo(Path.Combine(Application.persistentDataPath + "/TemporalFiles"));
        string save = "TemporalData.json";

        if (File.Exists(Application.persistentDataPath + "/TemporalFiles/" + save))
        {
            File.Delete(Application.persistentDataPath + "/TemporalFiles/" + save);
        }

        if (temporalFolder.Exists)
        {
            temporalFolder.Delete();
        }

    }

    // This function checks if the currently running test has been completed
    // If true, then the "Terminar" button in tests pops up
    public void CheckUploadTest()
    {
        // In demo mode the button stays hidden whatever the section flags say.
        if (!inDemo)
        {
            if (CurrentTestIsFinish())
            {
                this.TerminarTestButton.gameObject.SetActive(true);
            }
            else
            {
                this.TerminarTestButton.gameObject.SetActive(false);
            }
        }
        else
        {
            this.TerminarTestButton.gameObject.SetActive(false);
        }

    }
    //This private method is needed by the CheckUploadTest method 
    private bool CurrentTestIsFinish()
    {
        // Each course mode needs every listed flag, and Tercero and Cuarto share one set, while
        // Personalizada counts as finished once any single section flag is set. An unrecognised
        // mode logs an error and returns true, which shows the button.
        switch(ModoClase)
        {
            case "Pre-Kinder":
            case "Kinder":
                return CF && CO && RG && VD && CL;
            case "Primero Básico":
                return CF && CO && FL && CLT && RG && VD
                && CL && LP && CLF;
            case "Segundo Básico":
                return CO && FL && CLT && LP && CLF && VD;
            case "Tercero Básico": case "Cuarto Básico":
                return CO && FL && CLT && LP && CLF;
            case "Personalizada":
                return CF || CO
                || FL || CLT || RG || VD
                || CL || LP || CLF;
            default:
                Debug.LogError("There is a bug with the ManagerRespuestas.ModoClase. Currently its value is (" + ModoClase + ").");
                return true;

        }
    }
    /// <summary>
    /// The temporary save and load round-trip the current state through JSON, so the final file is
    /// written from the reloaded copy. The temporary file is deleted only after the final file
    /// exists, and the upload check runs before the form and buttons are reset.
    /// </summary>
    public void TerminarTest()
    {
        SaveSessionTemporal();
        LoadSessionTemporal();
        SaveSession();
        DeleteSessionTemporal();
        LoginScript.checkFilestoUpload();
        ReiniciarFormularioyBotonesTest();
        LoginScript.SelectScript.ReiniciarBotonesTest();

        this.TerminarTestButton.gameObject.SetActive(false);
        MapaGO.SetActive(false);
        SelectTestScreenGO.SetActive(true);


    }

    /// <summary>
    /// Unlike TerminarTest, this leaves the temporary file and the form values in place, so the
    /// session can later be picked up again through the resume panel.
    /// </summary>
    public void GuardarTestTemporal()
    {
        SaveSessionTemporal();
        LoginScript.SaveDataLogin();

        this.TerminarTestButton.gameObject.SetActive(false);
        MapaGO.SetActive(false);
        SelectTestScreenGO.SetActive(true);
    }

    /// <summary>
    /// Runs the same sequence as TerminarTest, step for step.
    /// </summary>
    public void TerminarTestsinCompletar()
    {
        SaveSessionTemporal();
        LoadSessionTemporal();
        SaveSession();
        DeleteSessionTemporal();
        LoginScript.checkFilestoUpload();
        ReiniciarFormularioyBotonesTest();
        LoginScript.SelectScript.ReiniciarBotonesTest();

        this.TerminarTestButton.gameObject.SetActive(false);
        MapaGO.SetActive(false);
        SelectTestScreenGO.SetActive(true);
    }

    /// <summary>
    /// Uses the existence of the TemporalFiles folder, not of the file inside it, as the sign of an
    /// unfinished session. When the folder is found, this fills the resume panel from the saved
    /// user-data file and sets ModoClase so ReanudarTest can pick the course; that user-data file
    /// is read without a check, so it must exist.
    /// </summary>
    public void checkIncompleteTestporCurso()
    {
        DirectoryInfo temporalFolder = new DirectoryInfo(Path.Combine(Application.persistentDataPath + "/TemporalFiles/"));
        if (temporalFolder.Exists)
        {
            LoginScript.ReanudarGO.SetActive(true);
            BotonesCursoGO.SetActive(false);
            string userSaveDatajson = File.ReadAllText(Application.persistentDataPath + "/ABCEDETIUserSavedData.json");
            UserSavedData UserData = JsonUtility.FromJson<UserSavedData>(userSaveDatajson);
            LoginScript.ReanudarAlumnoTipoTest.text = UserData.ModoTest;
            LoginScript.ReanudarAlumnoCodigo.text= UserData.codigo;
            ModoClase = UserData.ModoTest;
        }
        else if (!temporalFolder.Exists)
        {
            LoginScript.ReanudarGO.SetActive(false);
            BotonesCursoGO.SetActive(true);
        }
    }
    /// <summary>
    /// Sets up the course matching ModoClase and then restores the test buttons; a mode that is not
    /// listed does nothing.
    /// </summary>
    public void ReanudarTest()
    {
        switch (ModoClase)
        {
            case "Pre-Kinder":
                LoginScript.SelectScript.CursoPreKinder();
                LoginScript.SelectScript.ReanudarBotonesTest();
                break;
            case "Kinder":
                LoginScript.SelectScript.CursoKinder();
                LoginScript.SelectScript.ReanudarBotonesTest();
                break;
            case "Primero Básico":
                LoginScript.SelectScript.CursoPrimero();
                LoginScript.SelectScript.ReanudarBotonesTest();
                break;
            case "Segundo Básico":
                LoginScript.SelectScript.CursoSegundo();
                LoginScript.SelectScript.ReanudarBotonesTest();
                break;
            case "Tercero Básico":
                LoginScript.SelectScript.CursoTercero();
                LoginScript.SelectScript.ReanudarBotonesTest();
                break;
            case "Cuarto Básico":
                LoginScript.SelectScript.CursoCuarto();
                LoginScript.SelectScript.ReanudarBotonesTest();
                break;
            case "Personalizada":
                LoginScript.SelectScript.SelectAll();
                LoginScript.SelectScript.ReanudarBotonesTest();
                break;
        }
    }
    /// <summary>
    /// Clears the student fields, the inputs, every section and subsection flag and the star count;
    /// ModoClase, readyToStart and the temporary file are left untouched.
    /// </summary>
    public void ReiniciarFormularioyBotonesTest()
    {


        this.codigo = "";
        this.nombre = "";
        listaRespuestas.binding[0].fechaNacimiento = "";
        listaRespuestas.binding[0].curso = 0;
        listaRespuestas.binding[0].colegio = "";
        inputCodigo.text = "";
        inputNombre.text = "";
        inputDia.text = "";
        inputMes.text = "";
        inputYear.text = "";
        inputColegio.text = "";
        VD = false;
        CLT = false;
        CLF = false;
        RG = false;
        CO = false;
        FL = false;
        CF = false;
        LP = false;
        CL = false;
        LecturaPseudoP = false;
        SegmentSilabica = false;
        SilabaInicial = false;
        SilabaFinal = false;
        SonidoInicial = false;
        SonidoFinal = false;
        SintesisFonemica = false;
        VelDenObjetos = false;
        VelDenColores = false;
        VelDenNumeros = false;
        StarsCounter = 0;
        StarsCounterText.text = "0";
}

    /// <summary>
    /// Same check as checkIncompleteTestporCurso, except that the personalised buttons are left as
    /// they are when a session exists and shown when none does.
    /// </summary>
    public void checkIncompleteTestPersonalizado()
    {
        DirectoryInfo temporalFolder = new DirectoryInfo(Path.Combine(Application.persistentDataPath + "/TemporalFiles/"));
        if (temporalFolder.Exists)
        {
            LoginScript.ReanudarGO.SetActive(true);
            string userSaveDatajson = File.ReadAllText(Application.persistentDataPath + "/ABCEDETIUserSavedData.json");
            UserSavedData UserData = JsonUtility.FromJson<UserSavedData>(userSaveDatajson);
            LoginScript.ReanudarAlumnoTipoTest.text = UserData.ModoTest;
            LoginScript.ReanudarAlumnoCodigo.text = UserData.codigo;
            ModoClase = UserData.ModoTest;
        }
        else if (!temporalFolder.Exists)
        {
            LoginScript.ReanudarGO.SetActive(false);
            BotonesCursoPersonalizadoGO.SetActive(true);
        }
    }

    /// <summary>
    /// Acts only if readyToStart was set; it selects every section before opening the form and
    /// clears the flag, so a second call does nothing until the flag is set again.
    /// </summary>
    public void startFormularioPersonalizado()
    {
        if (readyToStart)
        {
            LoginScript.SelectScript.SelectAll();
            LoginScript.ReanudarGO.SetActive(false);
            FormularioGO.SetActive(true);
            SelectTestScreenGO.SetActive(false);
            BotonesCursoPersonalizadoGO.SetActive(false);
            readyToStart = false;
        }
    }

    /// <summary>
    /// Same gate as startFormularioPersonalizado, but it opens the form without selecting sections.
    /// </summary>
    public void startFormularioPorCurso()
    {
        if (readyToStart)
        {
            FormularioGO.SetActive(true);


            SelectTestScreenGO.SetActive(false);
            BotonesCursoGO.SetActive(false);
            readyToStart = false;
        }
    }


    /// <summary>
    /// On sign-out, a pending session shows a resume prompt instead of closing; the session closes
    /// only when no TemporalFiles folder exists.
    /// </summary>
    public void checkIncompleteTestCerrarSesion()
    {
        DirectoryInfo temporalFolder = new DirectoryInfo(Path.Combine(Application.persistentDataPath + "/TemporalFiles/"));
        if (temporalFolder.Exists)
        {
            LoginScript.ReanudarCerrarSesionGO.SetActive(true);
            string userSaveDatajson = File.ReadAllText(Application.persistentDataPath + "/ABCEDETIUserSavedData.json");
            UserSavedData UserData = JsonUtility.FromJson<UserSavedData>(userSaveDatajson);
            LoginScript.ReanudarCerrarSesionAlumnoCodigo.text = UserData.codigo;
            ModoClase = UserData.ModoTest;
            LoginScript.ReanudarCerrarSesionAlumnoTipoTest.text = ModoClase;
        }
        else if (!temporalFolder.Exists)
        {
            LoginScript.CloseSession();
            LoginScript.ReanudarCerrarSesionGO.SetActive(false);
        }
    }

    /// <summary>
    /// In demo mode this returns straight to the login screen and resets everything; during a real
    /// test it disables the back and finish buttons and shows a confirmation panel instead.
    /// </summary>
    public void VolverDemoBackButton()
    {
        if(inDemo)
        {
            MapaGO.SetActive(false);
            LoginScreenGO.SetActive(true);
            ReiniciarFormularioyBotonesTest();
            inDemo = false;
            LoginScript.SelectScript.ReiniciarBotonesTest();
        }    
        else if(!inDemo)
        {
            BackButton.interactable = false;
            TerminarTestButton.interactable = false;
            BackButtonConfirm.SetActive(true);
        }
    }

    /// <summary>
    /// Sets inDemo first, so later temporary saves are skipped and the finish button stays hidden.
    /// </summary>
    public void startDemo()
    {
        inDemo = true;
        MapaGO.SetActive(true);
        LoginScreenGO.SetActive(false);
        LoginScript.SelectScript.ReiniciarBotonesTest();
    }

    public void notReadyToStart()
    {
        readyToStart = false;
    }
}
/// <summary>
/// Android and iOS players report "Tablet"; every other runtime platform, the editor included,
/// reports "Computer".
/// </summary>
public static class PlatformChecker
{
    public static string GetDeviceType()
    {
        RuntimePlatform platform = Application.platform;

        if (platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer)
        {
            return "Tablet";
        }
        else
        {
            return "Computer";
        }
    }
}
