using TMPro;

using UnityEngine;

[RequireComponent(typeof(TextMeshProUGUI))] // automatically grab a TextMeshProUGUI component
/// <summary>
/// Updates the text in a TMP component with the current version of the application (package).
/// </summary>
public class VersionAnnouncer : MonoBehaviour
{
    private TextMeshProUGUI _versionText;

    private void Start()
    {
        _versionText = GetComponent<TextMeshProUGUI>();
        // Application.version is the version set in the player settings, so 1.2.0 shows as
        // "v1.2.0".
        _versionText.text = "v" + Application.version; // Sets the version text
    }
}
