using UnityEngine;

public class TestPersonalizadoButtons : MonoBehaviour
{
    public ManagerRespuestas Manager;
    public int cursoForManager;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// curso comes from the inspector, one value per button. It is written before
    /// setTestPersonalizado, which sets only the mode label.
    /// </summary>
    public void setCursoPersonalizado()
    {
        Manager.listaRespuestas.binding[0].curso = cursoForManager;
        Manager.readyToStart = true;
        Manager.LoginScript.SelectScript.setTestPersonalizado();
    }
}
