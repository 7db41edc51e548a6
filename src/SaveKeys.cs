/*
 * Holds fixed string keys for the platform, token and user name entries.
 */
using UnityEngine;

public static class SaveKeys
{
    public const string PlatformKey = "platform";

    public const string TokenKey = "token";

    public const string UserNameKey = "username";
}
