using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using TMPro;

/// <summary>
/// Turns clicks on TMP link tags into an index: 0 for an id containing "Terms", 1 for one
/// containing "Privacy". Other links raise nothing.
/// </summary>
public class LinkHandlerForTMPText : MonoBehaviour, IPointerClickHandler
{
    private TMP_Text _tmpText;
    private Canvas _canvasToCheck;
    private Camera _cameraToUse;

    public UnityEvent<int> OnLinkClicked;

    private void Awake()
    {
        _tmpText = GetComponent<TMP_Text>();
        _canvasToCheck = GetComponentInParent<Canvas>();
        _cameraToUse = Camera.main; // by default, we'll use the main camera if required (screen space canvas not using cam, etc.)

        // A Canvas must exist in a parent. Overlay canvases need a null camera for the hit test;
        // other modes use the canvas's worldCamera.
        if (_canvasToCheck.renderMode != RenderMode.ScreenSpaceOverlay) // if the canvas is not in screen space overlay, we need to get the camera
        {
            _cameraToUse = _canvasToCheck.worldCamera; // get the camera from the canvas
        }
        else
        {
            _cameraToUse = null; // if the canvas is in screen space overlay, we don't need a camera at all
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Vector3 mousePos = new Vector3(eventData.position.x, eventData.position.y, 0);
        // Returns -1 when the click misses every link.
        int linkIndex = TMP_TextUtilities.FindIntersectingLink(_tmpText, mousePos, _cameraToUse);

        if (linkIndex != -1)
        {
            TMP_LinkInfo linkInfo = _tmpText.textInfo.linkInfo[linkIndex];
            string linkId = linkInfo.GetLinkID();

            // Contains is case sensitive and "Terms" is checked first, so an id holding both words
            // yields 0.
            if (linkId.Contains("Terms"))
            {
                OnLinkClicked?.Invoke(0);
            }
            else if (linkId.Contains("Privacy"))
            {
                OnLinkClicked?.Invoke(1);
            }
        }
    }
}
