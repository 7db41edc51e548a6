/*
 * Each time the object is enabled, fills the attached TextMeshPro text with the signed-in user
 * name and corrector label taken from PlayerPrefs; with no stored user name, the text is left
 * unchanged.
 */
using UnityEngine;
using TMPro;

[RequireComponent(typeof(TextMeshProUGUI))]
public class SetUsername : MonoBehaviour
{
    private TextMeshProUGUI _usernameText;

    private void Awake()
    {
        _usernameText = this.GetComponent<TextMeshProUGUI>();
    }
    private void OnEnable()
    {
        if (PlayerPrefs.HasKey(SaveKeys.UserNameKey))
        {
            // Any stored platform other than "zentavel" shows the Gartator label, including a
            // missing key.
            string researcherPlatform = PlayerPrefs.GetString(SaveKeys.PlatformKey) == "zentavel" ? "TestCorrector" : "Gartator Corrector";
            _usernameText.text = "Sesión iniciada como: " + PlayerPrefs.GetString(SaveKeys.UserNameKey) + "\n" + researcherPlatform;
        }
        
    }
}
