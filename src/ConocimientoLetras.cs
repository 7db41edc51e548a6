/*
 * Runs the letter knowledge activity, showing twelve letters one at a time, each answered once for
 * its name and once for its sound. ConocimientoLetrasButtons handles the answers and updates the
 * scores, numRespuestas and the per-letter records. A practice example comes first: SalirEjemplo
 * judges its two answers and clears inEjemplo when both are right. Two answers on a letter
 * schedule SiguienteLetra, which moves to the next letter and, after the last one, stores time and
 * scores in Manager, marks CL done and resets the activity through ReiniciarManager. EndItem
 * abandons a run and wipes its stored answers.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ConocimientoLetras : MonoBehaviour
{
    [Header("Manager")]
    public ManagerRespuestas Manager;
	public ReiniciarTestsScript ReiniciarManager;

	//Botones de Actividad

	public ConocimientoLetrasButtons BotonNomCorrecto;
	public ConocimientoLetrasButtons BotonNomIncorrecto;
	public ConocimientoLetrasButtons BotonSonCorrecto;
	public ConocimientoLetrasButtons BotonSonIncorrecto;


	//Letras
	[Header("Letras")]
	public TMP_Text LetrasTxT;
	/// <summary>
	/// Indexed by LetraActual from 0 to 11, so at least twelve entries are needed; the button
	/// script also copies Letras[LetraActual] into the answer record.
	/// </summary>
	public string[] Letras;
	/// <summary>
	/// Index of the letter on screen; SiguienteLetra moves it forward, and the button script uses
	/// it to pick which answer record to write.
	/// </summary>
	public int LetraActual;
	/// <summary>
	/// Counts answers on the current letter, one from the name pair and one from the sound pair;
	/// the answer that makes it 2 schedules SiguienteLetra, which sets it back to 0.
	/// </summary>
	public int numRespuestas = 0;

	/// <summary>
	/// Raised only on a correct answer of that type, while the PuntajeDescontado fields drop on
	/// every answer; for example, 9 correct sounds out of 12 give puntajeSonidos 9 and lower
	/// PuntajeDescontadoSonidos by 12.
	/// </summary>
	public int puntajeSonidos = 0;
    public int puntajeNombres = 0;

    public int PuntajeDescontadoSonidos;
    public int PuntajeDescontadoNombres;

	public int PuntajeSonidosFinal = 0;
	public int PuntajeNombresFinal = 0;



	//Otros

	[Header("Otros")]
	public GameObject MainMenu;
	public GameObject ActividadGO;
	public GameObject ManagerActividadGO;


	public StopwatchTest StopwatchScript;

	public GameObject botonAudioRetroalimentacion;

	public float ActivityTime;
	public string ActivityTimeString;


	public GameObject NombreSelectedGO;
	public GameObject SonidoSelectedGO;


    public GameObject ConfirmRestartGO;

	/// <summary>
	/// SiguienteLetra passes true when the activity is completed, and EndItem passes false when it
	/// is reset.
	/// </summary>
	private void SetScreenMapButtonAsFinish(bool isFinish)
	{
		ScreenMapButtonImage.sprite = isFinish ? ScreenMapFinishSprite : ScreenMapUnfinishSprite;
	}
	//UI del Ejemplo

	[Header("UI Ejemplos")]
	public bool inEjemplo;
	/// <summary>
	/// numRespuestasEJ counts example answers, while numCorrecto and numIncorrecto are set back to
	/// 2 and count down as correct and incorrect example buttons are pressed.
	/// </summary>
	public int numRespuestasEJ = 0;
	public int numCorrecto;
	public int numIncorrecto;
	public ConocimientoLetrasButtons BotonNomCorrectoEJ;
	public ConocimientoLetrasButtons BotonNomIncorrectoEJ;
	public ConocimientoLetrasButtons BotonSonCorrectoEJ;
	public ConocimientoLetrasButtons BotonSonIncorrectoEJ;

	/// <summary>
	/// The four live answer buttons, indexed 0 to 3 to clear respondido and restore their sprites;
	/// ButtonEJ holds the four example buttons the same way.
	/// </summary>
	public ConocimientoLetrasButtons[] BotonesActividad;

	public Button[] ButtonEJ;
	public Button[] ButtonActividad;


	//Textos de corrección

	public GameObject CorrecionTxT1;
	public GameObject CorrecionTxT2;

	/// <summary>
	/// Index 0 tints the buttons while the instruction plays and they are locked, and index 1 tints
	/// them once they are enabled.
	/// </summary>
	public Color[] ColorButtons;


	//Audios

	[Header("Audios")]

	public AudioLogic audioManager;

	public AudioSource audiosInstruccion;
	public AudioSource audioConfirmar;
	public AudioSource[] audiosCorreccion;
	public AudioSource audioEjemploNombre;
	public AudioSource audioEjemploSonido;
	public AudioSource[] audiosRetroalimentacionNombre;
	public AudioSource[] audiosRetroalimentacionSonido;

	public Button BotonInstruccion;

	/// <summary>
	/// Seconds to wait before a scheduled step, read from the length of the clip that was just
	/// started.
	/// </summary>
	public float TiempoEsperado;

	// Screen Mapa											
	[Header("Screen Mapa Button")]
	public Image ScreenMapButtonImage;
	public Sprite ScreenMapFinishSprite;
	public Sprite ScreenMapUnfinishSprite;







	//----------------- EJEMPLOS -----------------




	public void SalirEjemplo()                                  //Cuando el jugador salga de los ejemplos, revisa si ha cometido errores y se lo informa mediante un texto especifico
	{
		// Acts only once both example answers are in. Two correct answers take numCorrecto from 2
		// to 0 with numIncorrecto still 2, so this branch ends the example, locks the example and
		// instruction buttons, and plays correction clip 0 with CorrecionTxT1.
		if (numRespuestasEJ == 2)
		{
			if (numCorrecto == 0 && numIncorrecto == 2 )
			{
				numCorrecto = 2;
				numIncorrecto = 2;
				numRespuestasEJ = 0;
				inEjemplo = false;

				BotonInstruccion.interactable = false;
				ButtonEJ[0].interactable = false;
				ButtonEJ[1].interactable = false;
				ButtonEJ[2].interactable = false;
				ButtonEJ[3].interactable = false;

				audioManager.isPlaying = false;
				audioManager.currentAudio.Stop();
				audioManager.currentAudio = audiosCorreccion[0];
				audioManager.isPlaying = true;
				audioManager.currentAudio.Play();

				CorrecionTxT1.SetActive(true);



			}
			// Any wrong answer lands here: one right and one wrong leaves both counters at 1, and
			// two wrong leave numCorrecto 2 and numIncorrecto 0. inEjemplo stays true, the
			// counters go back to 2, and CorrecionTxT2 appears with correction clip 1 while the
			// feedback button is hidden.
			if (numIncorrecto == 0 || numIncorrecto == 1 )
			{
				if (numCorrecto == 1 || numCorrecto == 2)
				{
					numRespuestasEJ = 0;
					numCorrecto = 2;
					numIncorrecto = 2;
					CorrecionTxT2.SetActive(true);

					ButtonEJ[0].interactable = false;
					ButtonEJ[1].interactable = false;
					ButtonEJ[2].interactable = false;
					ButtonEJ[3].interactable = false;


					audioManager.isPlaying = false;
					audioManager.currentAudio.Stop();
					audioManager.currentAudio = audiosCorreccion[1];
					audioManager.isPlaying = true;
					audioManager.currentAudio.Play();
					BotonInstruccion.interactable = false;
					botonAudioRetroalimentacion.gameObject.SetActive(false);
					changeLetra();


				}
			}
		}
	}

	/// <summary>
	/// Only the example buttons are cleared here; the live buttons are cleared separately through
	/// BotonesActividad.
	/// </summary>
	public void SetRespondidoFalse()
	{
		BotonNomCorrectoEJ.respondido = false;
		BotonNomIncorrectoEJ.respondido = false;
		BotonSonCorrectoEJ.respondido = false;
		BotonSonIncorrectoEJ.respondido = false;
	}
	/// <summary>
	/// Called by the live wrong-answer handler in ConocimientoLetrasButtons, so Manager.errores
	/// grows by one for each wrong name or sound answer.
	/// </summary>
	public void RegistrarErrorLetras()
	{
		Manager.errores += 1;
	}

	public void SiguienteLetra() // Cuando el jugador confirma una letra permite que se avance a la siguiente letra y que se guarden los datos de la anterior
	{                             
		// Runs after the delay scheduled by the second answer on a letter, and only outside the
		// example.
		if (!inEjemplo &&numRespuestas == 2)                                       // Revisa si es que se esta realizando un ejemplo o no
		{
			// For letters 0 to 10 the next letter is shown, so after LetraActual 10 it becomes 11;
			// answering letter 11 leads to the branch below, which closes the activity.
			if (LetraActual <= 10)// Si no esta realizando el ejemplo y el jugador ya confirmo con ambos botones respuestas, pasa a la siguiente pregunta y guarda los datos
			{
				numRespuestas = 0;
				LetraActual += 1;
				BotonNomCorrecto.respondido = false;
				BotonNomIncorrecto.respondido = false;
				BotonSonCorrecto.respondido = false;
				BotonSonIncorrecto.respondido = false;
				EnableButtonActividad(); 
				changeLetra();
			}
			else if (LetraActual == 11) // Si la actividad llego al final, reinicia las preguntas y envia al jugador al menu de actividades
			{
				BotonesActividad[0].respondido = false;
				BotonesActividad[1].respondido = false;
				BotonesActividad[2].respondido = false;
				BotonesActividad[3].respondido = false;
				SetRespondidoFalse();
				EnableButtonActividad();
				MainMenu.SetActive(true);
				ActividadGO.SetActive(false);
				ManagerActividadGO.SetActive(false);

				// The stopwatch is stopped before its time is read; for example, 83.4567 seconds
				// become 83456.7 ms, stored as 83457 because F0 rounds to no decimals.
				StopwatchScript.StopStopwatch();

				ActivityTime = StopwatchScript.currentTime;
				float milisegundos = ActivityTime * 1000f;
				ActivityTimeString = milisegundos.ToString("F0");
				Manager.TestTotalTime += ActivityTime;
				Manager.UpdateTime();
				// Completing the activity adds one star and refreshes the star counter text.
				Manager.StarsCounter += 1;
				Manager.StarsCounterText.text = Manager.StarsCounter.ToString();
				StopwatchScript.currentTime = 0;
				Manager.listaRespuestas.binding[0].RegistroTiempoActividades.ConocimientoNombreSonidoTiempo = ActivityTimeString; // Guarda los datos del tiempo del jugador
				Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.ConocimientoNombreSonidoPuntaje = "Puntaje Sonidos =" + puntajeSonidos.ToString() + " Puntaje Nombres =" + puntajeNombres.ToString(); // guarda los datos del puntaje del jugador
				// Time and score are written into binding[0] before SaveSessionTemporal, and CL is
				// set true before CheckUploadTest and SaveDataLogin run.
				Manager.SaveSessionTemporal();
				Manager.CL = true; //actividad completada
				SetScreenMapButtonAsFinish(true);
				Manager.CheckUploadTest();
				Manager.LoginScript.SaveDataLogin();

	
				// ReiniciarManager resets the activity, and clearing tareas.listaTareas drops any
				// step still waiting.
				ReiniciarManager.ReiniciarConocimientoLetras();
				tareas.listaTareas.Clear(); //cancela cualquier función que esta ocurriendo en ese momento

			}
		}
	}

	public void changeLetra()  //Cambia la letra mostrada en pantalla
	{

		// Cases 0 to 11 all show Letras[LetraActual]; any other index leaves the text unchanged.
		switch (LetraActual)
		{
			case 0:
				{
					LetrasTxT.text = Letras[LetraActual];
					break;
				}
			case 1:
				{
					LetrasTxT.text = Letras[LetraActual];
					break;
				}
			case 2:
				{
					LetrasTxT.text = Letras[LetraActual];
					break;
				}
			case 3:
				{
					LetrasTxT.text = Letras[LetraActual];
					break;
				}
			case 4:
				{
					LetrasTxT.text = Letras[LetraActual];
					break;
				}
			case 5:
				{
					LetrasTxT.text = Letras[LetraActual];
					break;
				}
			case 6:
				{
					LetrasTxT.text = Letras[LetraActual];
					break;
				}
			case 7:
				{
					LetrasTxT.text = Letras[LetraActual];
					break;
				}
			case 8:
				{
					LetrasTxT.text = Letras[LetraActual];
					break;
				}
			case 9:
				{
					LetrasTxT.text = Letras[LetraActual];
					break;
				}
			case 10:
				{
					LetrasTxT.text = Letras[LetraActual];
					break;
				}
			case 11:
				{
					LetrasTxT.text = Letras[LetraActual];
					break;
				}


		}
	}



	// Reinicia la actividad y borra los datos parciales

	public void EndItem()
	{
		// Unlike the completion path, this also hides both correction texts and re-enables the
		// example buttons, and it records no time, stars or score.
		CorrecionTxT1.SetActive(false);
		CorrecionTxT2.SetActive(false);
		BotonesActividad[0].respondido = false;
		BotonesActividad[1].respondido = false;
		BotonesActividad[2].respondido = false;
		BotonesActividad[3].respondido = false;
		SetRespondidoFalse();
		EnableButtonActividad();
		EnableButtonEjemplo();
		MainMenu.SetActive(true);
		ActividadGO.SetActive(false);
		ManagerActividadGO.SetActive(false);
		StopwatchScript.StopStopwatch();
		StopwatchScript.currentTime = 0;
		// CL is cleared and the stored answers wiped before the session is saved, so the saved
		// state holds the activity as not done.
		Manager.CL = false;
		ErraseData();
		SetScreenMapButtonAsFinish(false);
		Manager.SaveSessionTemporal();
		Manager.CheckUploadTest();
		Manager.LoginScript.SaveDataLogin();

		ReiniciarManager.ReiniciarConocimientoLetras();
		tareas.listaTareas.Clear(); //cancela cualquier función que esta ocurriendo en ese momento


	}

	/// <summary>
	/// Blanks the stored time and every per-letter record in
	/// ListaRespuestasConocimientoNombreSonidos, and writes a zero score text.
	/// </summary>
	private void ErraseData()
	{
		Manager.listaRespuestas.binding[0].RegistroTiempoActividades.ConocimientoNombreSonidoTiempo = "";
		Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.ConocimientoNombreSonidoPuntaje = "Puntaje Sonido = 0 Puntaje Nombre = 0";
		foreach(itemConocimientoNombreoSonido itemCNS in Manager.listaRespuestas.binding[0].ListaRespuestasConocimientoNombreSonidos)
		{
			itemCNS.Letra = "";
			itemCNS.nombreCorrecto = "";
			itemCNS.sonidoCorrecto = "";
		}
	}




	//Audios


	public void onClickBotonInstruccion() //Activa el audio de instrucción del test
	{
		// Clip changes in this class use one order: mark isPlaying false, stop the current clip,
		// swap currentAudio, mark isPlaying true and play, so the previous clip is stopped before
		// the next starts.
		audioManager.isPlaying = false; //Checkeo que no hayan otros audios sonando
		audioManager.currentAudio.Stop();
		audioManager.currentAudio = audiosInstruccion;
		audioManager.isPlaying = true;
		audiosInstruccion.Play();
		Debug.Log("PLAYED INSTRUCCION");
	}



	public void onClickBotonRetroalimentacion()  //Luego de que el jugador esco confimar, reproduce el audio del nombre de la letra
	{
		// During the example one fixed name clip plays and the method returns; in the live run the
		// clip comes from audiosRetroalimentacionNombre at LetraActual.
		if (inEjemplo) //Revisa si se esta realizando el ejemplo o el test
		{
			audioManager.isPlaying = false;
			audioManager.currentAudio.Stop();
			audioManager.isPlaying = true;
			audioManager.currentAudio = audioEjemploNombre;
			audioManager.currentAudio.Play();
			return;
		} if (!inEjemplo) // Si el jugador ya comenzo el test, reproducira el audio de retroalimentacion correspondiente a la letra mostrada
		{
			audioManager.isPlaying = false;
			audioManager.currentAudio.Stop();
			// Cases 0 to 11 all pick the clip at LetraActual; for any other index no case matches,
			// so the clip just stopped is played again with isPlaying left false.
			switch (LetraActual)
			{
				case 0:
					{
						audioManager.isPlaying = true;
						audioManager.currentAudio = audiosRetroalimentacionNombre[LetraActual];
						break;
					}
				case 1:
					{
						audioManager.isPlaying = true;
						audioManager.currentAudio = audiosRetroalimentacionNombre[LetraActual];
						break;
					}
				case 2:
					{
						audioManager.isPlaying = true;
						audioManager.currentAudio = audiosRetroalimentacionNombre[LetraActual];
						break;
					}
				case 3:
					{
						audioManager.isPlaying = true;
						audioManager.currentAudio = audiosRetroalimentacionNombre[LetraActual];
						break;
					}
				case 4:
					{
						audioManager.isPlaying = true;
						audioManager.currentAudio = audiosRetroalimentacionNombre[LetraActual];
						break;
					}
				case 5:
					{
						audioManager.isPlaying = true;
						audioManager.currentAudio = audiosRetroalimentacionNombre[LetraActual];
						break;
					}
				case 6:
					{
						audioManager.isPlaying = true;
						audioManager.currentAudio = audiosRetroalimentacionNombre[LetraActual];
						break;
					}
				case 7:
					{
						audioManager.isPlaying = true;
						audioManager.currentAudio = audiosRetroalimentacionNombre[LetraActual];
						break;
					}
				case 8:
					{
						audioManager.isPlaying = true;
						audioManager.currentAudio = audiosRetroalimentacionNombre[LetraActual];
						break;
					}
				case 9:
					{
						audioManager.isPlaying = true;
						audioManager.currentAudio = audiosRetroalimentacionNombre[LetraActual];
						break;
					}
				case 10:
					{
						audioManager.isPlaying = true;
						audioManager.currentAudio = audiosRetroalimentacionNombre[LetraActual];
						break;
					}
				case 11:
					{
						audioManager.isPlaying = true;
						audioManager.currentAudio = audiosRetroalimentacionNombre[LetraActual];
						break;
					}
			}
			audioManager.currentAudio.Play();
		}
	}


	/// <summary>
	/// Same flow as the name feedback, using audioEjemploSonido and audiosRetroalimentacionSonido
	/// instead.
	/// </summary>
	public void onClickBotonRetroalimentacionSonido()   //Luego de que el jugador esco confimar, reproduce el audio del sonido de la letra
	{
		if (inEjemplo)
		{
			audioManager.isPlaying = false;
			audioManager.currentAudio.Stop();
			audioManager.isPlaying = true;
			audioManager.currentAudio = audioEjemploSonido;
			audioManager.currentAudio.Play();
			return;
		} if (!inEjemplo)
		{
			audioManager.isPlaying = false;
			audioManager.currentAudio.Stop();
			switch (LetraActual)
			{
				case 0:
					{
						audioManager.isPlaying = true;
						audioManager.currentAudio = audiosRetroalimentacionSonido[LetraActual];
						break;
					}
				case 1:
					{
						audioManager.isPlaying = true;
						audioManager.currentAudio = audiosRetroalimentacionSonido[LetraActual];
						break;
					}
				case 2:
					{
						audioManager.isPlaying = true;
						audioManager.currentAudio = audiosRetroalimentacionSonido[LetraActual];
						break;
					}
				case 3:
					{
						audioManager.isPlaying = true;
						audioManager.currentAudio = audiosRetroalimentacionSonido[LetraActual];
						break;
					}
				case 4:
					{
						audioManager.isPlaying = true;
						audioManager.currentAudio = audiosRetroalimentacionSonido[LetraActual];
						break;
					}
				case 5:
					{
						audioManager.isPlaying = true;
						audioManager.currentAudio = audiosRetroalimentacionSonido[LetraActual];
						break;
					}
				case 6:
					{
						audioManager.isPlaying = true;
						audioManager.currentAudio = audiosRetroalimentacionSonido[LetraActual];
						break;
					}
				case 7:
					{
						audioManager.isPlaying = true;
						audioManager.currentAudio = audiosRetroalimentacionSonido[LetraActual];
						break;
					}
				case 8:
					{
						audioManager.isPlaying = true;
						audioManager.currentAudio = audiosRetroalimentacionSonido[LetraActual];
						break;
					}
				case 9:
					{
						audioManager.isPlaying = true;
						audioManager.currentAudio = audiosRetroalimentacionSonido[LetraActual];
						break;
					}
				case 10:
					{
						audioManager.isPlaying = true;
						audioManager.currentAudio = audiosRetroalimentacionSonido[LetraActual];
						break;
					}
				case 11:
					{
						audioManager.isPlaying = true;
						audioManager.currentAudio = audiosRetroalimentacionSonido[LetraActual];
						break;
					}
			}
			audioManager.currentAudio.Play();
		}
	}

	/// <summary>
	/// Stops the current clip without choosing another one.
	/// </summary>
	public void audioStop() 
	{
		audioManager.isPlaying = false;
		audioManager.currentAudio.Stop();
	}


	//Funciones en el momento de iniciar un ejemplo

	public void startItem()
	{
		// Prepares the example: the instruction plays while the four example buttons and the
		// instruction button are locked and tinted with ColorButtons[0].
		Manager.LoginScript.SaveDataLogin();
		onClickBotonInstruccion();
		ButtonEJ[0].interactable = false;
		ButtonEJ[1].interactable = false;
		ButtonEJ[2].interactable = false;
		ButtonEJ[3].interactable = false;
		BotonInstruccion.interactable = false;

		ButtonEJ[0].image.color = ColorButtons[0];
		ButtonEJ[1].image.color = ColorButtons[0];
		ButtonEJ[2].image.color = ColorButtons[0];
		ButtonEJ[3].image.color = ColorButtons[0];
		BotonInstruccion.image.color = ColorButtons[0];

		// onClickBotonInstruccion has just made the instruction clip current, so the wait before
		// enableButtons is its full length; reading it before that call would time the previous
		// clip.
		TiempoEsperado = audioManager.currentAudio.clip.length;
		tareas.Nueva(TiempoEsperado, enableButtons);
	}


	// Luego de terminar el audio de instrucción, permite que el jugador pueda tocar los botones del ejemplo
	public void enableButtons()
	{
		ButtonEJ[0].interactable = true;
		ButtonEJ[1].interactable = true;
		ButtonEJ[2].interactable = true;
		ButtonEJ[3].interactable = true;
		BotonInstruccion.interactable = true;

		ButtonEJ[0].image.color = ColorButtons[1];
		ButtonEJ[1].image.color = ColorButtons[1];
		ButtonEJ[2].image.color = ColorButtons[1];
		ButtonEJ[3].image.color = ColorButtons[1];
		BotonInstruccion.image.color = ColorButtons[1];
		// Dropping all pending tasks here also removes any other step queued while the instruction
		// played.
		tareas.listaTareas.Clear(); //limpia las tareas pendientes

	}

	/// <summary>
	/// Called by every answer button, which then reads this clip's length to time the move to the
	/// next letter.
	/// </summary>
	public void audioCambiarLetra()  //Reproduce el audio de confirmación
	{
		audioManager.isPlaying = false;
		audioManager.currentAudio.Stop();
		audioManager.currentAudio = audioConfirmar;
		audioManager.isPlaying = true;
		audioManager.currentAudio.Play();
	}

	/// <summary>
	/// Unlocks the four live buttons and puts back their highlighted sprite, undoing the pressed
	/// sprite and locked state set by ConocimientoLetrasButtons when they were answered.
	/// </summary>
	public void EnableButtonActividad()
	{
		BotonesActividad[0].ThisBoton.interactable = true;
		BotonesActividad[1].ThisBoton.interactable = true;
		BotonesActividad[2].ThisBoton.interactable = true;
		BotonesActividad[3].ThisBoton.interactable = true;
		BotonesActividad[0].ThisBoton.image.sprite = BotonesActividad[0].ThisBoton.spriteState.highlightedSprite;
		BotonesActividad[1].ThisBoton.image.sprite = BotonesActividad[1].ThisBoton.spriteState.highlightedSprite;
		BotonesActividad[2].ThisBoton.image.sprite = BotonesActividad[2].ThisBoton.spriteState.highlightedSprite;
		BotonesActividad[3].ThisBoton.image.sprite = BotonesActividad[3].ThisBoton.spriteState.highlightedSprite;
	}
	/// <summary>
	/// Does the same for the four example buttons; EndItem calls it along with
	/// EnableButtonActividad.
	/// </summary>
	public void EnableButtonEjemplo() 
	{
		ButtonEJ[0].interactable = true;
		ButtonEJ[1].interactable = true;
		ButtonEJ[2].interactable = true;
		ButtonEJ[3].interactable = true;
		ButtonEJ[0].image.sprite = ButtonEJ[0].spriteState.highlightedSprite;
		ButtonEJ[1].image.sprite = ButtonEJ[1].spriteState.highlightedSprite;
		ButtonEJ[2].image.sprite = ButtonEJ[2].spriteState.highlightedSprite;
		ButtonEJ[3].image.sprite = ButtonEJ[3].spriteState.highlightedSprite;

	}

    /// <summary>
    /// Outside demo mode, an unfinished activity opens at once, while a completed one (CL true)
    /// shows ConfirmRestartGO instead; in demo mode the activity always opens.
    /// </summary>
    public void confirmRestartItem()
    {
		if(Manager.inDemo == false)
        {
			if(!Manager.CL)
            {
				MainMenu.SetActive(false);
				ActividadGO.SetActive(true);
				ManagerActividadGO.SetActive(true);
			}
			else if (Manager.CL)
            {
				ConfirmRestartGO.SetActive(true);
			}
        }else if (Manager.inDemo == true)
        {
			MainMenu.SetActive(false);
			ActividadGO.SetActive(true);
			ManagerActividadGO.SetActive(true);
		}
    }
}
