using UnityEngine;
using TMPro;

using UnityEngine.UI;
/// <summary>
/// Gates the main menu behind the consent toggle, and shows the terms or privacy text in one shared
/// scrolling panel.
/// </summary>
public class GartatorConsentController : MonoBehaviour
{
    #region Variables
    [SerializeField]
    private Toggle _acceptToggle; // is consent given
    [SerializeField]
    private TextMeshProUGUI _warningText;
    [TextArea(2, 5), Space]
    [SerializeField]
    private string _errorMsg;

    [Space, SerializeField] //screen panel visualizations 
    private GameObject _scrollableInfoPanel;
    [SerializeField]
    private GameObject _termsOfServicesText;
    [SerializeField]
    private GameObject _privacyPolicyText;

    [Space, SerializeField]
    private GameObject _mainMenu; // to open the main menu

    #region private references
    private ScrollRect _scrollRect;
    #endregion
    #endregion
    #region Unity messages
    private void Awake()
    {
        // Looked up once, inactive objects included: the panel stays hidden until
        // OpenScrollablePanel shows it.
        _scrollRect = _scrollableInfoPanel.GetComponentInChildren<ScrollRect>(true);
    }

    #endregion

    #region Methods
    /// <summary>
    /// Checks if the user has consented to Gartator Escucha and opens the main menu depending on the answer
    /// </summary>
    public void CheckConsentAnswer()
    {
        if (_acceptToggle.isOn)
        {
            // The menu is opened before this object deactivates itself. Once inactive, it handles
            // no more consent checks.
            _mainMenu.SetActive(true);
            gameObject.SetActive(false);
        }
        else // if not accepted, warning is shown
        {
            // The warning stays until it is replaced. Accepting later does not clear it.
            _warningText.text = _errorMsg;
        }
    }

    /// <summary>
    /// Opens a scrollable panel to show terms of services or privacy policy
    /// </summary>
    /// <param name="id">Whether terms of services or privacy policy is shown</param>
    public void OpenScrollablePanel(int id)
    {
        _scrollableInfoPanel.SetActive(true); //show panel
        // A vertical normalized position of 1 is the top of the scroll range.
        _scrollRect.verticalNormalizedPosition = 1f; // Reset the ScrollRect position before the canvas refreshes
        // Ids other than 0 and 1 show the panel with no text. Opening one text does not hide the
        // other, so CloseScrollablePanel is needed between opens.
        switch (id) // terms of services
        {
            case (0):
                _termsOfServicesText.SetActive(true);
                break;
            case (1): // privacy policy
                _privacyPolicyText.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Closes any scrollable panel
    /// </summary>
    public void CloseScrollablePanel()
    {
        // Both texts are hidden, so the next open shows only the one requested.
        _privacyPolicyText.SetActive(false);
        _termsOfServicesText.SetActive(false);
        _scrollableInfoPanel.SetActive(false);
    }
    #endregion
}
