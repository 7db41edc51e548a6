/// <summary>
/// Enumerates three HTTP request methods as values: GET, POST and PUT.
/// </summary>
public enum RequestType
{
    GET,
    POST,
    PUT
}
