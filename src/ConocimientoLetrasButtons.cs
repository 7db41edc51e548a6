using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One yes/no button; it is paired with OtroBoton, the opposite answer to the same question, and
/// both lock when either is tapped.
/// </summary>
public class ConocimientoLetrasButtons : MonoBehaviour
{

    public ConocimientoLetras ManagerActividad;
    public bool respondido;
    public ConocimientoLetrasButtons OtroBoton;
    /// <summary>
    /// Must be exactly "sonido" or "nombre"; any other value still counts as an answer but records
    /// no result.
    /// </summary>
    public string TipoRespuesta;
    public Button ThisBoton;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void RegistrarRespuestaActividad() //when the player touches the correct button for the letter
	{
        // respondido is shared with the paired button, so each question is counted only once.
        if(!respondido)
        {
            if (TipoRespuesta == "sonido")
            {
                ManagerActividad.puntajeSonidos += 1;
                ManagerActividad.PuntajeDescontadoSonidos -= 1;
                ManagerActividad.Manager.listaRespuestas.binding[0].ListaRespuestasConocimientoNombreSonidos[ManagerActividad.LetraActual].sonidoCorrecto = "1"; //guarda los datos de si la respuesta del sonido es correcta
                // The letter is stored together with the result, so every answered slot records
                // which letter it was.
                ManagerActividad.Manager.listaRespuestas.binding[0].ListaRespuestasConocimientoNombreSonidos[ManagerActividad.LetraActual].Letra =  ManagerActividad.Letras[ManagerActividad.LetraActual];  //guarda el nombre de la letra
            } else if (TipoRespuesta == "nombre")
            {
                ManagerActividad.puntajeNombres += 1;
                ManagerActividad.PuntajeDescontadoNombres -= 1;
                ManagerActividad.Manager.listaRespuestas.binding[0].ListaRespuestasConocimientoNombreSonidos[ManagerActividad.LetraActual].nombreCorrecto = "1"; //guarda los datos de si la respuesta del nombre es correcta
                ManagerActividad.Manager.listaRespuestas.binding[0].ListaRespuestasConocimientoNombreSonidos[ManagerActividad.LetraActual].Letra = ManagerActividad.Letras[ManagerActividad.LetraActual]; //guarda el nombre de la letra
                
            }
            respondido = true;
            // Locks the pair so the opposite answer to the same question cannot also be counted.
            OtroBoton.respondido = true;
            ManagerActividad.numRespuestas += 1;//aumenta las respuestas que ha selecionado, llegando a 2 pasa a la siguiente letra
            ManagerActividad.audioCambiarLetra();
            // Read after audioCambiarLetra has made the confirmation clip current.
            ManagerActividad.TiempoEsperado = ManagerActividad.audioManager.currentAudio.clip.length; //obtiene el tiempo en segundos del audio actual 
            if (ManagerActividad.numRespuestas == 2)
            {
#pragma warning disable 618
                // The extra half second after the confirmation clip gives a short pause before the
                // letter changes.
                tareas.Nueva(ManagerActividad.TiempoEsperado + 0.5f, ManagerActividad.SiguienteLetra);
#pragma warning restore 618
            }
            ThisBoton.image.sprite = ThisBoton.spriteState.pressedSprite; //al jugador picar aparece el boton presionado para que sepa visualmente que respondio
            ThisBoton.interactable = false;
            OtroBoton.ThisBoton.interactable = false;



        }

	}

	public void RegistrarRespuestaIncorrecta()  //when the player touches the incorrect letter
	{

        if(!respondido)
        {
            if (TipoRespuesta == "sonido")
            {
                ManagerActividad.PuntajeDescontadoSonidos -= 1;
                ManagerActividad.Manager.listaRespuestas.binding[0].ListaRespuestasConocimientoNombreSonidos[ManagerActividad.LetraActual].Letra = ManagerActividad.Letras[ManagerActividad.LetraActual];
                ManagerActividad.Manager.listaRespuestas.binding[0].ListaRespuestasConocimientoNombreSonidos[ManagerActividad.LetraActual].sonidoCorrecto = "0";
            }
            else if (TipoRespuesta == "nombre")
            {
                ManagerActividad.PuntajeDescontadoNombres -= 1;
                ManagerActividad.Manager.listaRespuestas.binding[0].ListaRespuestasConocimientoNombreSonidos[ManagerActividad.LetraActual].Letra = ManagerActividad.Letras[ManagerActividad.LetraActual];
                ManagerActividad.Manager.listaRespuestas.binding[0].ListaRespuestasConocimientoNombreSonidos[ManagerActividad.LetraActual].nombreCorrecto = "0";
            }
            respondido = true;
            OtroBoton.respondido = true;
            ManagerActividad.numRespuestas += 1;
            ManagerActividad.audioCambiarLetra();
            ManagerActividad.TiempoEsperado = ManagerActividad.audioManager.currentAudio.clip.length;
            if (ManagerActividad.numRespuestas == 2)
            {

#pragma warning disable 618
                tareas.Nueva(ManagerActividad.TiempoEsperado + 0.5f, ManagerActividad.SiguienteLetra);
#pragma warning restore 618
            }
            // Each wrong answer also adds to the shared error count in the manager.
            ManagerActividad.RegistrarErrorLetras();
            ThisBoton.image.sprite = ThisBoton.spriteState.pressedSprite;

            ThisBoton.interactable = false;
            OtroBoton.ThisBoton.interactable = false;
           
             
          
             
        }
            

    }


	public void RegistrarRespuestaEjemploCorrecto() //when the player touches the correct button for the letter in the example
    {
        if (!respondido)
        {
			respondido = true;
			OtroBoton.respondido = true;
			// Counts down from 2; two correct practice answers bring it to 0, which SalirEjemplo
			// treats as passing.
			ManagerActividad.numCorrecto -= 1; //el numero de respuestas correctas se le resta 1 para que luego llegue a 0, lo necesario para dar ok
			ManagerActividad.numRespuestasEJ += 1;
			ManagerActividad.audioCambiarLetra();
			ThisBoton.image.sprite = ThisBoton.spriteState.pressedSprite;
			ThisBoton.interactable = false;
			OtroBoton.ThisBoton.interactable = false;
		}

	}

	public void RegistrarRespuestaEjemploIncorrecto()  //when the player touches the incorrect button for the letter in the example
	{
        if (!respondido)
        {
			respondido = true;
			OtroBoton.respondido = true;
			ManagerActividad.numIncorrecto -= 1; //el numero de respuestas incorrectas se le resta 1, si baja de 2 el jugador cometio un error en el ejemplo
			ManagerActividad.numRespuestasEJ += 1;
			ManagerActividad.audioCambiarLetra();
			ThisBoton.image.sprite = ThisBoton.spriteState.pressedSprite;
			ThisBoton.interactable = false;
			OtroBoton.ThisBoton.interactable = false;
		}

	}
}
