/*
 * Moves a UI element with the pointer while ManagerActividad.DragEnabled is true.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragAndDropUIElements : MonoBehaviour
{
    public Transform startPosition;
    [SerializeField]private Canvas canvas;

    public FluidezDragDrop ManagerActividad;

    // Start is called before the first frame update
    void Start()
    {

    }

    public void DragHandler(BaseEventData data)
    {
        if (ManagerActividad.DragEnabled)
        {
            PointerEventData pointerData = (PointerEventData)data;

            Vector2 position;

            // The screen position becomes a point local to the canvas rectangle, seen through the
            // canvas camera. TransformPoint then turns it into a world position so the element
            // follows the pointer.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(
            (RectTransform)canvas.transform,
            pointerData.position,
            canvas.worldCamera,
            out position);

            transform.position = canvas.transform.TransformPoint(position);

        }
        
    }
}
