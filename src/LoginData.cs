/*
 * Serializable holder for email, password and device name strings.
 */
using System;

[Serializable]
public class LoginData
{
    public string email;
    public string password;
    public string device_name;
}
