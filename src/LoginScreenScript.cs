/*
 * Runs the login screen, session restore, resuming a test and uploading saved results. Start
 * replaces provider with the device identifier, restores any saved session and scans the upload
 * folder. A login goes through WebRequestManager. A good response stores platform, token and user
 * name in PlayerPrefs and writes the user JSON file in persistentDataPath. checkLogin,
 * ReanudarTest and CloseSession all treat that file as the session marker. TestUpload posts each
 * queued file with the bearer token and stores one response body per file in the same order.
 * CheckUpload sorts those bodies, shows one popup and has DeleteFiles remove the files that
 * succeeded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using TMPro;
using UnityEngine.Networking;
using UnityEngine.PlayerLoop;
using UnityEngine.UI;

public class LoginScreenScript : MonoBehaviour
{
    /// <summary>
    /// Supplies the login request, the researcher check and the sync URL for each platform.
    /// </summary>
    [SerializeField] private WebRequestManager _webRequestManager;

    public string loginPath = "https://staging.service.example/api/v1/sanctum/token";
    public string grantType = "password";
    public string clientId = "YOUR_CLIENT_ID";
    public string clientSecret = "YOUR_CLIENT_SECRET";
    /// <summary>
    /// Start overwrites this through getDeviceName, so the device identifier is what the login
    /// request receives.
    /// </summary>
    public string provider = "users";

    public ManagerRespuestas Manager;
    public SeleccionActividadesScript SelectScript;

    [Header("Botones Login Screen")]
    public GameObject popUpLogin;
    public GameObject popUpNoNetLogin;
    public Button enterButton;
    public GameObject mainMenuGameObject;
    public GameObject gartatorConsent;
    public GameObject loginScreen;
    public TMP_InputField inputUserName;
    public TMP_InputField inputPassWord;

    public string tokenURL;
    public string sincroURL;
    /// <summary>
    /// These are filled only by the changeUsername and changePassword callbacks. TryToLogin never
    /// reads the input fields directly.
    /// </summary>
    public string loginUserName;
    public string loginPassword;
    public string jsonString;
    public string result;
    public string token;
    public string userInfo;
    /// <summary>
    /// Bearer token for uploads. It is set by a good login or restored from PlayerPrefs in
    /// checkLogin, and stays empty if neither has a token.
    /// </summary>
    public string idToken;
    public string uploadResult;
    public TMP_Text CurrentUserTxT;

    [Header("Boton Sincronizacion")]
    public GameObject botonSincronizar;
    public GameObject PopUpSincronizacion;
    public GameObject PopUpSincronizacionFallida; 
    public GameObject PopUpSincronizacionNoNet;
    public GameObject PopUpSincronizacionMixta;
    public TMPro.TextMeshProUGUI SincronizacionMixtaTxT;

    [Header("Reanudar")]
    public GameObject ReanudarGO;
    public GameObject ReanudarCerrarSesionGO;
    public TMP_Text ReanudarCerrarSesionAlumnoCodigo;
    public TMP_Text ReanudarCerrarSesionAlumnoTipoTest;
    public TMP_Text ReanudarAlumnoCodigo;
    public TMP_Text ReanudarAlumnoTipoTest;

    [Header("Archivos a subir")]
    public string fileLocation;
    /// <summary>
    /// Holds bare file names inside the FilesToUpload folder, not full paths. Index i here lines up
    /// with index i in _listOfUploadResults.
    /// </summary>
    public List<string> filesToUpload;
    public List<string> filesToDelete;

    /// <summary>
    /// One response body per attempted upload, in the order of filesToUpload.
    /// </summary>
    private List<string> _listOfUploadResults = new List<string>();

    private void Start()
    {
        getDeviceName();
        checkLogin();
        checkFilestoUpload();

    }

    public void onClickEnterButton()
    {
        TryToLogin();
    }

    public void checkFilestoUpload()
    {
        // Path.Combine gets a single string here, so the path is just persistentDataPath followed
        // by "/FilesToUpload".
        var info = new DirectoryInfo(Path.Combine(Application.persistentDataPath + "/FilesToUpload"));
        if (info.Exists)
        {
            foreach (var file in info.GetFiles())
            {
                bool  isHidden = ((file.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden);
                // Hidden files are skipped. The Contains check stops repeated scans from queueing
                // the same name twice.
                if(!isHidden && !filesToUpload.Contains(file.Name))
                filesToUpload.Add(file.Name);
            }
            
        }
        

        if (!info.Exists)
        {
            // Creating the folder up front lets later reads and deletes build paths into it.
            Directory.CreateDirectory(Path.Combine(Application.persistentDataPath + "/FilesToUpload"));
        }

        // The sync button is shown exactly when at least one file is queued.
        if (filesToUpload.Count != 0)
        {
            botonSincronizar.gameObject.SetActive(true);
        }
        if (filesToUpload.Count == 0)
        {
            botonSincronizar.gameObject.SetActive(false);
        }
    }

    public void testButton()
    {
        // The coroutine is started by its name string, so renaming TestUpload breaks this button.
        StartCoroutine("TestUpload");
    }

    private void TryToLogin()
    {
        // Offline, no request is started and only the no-internet popup appears.
        if (DeviceHasNoInternetConnection())
        {
            Debug.Log("NO INTERNET");
            popUpNoNetLogin.SetActive(true);
            return;
        }
        
        // The request runs as a coroutine, and its result arrives later in
        // ProcessWebRequestResponse.
        StartCoroutine(_webRequestManager.StartLoginWebRequest(loginUserName, loginPassword, provider, ProcessWebRequestResponse));
    }

    private void ProcessWebRequestResponse(RequestedInformation rInformation)
    {
        // Both conditions must hold. For example, a successful transfer with code 201 still counts
        // as a failed login.
        if (rInformation.request.result == UnityWebRequest.Result.Success && rInformation.request.responseCode == 200)
        {
            Debug.Log("SI ENTRA");
            idToken = rInformation.token;
            var response = JsonUtility.FromJson<ServerResponse>(rInformation.request.downloadHandler.text);
            var name = response.name;
            // These keys are read again by checkLogin on the next start and by TestUpload to pick
            // the sync URL.
            PlayerPrefs.SetString(SaveKeys.PlatformKey, rInformation.platform);
            PlayerPrefs.SetString(SaveKeys.TokenKey, rInformation.token);
            PlayerPrefs.SetString(SaveKeys.UserNameKey, name);
            
            // "gartator" accounts see the consent screen first; all other platforms go straight to
            // the main menu.
            if (rInformation.platform == "gartator")
            {
                gartatorConsent.SetActive(true);
            }
            else
            {
                mainMenuGameObject.SetActive(true);
            }
            
            loginScreen.SetActive(false);
            // This writes the user file that marks the session for the next start. In demo mode no
            // file is written, so no session is restored.
            SaveDataLogin();
            return;
        }
        Debug.Log("NO ENTRA");
        // Any other outcome, including a transport error or non-200 code, shows the login-failed
        // popup.
        popUpLogin.gameObject.SetActive(true);
    }

    public void getDeviceName()
    { 
        provider = SystemInfo.deviceUniqueIdentifier;
        Debug.Log(provider);
    }

    private IEnumerator TestUpload()
    {
        // Cleared so the results of this run stay index-aligned with filesToUpload.
        _listOfUploadResults.Clear();
        string urlToSync = _webRequestManager.GetSyncUrlByPlatform(PlayerPrefs.GetString(SaveKeys.PlatformKey));
        
        foreach (string file in filesToUpload)
        {
            string jsonUpload = File.ReadAllText(Application.persistentDataPath + "/FilesToUpload/" + file);
            // After the loop this holds the path of the last file sent.
            fileLocation = Application.persistentDataPath + "/FilesToUpload/" + file;
            print(jsonUpload);
            // PostWwwForm only builds a POST request. Its upload handler is replaced with the raw
            // UTF-8 bytes of the file, so the JSON text is the body unchanged.
            var www = UnityWebRequest.PostWwwForm(urlToSync,jsonUpload);
            var dataToUpload = Encoding.UTF8.GetBytes(jsonUpload);
            www.uploadHandler = new UploadHandlerRaw(dataToUpload);
            www.downloadHandler = new DownloadHandlerBuffer();
            www.SetRequestHeader("Authorization", "Bearer " + idToken);
            // Each upload waits for the previous one, so requests go out one after another.
            yield return www.SendWebRequest();

            if (www.result != UnityWebRequest.Result.Success)
            {
                Debug.Log(www.error);
                Debug.Log(www.downloadHandler.text);
                Debug.Log(www.responseCode.ToString());
                Debug.Log("Falla de Sincronizacion");
            }
            else
            {
                
                Debug.Log(www.downloadHandler.text);
                jsonString = www.downloadHandler.text;
                Debug.Log(jsonString);
                Debug.Log(file + "SINCRONIZADO");

            }
            // The body is recorded whether the request succeeded or failed. CheckUpload sorts
            // files from this text alone.
            uploadResult = www.downloadHandler.text;
            _listOfUploadResults.Add(www.downloadHandler.text);
            
            // Disposed only after the body has been read into the fields and list.
            www.Dispose();
        }

        CheckUpload();
    }

    public void CheckUpload()
    {
        // With nothing queued there is no popup and DeleteFiles is not called.
        if (filesToUpload.Count <= 0)
        {
            return;
        }

        // On a mismatch nothing is reported or deleted, and the lists stay as they are.
        if(_listOfUploadResults.Count != filesToUpload.Count)
        {
            Debug.LogWarning("For some reason the amount of Files To Upload is different that the amount of Upload Results. This Should never be the case.");
            return;
        }

        int successes = 0;

        int failures = 0;

        int noInternet = 0;
        for(int i = 0; i < filesToUpload.Count; i++)
        {
            // Substring checks run in order, "success" first and then "400". A body that is
            // neither and not empty is counted in none of the three totals.
            if (_listOfUploadResults[i].Contains("success"))
            {
                successes++;
                // Only files still on disk are queued for deletion.
                if(File.Exists(Application.persistentDataPath + "/FilesToUpload/" + filesToUpload[i]))
                {
                    filesToDelete.Add(filesToUpload[i]);
                }
                
            }
            else if (_listOfUploadResults[i].Contains("400"))
            {
                failures++;
            }
            else if (_listOfUploadResults[i] == "")
            {
                noInternet++;
            }
        }


        // Example: bodies "…success…", "" and "…success…" give 2 successes and 1 no-internet, so
        // the mixed branch runs.
        if (successes > 0 && failures == 0 && noInternet == 0)
        {
            PopUpSincronizacion.SetActive(true);
        }
        else if (failures > 0 && successes == 0)
        {
            PopUpSincronizacionFallida.SetActive(true);
        }
        else if (noInternet > 0 && successes == 0)
        {
            PopUpSincronizacionNoNet.SetActive(true);
        }
        else
        {
            // Example: 2 successes, 1 failure and 0 no-internet give "Se sincronizaron con éxito 2
            // evaluaciones." plus the line for one unsynced evaluation. If every body went
            // unclassified, this branch reports 0.
            string uploadMessage;
            if (successes == 1)
                uploadMessage = $"Se sincronizó con éxito 1 evaluacion.";
            else
                uploadMessage = $"Se sincronizaron con éxito {successes} evaluaciones.";

            if(failures + noInternet == 1)
            {
                uploadMessage += "\n1 evaluación no fue sincronizada. Inténtelo más tarde.";
            }
            else if(failures + noInternet > 1)
            {
                uploadMessage += $"\n{failures + noInternet} evaluaciones no fueron sincronizadas. Inténtelo más tarde.";
            }

            SincronizacionMixtaTxT.text = uploadMessage;
            PopUpSincronizacionMixta.SetActive(true);
        }

        // Runs after every popup branch. Files that did not succeed stay on disk, and the next
        // checkFilestoUpload scan queues them again.
        DeleteFiles();
    }

    public void DeleteFiles()
    {
        foreach(string file in filesToDelete)
        {
            File.Delete(Application.persistentDataPath + "/FilesToUpload/" + file);
            Debug.Log("deleted:" + file);
        }
        // Both lists and the sync button are reset even when some files were kept.
        filesToUpload.Clear();
        filesToDelete.Clear();
        botonSincronizar.gameObject.SetActive(false);
    }

    public void changeUsername()
    {
        loginUserName = inputUserName.text;
    }

    public void changePassword()
    {
        loginPassword = inputPassWord.text;
    }
    
    public void uploadJson()
    {
        StartCoroutine(TestUpload());
    }

    public void getID()
    {
        // Needs at least six comma-separated fields with a colon in the sixth. For example, a
        // sixth field "id":"42" gives idToken 42.
        string[] substrings = userInfo.Split(",");
        string[] subsUserId = substrings[5].Split(":");
        idToken = subsUserId[1].Trim('"');
    }

    public void SaveDataLogin()
    {
        // In demo mode nothing is saved.
        if (!Manager.inDemo)
        {
            UserSavedData datosUsuario = new UserSavedData()
            {
                userSavedUser = loginUserName,
                codigo = Manager.codigo,
                ModoTest = Manager.ModoClase,
                Estrellas = Manager.StarsCounter,
                CF = Manager.CF,
                CO = Manager.CO,
                CLT = Manager.CLT,
                CLF = Manager.CLF,
                LP = Manager.LP,
                RG = Manager.RG,
                FL = Manager.FL,
                CL = Manager.CL,
                VD = Manager.VD,
                LecturaPseudoP = Manager.LecturaPseudoP,
                SegmentSilabica = Manager.SegmentSilabica,
                SilabaInicia = Manager.SilabaInicial,
                SilabaFinal = Manager.SilabaFinal,
                SonidoInicial = Manager.SonidoInicial,
                SonidoFinal = Manager.SonidoFinal,
                SintesisFonemica = Manager.SintesisFonemica,
                VelDenObjetos = Manager.VelDenObjetos,
                VelDenColores = Manager.VelDenColores,
                VelDenNumeros = Manager.VelDenNumeros
            };
            // This local hides the jsonString field, so the field keeps its value.
            string jsonString = JsonUtility.ToJson(datosUsuario);

            // The file's presence is what checkLogin and the resume panel look for on the next
            // start.
            File.WriteAllText(Application.persistentDataPath + "/ABCEDETIUserSavedData.json", jsonString);
        }
        
    }

    /// <summary>
    /// A saved user file means an existing session. Offline it opens the main menu without
    /// checking; online it stays signed in only for a researcher on "zentavel", or a non-researcher
    /// on "gartator", and otherwise logs out.
    /// </summary>
    public void checkLogin()
    {

        // Only used in the resume check at the end of this method.
        var info = new DirectoryInfo(Path.Combine(Application.persistentDataPath + "/TemporalFiles"));
        if (File.Exists(Application.persistentDataPath + "/ABCEDETIUserSavedData.json"))
        {
            UserSavedData data =
                JsonUtility.FromJson<UserSavedData>(
                    File.ReadAllText(Application.persistentDataPath + "/ABCEDETIUserSavedData.json"));
            loginUserName = data.userSavedUser;
            CurrentUserTxT.text = data.userSavedUser;
            // An empty token is used when no token was ever stored.
            idToken = PlayerPrefs.HasKey(SaveKeys.TokenKey) ? PlayerPrefs.GetString(SaveKeys.TokenKey) : "";

            if (DeviceHasNoInternetConnection())
            {
                mainMenuGameObject.SetActive(true);
                loginScreen.SetActive(false);
            }
            else
            {
                // The callback runs after the request completes, after this method has returned.
                // The resume check below therefore runs first.
                StartCoroutine(_webRequestManager.CheckIfUserIsAResearcher(loginUserName, (result) =>
                {
                    // The platform is read when the response arrives, not when the check starts.
                    var platform = PlayerPrefs.HasKey(SaveKeys.PlatformKey) ? PlayerPrefs.GetString(SaveKeys.PlatformKey) : "";
                    if (result == UnityWebRequest.Result.Success)
                    {
                        if (platform == "zentavel")
                        {
                            mainMenuGameObject.SetActive(true);
                            loginScreen.SetActive(false);
                            return;
                        }

                        CloseSession();
                    }
                    else
                    {
                        if (platform == "gartator")
                        {
                            mainMenuGameObject.SetActive(true);
                            loginScreen.SetActive(false);
                            return;
                        }

                        CloseSession();
                    }
                }));
            }
            
            

        }
        else
        {
            // Without a user file there is no session, so the login screen is shown.
            loginScreen.SetActive(true);
        }

        // A TemporalFiles folder means a test can be resumed. Its data is read from the user file,
        // so without that file (the session was closed) nothing is offered.
        if (info.Exists && File.Exists(Application.persistentDataPath + "/ABCEDETIUserSavedData.json"))
        {
            
            ReanudarGO.SetActive(true);
            UserSavedData rData = JsonUtility.FromJson<UserSavedData>(File.ReadAllText(Application.persistentDataPath + "/ABCEDETIUserSavedData.json"));
            ReanudarAlumnoCodigo.text = rData.codigo;
            ReanudarAlumnoTipoTest.text = rData.ModoTest;
            

        }
        else if (!info.Exists)
        {
            
            ReanudarGO.SetActive(false);
        }

        

    }

    public void DeleteUserData()
    {
        if (File.Exists(Application.persistentDataPath + "/ABCEDETIUserSavedData.json"))
        {
            File.Delete(Application.persistentDataPath + "/ABCEDETIUserSavedData.json");
        }
    }

    public void ReanudarTest()
    {
        // Assumes the user file exists. File.ReadAllText throws if it was deleted.
        UserSavedData data =
    JsonUtility.FromJson<UserSavedData>(
        File.ReadAllText(Application.persistentDataPath + "/ABCEDETIUserSavedData.json"));

        // ModoClase is set before the switch below, which chooses the course from it.
        Manager.ModoClase = data.ModoTest;
        Manager.StarsCounter = data.Estrellas;
        // The star label is refreshed by hand because only the counter was restored.
        Manager.StarsCounterText.text = "" + Manager.StarsCounter;
        Manager.CF = data.CF;
        Manager.CO = data.CO;
        Manager.CLT = data.CLT;
        Manager.CLF = data.CLF;
        Manager.LP = data.LP;
        Manager.RG = data.RG;
        Manager.FL = data.FL;
        Manager.CL = data.CL;
        Manager.VD = data.VD;
        Manager.LecturaPseudoP = data.LecturaPseudoP;
        Manager.SegmentSilabica = data.SegmentSilabica;
        Manager.SilabaInicial = data.SilabaInicia;
        Manager.SilabaFinal = data.SilabaFinal;
        Manager.SonidoInicial = data.SonidoInicial;
        Manager.SonidoFinal = data.SonidoFinal;
        Manager.SintesisFonemica = data.SintesisFonemica;
        Manager.VelDenObjetos = data.VelDenObjetos;
        Manager.VelDenColores = data.VelDenColores;
        Manager.VelDenNumeros = data.VelDenNumeros;
        // Called after every saved score has been copied into Manager.
        Manager.LoadSessionTemporal();

        // A mode matching no case selects no course and skips ReanudarBotonesTest, but the map is
        // still opened.
        switch (Manager.ModoClase)
        {
            case "Pre-Kinder":
                SelectScript.CursoPreKinder();
                SelectScript.ReanudarBotonesTest();
                break;
            case "Kinder":
                SelectScript.CursoKinder();
                SelectScript.ReanudarBotonesTest();
                break;
            case "Primero Básico":
                SelectScript.CursoPrimero();
                SelectScript.ReanudarBotonesTest();
                break;
            case "Segundo Básico":
                SelectScript.CursoSegundo();
                SelectScript.ReanudarBotonesTest();
                break;
            case "Tercero Básico":
                SelectScript.CursoTercero();
                SelectScript.ReanudarBotonesTest();
                break;
            case "Cuarto Básico":
                SelectScript.CursoCuarto();
                SelectScript.ReanudarBotonesTest();
                break;
            case "Personalizada":
                SelectScript.SelectAll();
                SelectScript.ReanudarBotonesTest();
                break;


        }
        mainMenuGameObject.SetActive(false);
        Manager.MapaGO.SetActive(true);
        Manager.CheckUploadTest();
    }

    public void CloseSession()
    {
        // The keys are set to empty strings rather than removed. HasKey stays true, and checkLogin
        // reads an empty token and platform.
        PlayerPrefs.SetString(SaveKeys.PlatformKey, string.Empty);
        PlayerPrefs.SetString(SaveKeys.TokenKey, string.Empty);
        PlayerPrefs.SetString(SaveKeys.UserNameKey, string.Empty);
        // Deleting the user file sends the next start to the login screen and hides the resume
        // offer.
        if (File.Exists(Application.persistentDataPath + "/ABCEDETIUserSavedData.json"))
        {
            File.Delete(Application.persistentDataPath + "/ABCEDETIUserSavedData.json");
        }
        mainMenuGameObject.SetActive(false);
        loginScreen.SetActive(true);
    }

    public void QuitApp()
    {
        Application.Quit();
    }

    

    /// <summary>
    /// No files are removed here. When the folder exists, this only sets uploadResult and hides the
    /// sync button.
    /// </summary>
    public void DeleteDirectoryUpload()
    {
        var info = new DirectoryInfo(Path.Combine(Application.persistentDataPath + "/FilesToUpload"));

        if (info.Exists)
        {
            uploadResult = "SINCRONIZADO";
            botonSincronizar.SetActive(false);
            
        }
    }

    public void checkCamposObligatorios()
    {
        // Both evaluation buttons are enabled in either branch. Only the screen shown and the
        // popup depend on the required fields.
        if (Manager.codigoDone && Manager.NameDone)
        {
            Manager.screenMapa.SetActive(true);
            Manager.screenFormulario.SetActive(false);
            Manager.evaluacionCursoBTN.enabled = true;
            Manager.evaluacionPersonalizadaBTN.enabled = true;
        }


        // Either required field still missing keeps the form open and shows the required-fields
        // popup.
        if (!Manager.codigoDone || !Manager.NameDone)
        {
            Manager.popUpCamposObligatorios.SetActive(true);
            Manager.screenMapa.SetActive(false);
            Manager.screenFormulario.SetActive(true);
            Manager.evaluacionCursoBTN.enabled = true;
            Manager.evaluacionPersonalizadaBTN.enabled = true;
        }
    }

    private bool DeviceHasNoInternetConnection()
    {
        // Only NotReachable counts as offline. Any other reachability value lets a request start.
        return Application.internetReachability == NetworkReachability.NotReachable;
    }
}
