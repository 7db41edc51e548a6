/*
 * Handles a draggable piece's trigger contacts. When it is the piece DragController last dragged
 * and touches another Draggable, it pushes itself by the overlap. For the "Animales", "Persona"
 * and "Comida" tags it records the trigger's position in _moveDestination and a lowercase label in
 * collidedInfo. Leaving one of those triggers clears the label. Start caches the collider and
 * DragController that the trigger code uses.
 */
using UnityEngine;

public class Draggable : MonoBehaviour
{
    public Transform uiDraggable;
    public bool isDragging;
    public Vector3 LastPosition;
    private Collider2D _collider;
    private DragController _dragController;
    public string collidedInfo;
    private Vector3? _moveDestination;
    
    
    // Start is called before the first frame update
    void Start()
    {
        _collider = GetComponent<Collider2D>();
        // Takes the first DragController in the scene. The trigger code dereferences LastDragged
        // on it, so one must exist.
        _dragController = FindObjectOfType<DragController>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Only the piece being dragged moves. The other piece of the pair keeps its place.
        if (other.GetComponent<Draggable>() != null && _dragController.LastDragged.gameObject == gameObject)
        {
            ColliderDistance2D colliderDistance = other.Distance(_collider);
            // The offset is the separation normal scaled by the signed distance. For example,
            // normal (1, 0) with distance -0.5 gives (-0.5, 0, 0).
            Vector3 distance = new Vector3(colliderDistance.normal.x, colliderDistance.normal.y) *colliderDistance.distance;
            // Moves the piece by the offset from where it is.
            transform.position += distance;
        }

        // These checks are independent ifs. A trigger with one of the tags overwrites whatever an
        // earlier contact stored.
        if (other.CompareTag("Animales"))
        {
            _moveDestination = other.transform.position;
            collidedInfo = "animales";
            Debug.Log("COLLIDED ANIMALES");
        }

        if (other.CompareTag("Persona"))
        {
            _moveDestination = other.transform.position;
            Debug.Log("COLLIDED PERSONAS");
            collidedInfo = "persona";
        }

        if (other.CompareTag("Comida"))
        {
            _moveDestination = other.transform.position;
            Debug.Log("COLLIDED COMIDA");
            collidedInfo = "comida";
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Animales"))
        {
            // On exit the trigger's position is still written to _moveDestination. Only
            // collidedInfo is reset.
            _moveDestination = other.transform.position;
            collidedInfo = "";
            Debug.Log("SALIENDO ANIMALES");
        }

        if (other.CompareTag("Persona"))
        {
            _moveDestination = other.transform.position;
            Debug.Log("SALIENDO PERSONAS");
            collidedInfo = "";
        }

        if (other.CompareTag("Comida"))
        {
            _moveDestination = other.transform.position;
            Debug.Log("SALIENDO COMIDA");
            collidedInfo = "";
        }
    }
}
