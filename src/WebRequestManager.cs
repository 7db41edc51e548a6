/*
 * Sends the researcher login requests and maps stored platform names to sync URLs.
 * StartLoginWebRequest posts the email and test ID to the researcher endpoint and uses the result
 * to pick a base URL. RequestTokenAndUser then posts the credentials for a token and, on success,
 * fetches the user with that token as a bearer header. The caller's callback receives a
 * RequestedInformation holding the last request, the email, the token or "fail", and the platform
 * name that GetSyncUrlByPlatform later maps back to a URL.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using System.Text;

public class WebRequestManager : MonoBehaviour
{
    [SerializeField]
    private int _abcdetiTestID = 12;

    [HeaderAttribute("Researcher Authentication Url")]
    [Space]
    [SerializeField]
    private string _researcherAUTH_url = "https://staging.platform-a.example/api/v1/researcher";

    [HeaderAttribute("Zentavel base URL")]
    [Space]
    [SerializeField]
    private string _zentavelUrl = "https://staging.platform-a.example";
    [HeaderAttribute("Gartator base URL")]
    [Space]
    [SerializeField]
    private string _gartatorUrl = "https://platform-b.example";
    [HeaderAttribute("Url's Endpoints")]
    [Space]
    [SerializeField]
    private string _requestToken_Endpoint = "/api/v1/sanctum/token";
    [SerializeField]
    private string _getUser_Endpoint = "/api/v1/user";
    [SerializeField]
    private string _syncData_Endpoint = "/api/v1/app/sync";


    /// <summary>
    /// Passes only the transport-level result to the callback, without reading the response body or
    /// status code, and disposes the request after the callback returns.
    /// </summary>
    public IEnumerator CheckIfUserIsAResearcher(string email, System.Action<UnityWebRequest.Result> callback)
    {
        ResearcherRequestData researcherRequestData = CreateResearcherRequestData(email);
        UnityWebRequest postRequest = CreateRequest(_researcherAUTH_url, RequestType.POST, researcherRequestData);
        AttachHeader(postRequest, "Content-Type", "application/json");
        yield return postRequest.SendWebRequest();

        callback.Invoke(postRequest.result);
        postRequest.Dispose();
    }

    /// <summary>
    /// A successful researcher check routes login to the Zentavel base URL; any other result,
    /// including a network error, routes it to Gartator.
    /// </summary>
    public IEnumerator StartLoginWebRequest(string email, string password, string deviceName, System.Action<RequestedInformation> callback)
    {
        ResearcherRequestData researcherRequestData = CreateResearcherRequestData(email);
        UnityWebRequest postRequest = CreateRequest(_researcherAUTH_url, RequestType.POST, researcherRequestData);
        AttachHeader(postRequest, "Content-Type", "application/json");
        yield return postRequest.SendWebRequest();

        //Will request a token based off the owner of the email
        if (postRequest.result == UnityWebRequest.Result.Success)
        {
            // The token coroutine is started rather than yielded, so this coroutine disposes its
            // own request and ends while the token flow is still running.
            StartCoroutine(RequestTokenAndUser(email, password, deviceName, _zentavelUrl + _requestToken_Endpoint, _zentavelUrl + _getUser_Endpoint, callback));
        }
        else
        {
            StartCoroutine(RequestTokenAndUser(email, password, deviceName, _gartatorUrl + _requestToken_Endpoint, _gartatorUrl + _getUser_Endpoint, callback));
        }
        postRequest.Dispose();
    }
    private IEnumerator RequestTokenAndUser(string email, string password, string deviceName, string requestTokenUrl, string getUserUrl, System.Action<RequestedInformation> callback)
    {
        RequestTokenData requestTokenData = CreateRequestTokenData(email, password, deviceName);
        UnityWebRequest postTokenRequest = CreateRequest(requestTokenUrl, RequestType.POST, requestTokenData);
        AttachHeader(postTokenRequest, "Content-Type", "application/json");

        yield return postTokenRequest.SendWebRequest();

        // For some reason the request fails
        if (postTokenRequest.result != UnityWebRequest.Result.Success || postTokenRequest.responseCode != 200)
        {
            // The platform is inferred by comparing against the Zentavel user URL; any other URL
            // maps to "gartator".
            string researcherPlatform = getUserUrl == _zentavelUrl + _getUser_Endpoint ? "zentavel" : "gartator";
            RequestedInformation invalidCredentialsResponse = new RequestedInformation(postTokenRequest, email, "fail", researcherPlatform);
            callback.Invoke(invalidCredentialsResponse);
            yield break;
        }

        // The whole response body is taken as the token as-is, without any JSON parsing.
        string token = postTokenRequest.downloadHandler.text;
        postTokenRequest.Dispose();

        // If the request went correctly, then it looks for the name of the user who's email was introduced
        UnityWebRequest getUserRequest = CreateRequest(getUserUrl, RequestType.GET);
        AttachHeader(getUserRequest, "Authorization", "Bearer " + token);
        yield return getUserRequest.SendWebRequest();

        string platformToSave = getUserUrl == _zentavelUrl + _getUser_Endpoint ? "zentavel" : "gartator";
        RequestedInformation info = new RequestedInformation(getUserRequest, email, token, platformToSave);
        callback.Invoke(info);
    }

    /// <summary>
    /// The HTTP method is the RequestType member's name as text, e.g. POST; given data, the body is
    /// its JsonUtility serialization encoded as UTF-8, and a buffer download handler is attached so
    /// the response can be read as text.
    /// </summary>
    private UnityWebRequest CreateRequest(string path, RequestType type = RequestType.GET, object data = null)
    {
        var request = new UnityWebRequest(path, type.ToString());

        if (data != null)
        {
            byte[] bodyRaw = Encoding.UTF8.GetBytes(JsonUtility.ToJson(data));
            request.uploadHandler = new UploadHandlerRaw(bodyRaw);
        }

        request.downloadHandler = new DownloadHandlerBuffer();
        return request;
    }
    private void AttachHeader(UnityWebRequest request, string key, string value)
    {
        request.SetRequestHeader(key, value);
    }

    /// <summary>
    /// test_id comes from the serialized field, so it can be changed in the inspector without
    /// changing code.
    /// </summary>
    private ResearcherRequestData CreateResearcherRequestData(string email)
    {
        ResearcherRequestData request = new ResearcherRequestData
        {
            email = email,
            test_id = _abcdetiTestID
        };
        return request;
    }

    private RequestTokenData CreateRequestTokenData(string email, string password, string deviceName)
    {
        RequestTokenData request = new RequestTokenData
        {
            email = email,
            password = password,
            device_name = deviceName
        };
        return request;
    }


    /// <summary>
    /// Matches the lowercase names stored at login; any other value, null included, logs an error
    /// and returns an empty string.
    /// </summary>
    public string GetSyncUrlByPlatform(string platform)
    {
        if (platform == "zentavel")
        {
            return _zentavelUrl + _syncData_Endpoint;
        }
        else if (platform == "gartator")
        {
            return _gartatorUrl + _syncData_Endpoint;
        } 

        Debug.LogError("New Platform added but hasn't been set in WebRequestManager");
        return string.Empty;
    }
}

// Used to authenticate researcher based on their email. This is what should be sent
[System.Serializable]
public class ResearcherRequestData
{
    public string email;
    public int test_id;
}

// Used to request a token based on the researcher's email and password
[System.Serializable]
public class RequestTokenData
{
    public string email;
    public string password;
    public string device_name;
}

/// <summary>
/// JsonUtility maps JSON keys to these field names, so renaming a field changes which key it reads.
/// </summary>
[System.Serializable]
public class ServerResponse
{
    public int id;
    public string name;
    public string profile_photo_url;
}

/// <summary>
/// token holds either the bearer token or "fail", and request is the last request made, which is
/// either the token request or the user lookup.
/// </summary>
[System.Serializable]
public class RequestedInformation
{
    public UnityWebRequest request;
    public string email;
    public string token;
    public string platform;

    public RequestedInformation(UnityWebRequest request, string email, string token, string platform)
    {
        this.request = request;
        this.email = email;
        this.token = token;
        this.platform = platform;
    }
}

[System.Serializable]
public class SyncServerResponse
{
    public string success;
}
