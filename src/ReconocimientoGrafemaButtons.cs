/*
 * Sits on each answer button, finds the activity by tag in Start and, when clicked, marks the
 * activity as answered and records whether this option is right. AlternativaSeleccionada acts only
 * in question mode and also saves nombreLetra for the current question, while AlternativaEjemplo
 * acts only in example mode and sets ejemploCorrecto.
 */
using UnityEngine;

public class ReconocimientoGrafemaButtons : MonoBehaviour
{

    public ReconocimientoGrafema ManagerActividad;

    /// <summary>
    /// Set per button; this single flag decides what correcta or ejemploCorrecto becomes.
    /// </summary>
    public bool Correcta;

    public string nombreLetra;

    void Start()
    {
        ManagerActividad = GameObject.FindGameObjectWithTag("ReconocimientoGrafema").GetComponent<ReconocimientoGrafema>();
    }
    void Update()
    {
    }

    public void AlternativaSeleccionada() //Sirve para almacenar la alternativa del botón en la actividad y en las variables generales.
    {
        if (!ManagerActividad.inEjemplo)
        {
            ManagerActividad.respondido = true;
            if (Correcta)
            {
                ManagerActividad.correcta = true;
                // Both branches store the same letter; only the correctness flag differs, and
                // Respuesta later writes the result at this same PreguntaActual index.
                ManagerActividad.Manager.listaRespuestas.binding[0].ListaRespuestasReconocimientoGrafema[ManagerActividad.PreguntaActual].LetraSeleccionada = nombreLetra;
            }
            else if (!Correcta)
            {
                ManagerActividad.correcta = false;
                ManagerActividad.Manager.listaRespuestas.binding[0].ListaRespuestasReconocimientoGrafema[ManagerActividad.PreguntaActual].LetraSeleccionada = nombreLetra;
            }
        }
    }

    
    public void AlternativaEjemplo() //Guarda la respuesta de ejemplo.
    {
        if (ManagerActividad.inEjemplo)
        {
            ManagerActividad.respondido = true;
            if (Correcta)
            {
                ManagerActividad.ejemploCorrecto = true;
            }
            else if (!Correcta)
            {
                ManagerActividad.ejemploCorrecto = false;
            }
        }
    }
}
