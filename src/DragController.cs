using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Remembers the piece dragged last, so that Draggable moves only that one when two pieces overlap.
/// Each piece's begin-drag event calls OnBeginDrag.
/// </summary>
public class DragController : MonoBehaviour
{
    public Draggable LastDragged;

    public void OnBeginDrag(BaseEventData data)
    {
        LastDragged = ((PointerEventData)data).pointerDrag.GetComponent<Draggable>();
    }
}
