using UnityEngine;

/// <summary>
/// Empty component with no behavior of its own.
/// </summary>
public class DragAndDropforFluidez : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
