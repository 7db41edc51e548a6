/*
 * Handles a click on one answer alternative of the reading comprehension activity. While
 * CLTScript.Responder is true, it stores in the current question's record whether the answer was
 * right and which alternative was chosen. It then updates the scores, plays the confirmation clip
 * and hands SiguientePregunta to tareas with that clip's length as the wait.
 */
using UnityEngine;

public class ComprensionLectoraTextoButtons : MonoBehaviour
{

	public ComprensionLectoraTexto CLTScript;
	public bool correcto;

	public string nombreAlternativa;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

	public void escogerAlternativa()
	{
		// Responder is set false by the first answer, so later clicks on any alternative sharing
		// this CLTScript do nothing while it stays false.
		if (CLTScript.Responder == true)
		{
			if(correcto == true)
			{
				CLTScript.Manager.listaRespuestas.binding[0].ListaRespuestasComprensionLectoraTexto[CLTScript.PreguntaActual].respuestaCorrecta = "1";
				CLTScript.Manager.listaRespuestas.binding[0].ListaRespuestasComprensionLectoraTexto[CLTScript.PreguntaActual].alternativaMarcada = nombreAlternativa;
				CLTScript.PuntajeRespuestas += 1;
				// Every answer lowers PuntajeDescontado, and only a correct one raises
				// PuntajeRespuestas; for example, 3 right out of 5 answers gives PuntajeRespuestas
				// +3 and PuntajeDescontado -5.
				CLTScript.PuntajeDescontado -= 1;
				CLTScript.Responder = false;
				CLTScript.audioManager.isPlaying = false;
				CLTScript.audioManager.currentAudio.Stop();
				CLTScript.audioManager.isPlaying = true;
				CLTScript.audioManager.currentAudio = CLTScript.audioConfirmar;
				CLTScript.audioManager.currentAudio.Play();
				CLTScript.TiempoEsperado = CLTScript.audioManager.currentAudio.clip.length;
				CLTScript.DisableNextQuestion();


#pragma warning disable 618
				tareas.Nueva(CLTScript.TiempoEsperado, CLTScript.SiguientePregunta);
#pragma warning restore 618

			}
			if(correcto == false)
			{
				CLTScript.Manager.listaRespuestas.binding[0].ListaRespuestasComprensionLectoraTexto[CLTScript.PreguntaActual].respuestaCorrecta = "0";
				CLTScript.Manager.listaRespuestas.binding[0].ListaRespuestasComprensionLectoraTexto[CLTScript.PreguntaActual].alternativaMarcada = nombreAlternativa;
				CLTScript.PuntajeDescontado -= 1;
				CLTScript.Responder = false;
				CLTScript.audioManager.isPlaying = false;
				CLTScript.audioManager.currentAudio.Stop();
				CLTScript.audioManager.isPlaying = true;
				CLTScript.audioManager.currentAudio = CLTScript.audioConfirmar;
				CLTScript.audioManager.currentAudio.Play();
				CLTScript.TiempoEsperado = CLTScript.audioManager.currentAudio.clip.length;
				CLTScript.DisableNextQuestion();


#pragma warning disable 618
				tareas.Nueva(CLTScript.TiempoEsperado, CLTScript.SiguientePregunta);
#pragma warning restore 618

			}
		}
	}
}
