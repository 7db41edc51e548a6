using System.Collections.Generic;
using UnityEngine;

using System;

public class taskManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // At most one due task runs per frame. The break is required because removing from the
        // list while enumerating would invalidate the foreach enumerator. Other due tasks wait for
        // later frames.
        foreach(tareas.tarea oTarea in tareas.listaTareas)
        {
            if(Time.time > oTarea.momentoInicio)
            {
                oTarea.accion();
                tareas.listaTareas.Remove(oTarea);
                break;
            }
        }
    }

    
}

public static class tareas
{
    //estructura de datos de una tarea
    public class tarea
    {
        public float momentoInicio; //inicio de la tarea en segundos
        public Action accion; //codigo a ejecutar
    }

    //Lista que guarda las tareas a realizar
    public static List<tarea> listaTareas = new List<tarea>();

    //Método que agrega una tarea a la lista
    public static void Nueva(float tiempo, System.Action action)
    {
        //crear la nueva tarea
        tarea nuevaTarea = new tarea
        {
            momentoInicio = Time.time + tiempo,
            accion = action
        };

        //añadir la tarea a la lista
        listaTareas.Add(nuevaTarea);
    }

}
