/*
 * Reacts to a dragged piece entering and leaving tagged trigger areas. For the three chest tags it
 * swaps the chest at index 0, 1 or 2 in ScriptFluidez.Cofres for its open version in
 * CofresAbiertos, and swaps it back on exit. A "Trampa" trigger turns dragging off, sends the
 * piece back to StartPosition and gives EnableDrag to tareas.Nueva. LastCollision carries the
 * latest tag from the trigger callbacks to onDrop, which checks the answer only over a chest.
 */
using UnityEngine;

public class CollisionerSize : MonoBehaviour
{

    public FluidezDragDrop ScriptFluidez;
    public Collider2D Collider;
    /// <summary>
    /// Holds the tag of the last trigger entered. Any trigger exit clears it, whatever that
    /// trigger's tag.
    /// </summary>
    public string LastCollision;

    public Transform StartPosition;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // The tag is stored before the switch, so a "Trampa" or unmatched tag also replaces any
        // chest tag held here.
        LastCollision = collision.tag;

        Debug.Log("Trigger");

        switch (collision.tag)
        {
            case "Animales":
                ScriptFluidez.Cofres[0].enabled = false;
                ScriptFluidez.CofresAbiertos[0].SetActive(true);
                break;
            case "Comida":
                ScriptFluidez.Cofres[1].enabled = false;
                ScriptFluidez.CofresAbiertos[1].SetActive(true);
                break;
            case "Persona":
                ScriptFluidez.Cofres[2].enabled = false;
                ScriptFluidez.CofresAbiertos[2].SetActive(true);
                break;            
            case "Trampa":
                ScriptFluidez.DragEnabled = false;
                transform.position = StartPosition.position;
                // EnableDrag and 0.3f are handed to tareas.Nueva, and drag is turned back on only
                // through that call.
                tareas.Nueva(0.3f, EnableDrag);
                break;
            default:
                break;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        // This is cleared for every exit, including exits from triggers the switch ignores.
        LastCollision = "";

        Debug.Log("No Trigger");

        switch (collision.tag)
        {
            case "Animales":
                ScriptFluidez.Cofres[0].enabled = true;
                ScriptFluidez.CofresAbiertos[0].SetActive(false);
                break;
            case "Comida":
                ScriptFluidez.Cofres[1].enabled = true;
                ScriptFluidez.CofresAbiertos[1].SetActive(false);
                break;
            case "Persona":
                ScriptFluidez.Cofres[2].enabled = true;
                ScriptFluidez.CofresAbiertos[2].SetActive(false);
                break;
            default:
                break;
        }
    }

    public void onDrop()
    {
        // The piece always goes back to StartPosition. The answer is checked only if the last
        // trigger was one of the three chests.
        transform.position = StartPosition.position;
        if (LastCollision == "Animales" || LastCollision == "Comida" || LastCollision == "Persona")
        {
            ScriptFluidez.checkAnswer();
            LastCollision = "";
        }
        
    }

    public void EnableDrag()
    {
        ScriptFluidez.DragEnabled = true;
        // This clears the whole tareas.listaTareas list, not only the entry added for the trap.
        tareas.listaTareas.Clear();
    }
}
