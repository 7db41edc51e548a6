/*
 * These serializable classes hold one student's test record: identity fields, plus a test whose
 * binding array holds item entries. Each item carries one answer array per activity and a record
 * each for times and scores. ReiniciarTestsScript is a MonoBehaviour that takes that record and
 * the activities back to their starting state. ReiniciarRegistroRespuestas blanks the answers kept
 * in Manager.listaRespuestas.binding[0]. Each Reiniciar method for an activity shows that
 * activity's intro object (its PrePantalla), hides that activity's other objects, and puts its
 * manager's counters, scores and timers back to their starting values. Each activity method
 * touches only its own activity's fields, so these methods do not depend on one another's order.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;

/// <summary>
/// [Serializable] lets Unity serialize the public fields of this record. The constructor fills
/// every field from its arguments.
/// </summary>
[Serializable]
public class DatatoSave
{
    /// <summary>
    /// Header only groups the following fields under a label in the Unity Inspector. It has no
    /// effect at runtime.
    /// </summary>
    [Header("Datos Alumno")]
    public string code;
    public string name;
    public string date;
    public string device;
    [Header("Datos Prueba")]
    public test assesment;
    /// <summary>
    /// The constructor always overwrites this default with test_idS.
    /// </summary>
    public int test_id = 12;



    /// <summary>
    /// assesment stores the reference to respuestasSesion, not a copy, because test is a class.
    /// Later changes to that test object therefore show through this record.
    /// </summary>
    public DatatoSave(string codeS, string nameS, string dateS, int test_idS, string deviceS, test respuestasSesion)
    {
        // Writes the device string to the Unity console before any field is set.
        Debug.Log(deviceS);
        this.code = codeS;
        this.name = nameS;
        this.date = dateS;
        this.test_id = test_idS;
        this.device = deviceS;
        this.assesment = respuestasSesion;
    }
}


/// <summary>
/// Wraps the item array so the whole set serializes as one object. The reset code in this file
/// reads and writes only binding[0], so that element must exist.
/// </summary>
[Serializable]
public class test{

    public item[] binding;
}


/// <summary>
/// One session's data: three descriptive fields, one answer array per activity, and one record each
/// for times and scores. The reset blanks these entries in place instead of replacing the arrays,
/// so each array keeps its length.
/// </summary>
[Serializable]
public class item{
    /// <summary>
    /// These two strings start empty. curso is an int and starts at 0.
    /// </summary>
    public string fechaNacimiento = "";
    public string colegio = "";
    public int curso;

    public itemConocimientoNombreoSonido[] ListaRespuestasConocimientoNombreSonidos;
    public itemReconocimientoGrafema[] ListaRespuestasReconocimientoGrafema;
    public itemSegmentacionSilabica[] ListaRespuestasSegmentacionSilabica;
    public itemSilabaInicial[] ListaRespuestasSilabaInicial;
    public itemSilabaFinal[] ListaRespuestasSilabaFinal;
    public itemSonidoInicial[] ListaRespuestasSonidoInicial;
    public itemSonidoFinal[] ListaRespuestasSonidoFinal;
    public itemSintesisFonemica[] ListaRespuestasSintesisFonemica;
    public itemComprensionLectoraFrases[] ListaRespuestasComprensionLectoraFrases;
    public itemComprensionLectoraTexto[] ListaRespuestasComprensionLectoraTexto;
    public itemComprensionOral[] ListaRespuestasComprensionOral;
    /// <summary>
    /// This array is typed itemFluidez, even though its name uses EficaciaLectora like the matching
    /// time and score fields.
    /// </summary>
    public itemFluidez[] ListaRespuestasItemEficaciaLectora;
    /// <summary>
    /// Both records are reached through binding[0] during the reset, so neither may be null when
    /// ReiniciarRegistroRespuestas runs.
    /// </summary>
    public tiemposActividades RegistroTiempoActividades;
    public puntajesActividades RegistroPuntajeActividades;

}


/// <summary>
/// The reset clears the three strings and leaves item untouched, so each entry keeps its number.
/// </summary>
[Serializable]
public class itemConocimientoNombreoSonido{
    public int item;
    public string Letra;
    public string nombreCorrecto;
    public string sonidoCorrecto;
}

/// <summary>
/// The reset clears both strings and keeps item.
/// </summary>
[Serializable]
public class itemReconocimientoGrafema{
    public int item;
    public string LetraSeleccionada;
    public string respuestaCorrecta;
}

/// <summary>
/// contadorSilabas is a string here, while SSManager.contadorSilabas is reset to the int 0.
/// </summary>
[Serializable]
public class itemSegmentacionSilabica{
    public int item;
    public string contadorSilabas;
    public string respuestaCorrecta;
}

/// <summary>
/// The four classes from here to itemSintesisFonemica share the same shape. The reset clears
/// alternativaMarcada and respuestaCorrecta in each and keeps item.
/// </summary>
[Serializable]
public class itemSilabaInicial{
    public int item;
    public string alternativaMarcada;
    public string respuestaCorrecta;
}

[Serializable]
public class itemSilabaFinal{
    public int item;
    public string alternativaMarcada;
    public string respuestaCorrecta;
}

[Serializable]
public class itemSonidoInicial{
    public int item;
    public string alternativaMarcada;
    public string respuestaCorrecta;
}

[Serializable]
public class itemSonidoFinal{
    public int item;
    public string alternativaMarcada;
    public string respuestaCorrecta;
}

[Serializable]
public class itemSintesisFonemica{
    public int item;
    public string alternativaMarcada;
    public string respuestaCorrecta;
}

/// <summary>
/// The reset clears alternativaMarcada and respuestaCorrecta. It keeps item and tipoPregunta, in
/// this class and in the two after it.
/// </summary>
[Serializable]
public class itemComprensionLectoraFrases{
    public int item;
    public string alternativaMarcada;
    public string tipoPregunta;
    public string respuestaCorrecta;
}

[Serializable]
public class itemComprensionLectoraTexto{
    public int item;
    public string alternativaMarcada;
    public string tipoPregunta;
    public string respuestaCorrecta;
}

[Serializable]
public class itemComprensionOral{
    public int item;
    public string alternativaMarcada;
    public string tipoPregunta;
    public string respuestaCorrecta;
}

/// <summary>
/// The reset clears palabra, respuestaCorrecta and tiempoRespuesta. It keeps item, tipoDeSilaba and
/// dificultasSilabica.
/// </summary>
[Serializable]
public class itemFluidez{
    public int item;
    public string palabra;
    public string respuestaCorrecta;
    public string tiempoRespuesta;
    public string tipoDeSilaba;
    public string dificultasSilabica;
}

/// <summary>
/// Every time here is a string, and ReiniciarRegistroRespuestas sets all eighteen fields to the
/// empty string.
/// </summary>
[Serializable]
public class tiemposActividades{
    public string TiempoFigurasVelocidadDeDenominacion;
    public string TiempoColoresVelocidadDeDenominacion;
    public string TiempoNumerosVelocidadDeDenominacion;
    public string ConocimientoNombreSonidoTiempo;
    public string ReconocimientoGrafemaTiempo;
    public string SegmentacionSilabicaTiempo;
    public string SilabaInicialTiempo;
    public string SilabaFinalTiempo;
    public string SonidoInicialTiempo;
    public string SonidoFinalTiempo;
    public string SintesisFonemicaTiempo;
    public string LecturaPalabrasTiempo;
    public string LecturaPseudopalabrasTiempo;
    public string ComprensionLectoraFrasesTiempo;
    public string ComprensionLectoraTextosTiempoPreguntas;
    public string ComprensionLectoraTextosTiempoTexto;
    public string ComprensionOralTiempo;
    public string EficaciaLectoraTiempo;


}

/// <summary>
/// Every field is an int except ConocimientoNombreSonidoPuntaje. That one is a string holding two
/// scores as text. The reset sets every int to 0 and writes that string as text.
/// </summary>
[Serializable]
public class puntajesActividades{
    public int ErroresFigurasVelocidadDeDenominacion;
    public int ErroresColoresVelocidadDeDenominacion;
    public int ErroresNumerosVelocidadDeDenominacion;
    public string ConocimientoNombreSonidoPuntaje;
    public int ReconocimientoGrafemaPuntaje;
    public int SegmentacionSilabicaPuntaje;
    public int SilabaInicialPuntaje;
    public int SilabaFinalPuntaje;
    public int SonidoInicialPuntaje;
    public int SonidoFinalPuntaje;
    public int SintesisFonemicaPuntaje;
    public int LecturaPalabrasPuntaje;
    public int LecturaPalabrasRespuestasIncorrectas;
    public int LecturaPseudopalabrasPuntaje;
    public int LecturaPseudopalabrasRespuestasIncorrectas;
    public int ComprensionLectoraFrasesPuntaje;
    public int ComprensionLectoraTextoErroresLectura;
    public int ComprensionLectoraTextoPuntajePreguntas;
    public int ComprensionOralPuntaje;
    public int EficaciaLectoraPuntaje;
    public int EficaciaLectoraCantidadPalabrasRespondidas;

}


/// <summary>
/// Holds Inspector references for each activity: its manager component, its intro object and an
/// array of objects to hide. The reset methods reach into those managers' public fields directly.
/// Each DesactivarGO array must have at least as many entries as the highest index its method uses,
/// or the reset throws partway through and leaves the screen half reset.
/// </summary>
public class ReiniciarTestsScript : MonoBehaviour
{
    /// <summary>
    /// ReiniciarRegistroRespuestas reads listaRespuestas.binding[0] from this manager. Every answer
    /// array there must be non-null, because foreach over a null array throws, while an empty array
    /// is simply skipped.
    /// </summary>
    public ManagerRespuestas Manager;

    //Variables para acceso a scripts de tests

    //Velocidad de Denominación
    [Header("Velocidad de Denominacion")]
    public VelocidadDenominacion VDManager;
    /// <summary>
    /// The Velocidad de Denominacion reset uses named objects instead of an array. It shows
    /// VDPrePantalla and hides the other six objects listed here.
    /// </summary>
    public GameObject VDPrePantalla;
    public GameObject VDBotones;
    public GameObject VDImgEj;
    public GameObject VDEj2;
    public GameObject VDImgAct;
    public GameObject VDMarco;
    public GameObject VDMenuvolver;

    //Conocimiento de las letras
    [Header("Conocimiento de las Letras")]
    public ConocimientoLetras CLManager;
    public GameObject CLPrePantalla;
    /// <summary>
    /// ReiniciarConocimientoLetras uses indices 0 to 10, so this array needs at least eleven
    /// entries. Index 10 is switched on, not off.
    /// </summary>
    public GameObject[] CLDesactivarGO;

    //Reconocimiento del Grafema
    [Header("Reconocimiento del Grafema")]
    public ReconocimientoGrafema RCGManager;
    public GameObject RCGPrePantalla;
    /// <summary>
    /// Indices 0 to 4 are hidden on reset, so five entries are needed.
    /// </summary>
    public GameObject[] RCGDesactivarGO;

    //Lectura Palabras
    [Header("Lectura Palabras")]
    public LecturaPalabras LPManager;
    public GameObject LPPrePantalla;
    /// <summary>
    /// Indices 0 to 4 are hidden on reset, so five entries are needed.
    /// </summary>
    public GameObject[] LPDesactivarGO;

    //Lectura Pseudopalabras
    [Header("Lectura Pseudopalabras")]
    public LecturaPseudopalabras LPPManager;
    public GameObject LPPPrePantalla;
    /// <summary>
    /// Indices 0 to 4 are hidden on reset, so five entries are needed.
    /// </summary>
    public GameObject[] LPPDesactivarGO;

    //Comprensión Lectora de Frases
    [Header("Comprension Lectora de Frases")]
    public ComprensionLectoraFrases CLFManager;
    /// <summary>
    /// Only the first three entries of imagenesFondo are touched on reset.
    /// </summary>
    public ComprensionLectoraFrasesButtons CLFButtons;
    public GameObject CLFPrePantalla;
    /// <summary>
    /// Indices 0 to 4 are hidden on reset, so five entries are needed.
    /// </summary>
    public GameObject[] CLFDesactivarGO;

    //Comprensión Lectora de Texto
    [Header("Comprension Lectora de Texto")]
    public ComprensionLectoraTexto CLTManager;
    public GameObject CLTPrePantalla;
    /// <summary>
    /// Only indices 0 to 2 are hidden on reset, so three entries are needed.
    /// </summary>
    public GameObject[] CLTDesactivarGO;

    //Comprensión Oral
    [Header("Comprension Oral")]
    public FluidezNivelPalabraScript COManager;
    public GameObject COPrePantalla;
    /// <summary>
    /// Indices 0 to 5 are hidden on reset, so six entries are needed.
    /// </summary>
    public GameObject[] CODesactivarGO;

    //Fluidez
    [Header("Fluidez")]
    public FluidezDragDrop FLManager;
    public GameObject FLPrePantalla;
    /// <summary>
    /// Only indices 0 to 3 are hidden on reset, so four entries are needed.
    /// </summary>
    public GameObject[] FLDesactivarGO;

    //Segmentación Silábica
    [Header("Segmentacion Silabica")]
    public SegmentacionSilabica SSManager;
    public GameObject SSPrePantalla;
    /// <summary>
    /// Indices 0 to 5 are hidden on reset, so six entries are needed.
    /// </summary>
    public GameObject[] SSDesactivarGO;

    //Silaba Inicial
    [Header("Silaba Inicial")]
    public SilabaInicial SiIManager;
    public GameObject SiIPrePantalla;
    /// <summary>
    /// The four arrays for the syllable and sound activities that follow, this one included, are
    /// each hidden over indices 0 to 8, so each needs nine entries.
    /// </summary>
    public GameObject[] SiIDesactivarGO;

    //Silaba Final
    [Header("Silaba Final")]
    public SilabaFinal SiFManager;
    public GameObject SiFPrePantalla;
    public GameObject[] SiFDesactivarGO;

    //Sonido Inicial
    [Header("Sonido Inicial")]
    public SonidoInicial SoIManager;
    public GameObject SoIPrePantalla;
    public GameObject[] SoIDesactivarGO;

    //Sonido Final
    [Header("Sonido Final")]
    public SonidoFinal SoFManager;
    public GameObject SoFPrePantalla;
    public GameObject[] SoFDesactivarGO;

    //Sintesis Fonémica
    [Header("Sintesis Fonémica")]
    public SintesisFonemica SinFManager;
    public GameObject SinFPrePantalla;
    public GameObject[] SinFDesactivarGO;


    //Función para reiniciar registro de respuestas
    public void ReiniciarRegistroRespuestas()
    {
        // Entries are blanked in place, so every array keeps its length and each entry keeps its
        // item number. Only binding[0] is cleared; any later elements of binding are left as they
        // are.
        foreach( itemConocimientoNombreoSonido ItemActual in Manager.listaRespuestas.binding[0].ListaRespuestasConocimientoNombreSonidos){
            ItemActual.Letra = "";
            ItemActual.nombreCorrecto = "";
            ItemActual.sonidoCorrecto = "";
        }
        foreach( itemReconocimientoGrafema ItemActual in Manager.listaRespuestas.binding[0].ListaRespuestasReconocimientoGrafema){
            ItemActual.LetraSeleccionada ="";
            ItemActual.respuestaCorrecta = "";
        }
        foreach( itemSegmentacionSilabica ItemActual in Manager.listaRespuestas.binding[0].ListaRespuestasSegmentacionSilabica){
            ItemActual.contadorSilabas ="";
            ItemActual.respuestaCorrecta = "";
        }
        foreach( itemSilabaInicial ItemActual in Manager.listaRespuestas.binding[0].ListaRespuestasSilabaInicial){
            ItemActual.alternativaMarcada ="";
            ItemActual.respuestaCorrecta = "";
        }
        foreach( itemSilabaFinal ItemActual in Manager.listaRespuestas.binding[0].ListaRespuestasSilabaFinal){
            ItemActual.alternativaMarcada ="";
            ItemActual.respuestaCorrecta = "";
        }
        foreach( itemSonidoInicial ItemActual in Manager.listaRespuestas.binding[0].ListaRespuestasSonidoInicial){
            ItemActual.alternativaMarcada ="";
            ItemActual.respuestaCorrecta = "";
        }
        foreach( itemSonidoFinal ItemActual in Manager.listaRespuestas.binding[0].ListaRespuestasSonidoFinal){
            ItemActual.alternativaMarcada ="";
            ItemActual.respuestaCorrecta = "";
        }
        foreach( itemSintesisFonemica ItemActual in Manager.listaRespuestas.binding[0].ListaRespuestasSintesisFonemica){
            ItemActual.alternativaMarcada ="";
            ItemActual.respuestaCorrecta = "";
        }
        foreach( itemComprensionLectoraFrases ItemActual in Manager.listaRespuestas.binding[0].ListaRespuestasComprensionLectoraFrases){
            ItemActual.alternativaMarcada ="";
            ItemActual.respuestaCorrecta = "";
        }
        foreach( itemComprensionLectoraTexto ItemActual in Manager.listaRespuestas.binding[0].ListaRespuestasComprensionLectoraTexto){
            ItemActual.alternativaMarcada ="";
            ItemActual.respuestaCorrecta = "";
        }
        foreach( itemComprensionOral ItemActual in Manager.listaRespuestas.binding[0].ListaRespuestasComprensionOral){
            ItemActual.alternativaMarcada ="";
            ItemActual.respuestaCorrecta = "";
        }
        // Only palabra, respuestaCorrecta and tiempoRespuesta are cleared here. The syllable
        // fields stay as they are.
        foreach( itemFluidez ItemActual in Manager.listaRespuestas.binding[0].ListaRespuestasItemEficaciaLectora){
            ItemActual.palabra ="";
            ItemActual.respuestaCorrecta = "";
            ItemActual.tiempoRespuesta = "";
        }

        // All eighteen time fields go back to the empty string, the same value the answer strings
        // above get.
        Manager.listaRespuestas.binding[0].RegistroTiempoActividades.TiempoFigurasVelocidadDeDenominacion = "";
        Manager.listaRespuestas.binding[0].RegistroTiempoActividades.TiempoColoresVelocidadDeDenominacion = "";
        Manager.listaRespuestas.binding[0].RegistroTiempoActividades.TiempoNumerosVelocidadDeDenominacion = "";
        Manager.listaRespuestas.binding[0].RegistroTiempoActividades.ConocimientoNombreSonidoTiempo = "";
        Manager.listaRespuestas.binding[0].RegistroTiempoActividades.ReconocimientoGrafemaTiempo = "";
        Manager.listaRespuestas.binding[0].RegistroTiempoActividades.SegmentacionSilabicaTiempo = "";
        Manager.listaRespuestas.binding[0].RegistroTiempoActividades.SilabaInicialTiempo = "";
        Manager.listaRespuestas.binding[0].RegistroTiempoActividades.SilabaFinalTiempo = "";
        Manager.listaRespuestas.binding[0].RegistroTiempoActividades.SonidoInicialTiempo = "";
        Manager.listaRespuestas.binding[0].RegistroTiempoActividades.SonidoFinalTiempo = "";
        Manager.listaRespuestas.binding[0].RegistroTiempoActividades.SintesisFonemicaTiempo = "";
        Manager.listaRespuestas.binding[0].RegistroTiempoActividades.LecturaPalabrasTiempo = "";
        Manager.listaRespuestas.binding[0].RegistroTiempoActividades.LecturaPseudopalabrasTiempo = "";
        Manager.listaRespuestas.binding[0].RegistroTiempoActividades.ComprensionLectoraFrasesTiempo = "";
        Manager.listaRespuestas.binding[0].RegistroTiempoActividades.ComprensionLectoraTextosTiempoPreguntas = "";
        Manager.listaRespuestas.binding[0].RegistroTiempoActividades.ComprensionLectoraTextosTiempoTexto = "";
        Manager.listaRespuestas.binding[0].RegistroTiempoActividades.ComprensionOralTiempo = "";
        Manager.listaRespuestas.binding[0].RegistroTiempoActividades.EficaciaLectoraTiempo = "";
        
        // Every numeric score and error counter goes back to 0.
        Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.ErroresFigurasVelocidadDeDenominacion = 0;
        Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.ErroresColoresVelocidadDeDenominacion = 0;
        Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.ErroresNumerosVelocidadDeDenominacion = 0;
        // Unlike the other scores, this field is reset to a text with both counts at 0, not to an
        // empty string.
        Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.ConocimientoNombreSonidoPuntaje = "Puntaje Sonidos = 0 Puntaje Nombres = 0";
        Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.ReconocimientoGrafemaPuntaje = 0;
        Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.SegmentacionSilabicaPuntaje = 0;
        Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.SilabaInicialPuntaje = 0;
        Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.SilabaFinalPuntaje = 0;
        Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.SonidoInicialPuntaje = 0;
        Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.SonidoFinalPuntaje = 0;
        Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.SintesisFonemicaPuntaje = 0;
        Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.LecturaPalabrasPuntaje = 0;
        Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.LecturaPalabrasRespuestasIncorrectas = 0;
        Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.LecturaPseudopalabrasPuntaje = 0;
        Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.LecturaPseudopalabrasRespuestasIncorrectas = 0;
        Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.ComprensionLectoraFrasesPuntaje = 0;
        Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.ComprensionLectoraTextoErroresLectura = 0;
        Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.ComprensionLectoraTextoPuntajePreguntas = 0;
        Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.ComprensionOralPuntaje = 0;
        Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.EficaciaLectoraPuntaje = 0;
        Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.EficaciaLectoraCantidadPalabrasRespondidas = 0;

    }


    //Función para reiniciar actividad Velocidad de Denominación
    public void ReiniciarVelocidadDenominacion()
    {
        // Shows the intro object and hides the six activity objects, so the activity starts again
        // from its intro.
        VDPrePantalla.SetActive(true);
        VDBotones.SetActive(false);
        VDImgEj.SetActive(false);
        VDImgAct.SetActive(false);
        VDEj2.SetActive(false);
        VDMarco.SetActive(false);
        VDMenuvolver.SetActive(false);

        // Puts the manager back on the "objetos" activity id at page 0. It also zeroes the timer
        // and the three separate error counters.
        VDManager.idActividad = "objetos";
        VDManager.paginaActual = 0;
        VDManager.ActivityTime = 0;
        VDManager.ErroresObjetos = 0;
        VDManager.ErroresColores = 0;
        VDManager.ErroresNumeros = 0;
    }

    //Función para reiniciar actividad Conocimiento de las Letras
    public void ReiniciarConocimientoLetras()
    {   
        // Brings back the intro, hides indices 0 to 9 and turns index 10 back on.
        CLPrePantalla.SetActive(true);
        CLDesactivarGO[0].SetActive(false);
        CLDesactivarGO[1].SetActive(false);
        CLDesactivarGO[2].SetActive(false);
        CLDesactivarGO[3].SetActive(false);
        CLDesactivarGO[4].SetActive(false);
        CLDesactivarGO[5].SetActive(false);
        CLDesactivarGO[6].SetActive(false);
        CLDesactivarGO[7].SetActive(false);
        CLDesactivarGO[8].SetActive(false);
        CLDesactivarGO[9].SetActive(false);
        CLDesactivarGO[10].SetActive(true);

        // Zeroes the letter index, the answer count and both score pairs. The two
        // PuntajeDescontado values go back to 12, not to 0.
        CLManager.LetraActual = 0;
        CLManager.numRespuestas = 0;
        CLManager.puntajeSonidos = 0;
        CLManager.puntajeNombres = 0;
        CLManager.PuntajeDescontadoNombres = 12;
        CLManager.PuntajeDescontadoSonidos = 12;
        CLManager.PuntajeSonidosFinal = 0;
        CLManager.PuntajeNombresFinal = 0;
        CLManager.ActivityTime = 0;
        // Starts again in example mode: no example answers yet, and numCorrecto and numIncorrecto
        // both set to 2.
        CLManager.inEjemplo = true;
        CLManager.numRespuestasEJ = 0;
        CLManager.numCorrecto =2;
        CLManager.numIncorrecto = 2;
        // Must run after LetraActual is set to 0, because it indexes Letras with it. The label
        // therefore shows Letras[0], and Letras must not be empty.
        CLManager.LetrasTxT.text = CLManager.Letras[CLManager.LetraActual];

    }


    //Función para reiniciar actividad Reconocimiento Grafema
    public void ReiniciarReconocimientoGrafema()
    {   
        // Shows the intro and hides the five listed objects before the question objects are
        // handled.
        RCGPrePantalla.SetActive(true);
        RCGDesactivarGO[0].SetActive(false);
        RCGDesactivarGO[1].SetActive(false);
        RCGDesactivarGO[2].SetActive(false);
        RCGDesactivarGO[3].SetActive(false);
        RCGDesactivarGO[4].SetActive(false);
        // Respuesta moves PreguntaActual on before the next question shows, so the one before it
        // can still be on screen and is hidden too; below 12 the current one is hidden directly.
        // Without these guards the index would run off either end of Preguntas.
        if (RCGManager.PreguntaActual >= 1)
        {
            RCGManager.Preguntas[RCGManager.PreguntaActual - 1].SetActive(false);
        }
        if (RCGManager.PreguntaActual <=11)
        {
            RCGManager.Preguntas[RCGManager.PreguntaActual].SetActive(false);
        }
        // The guards above use the old PreguntaActual, so they must run before it is overwritten.
        // With PreguntaActual at 5, questions 4 and 5 are hidden and question 0 is shown. At 12,
        // only 11 is hidden, then 0 is shown.
        RCGManager.Preguntas[0].SetActive(true);
        RCGManager.PreguntaActual = 0;
        RCGManager.respondido = false;
        RCGManager.correcta = false;
        // PuntajeDescontado goes back to 12 while the answer score goes to 0. The example flags
        // are restored so the activity starts again on its example.
        RCGManager.puntajeRespuestas = 0;
        RCGManager.PuntajeDescontado = 12;
        RCGManager.ActivityTime = 0;
        RCGManager.inEjemplo = true;
        RCGManager.ejemploCorrecto = false;
        // Called last, after the flags and index are back at their starting values.
        RCGManager.restartSprites();
    }

    //Función para reiniciar actividad Lectura Palabras
    public void ReiniciarLecturaPalabras()
    {
        LPPrePantalla.SetActive(true);
        LPDesactivarGO[0].SetActive(false);
        LPDesactivarGO[1].SetActive(false);
        LPDesactivarGO[2].SetActive(false);
        LPDesactivarGO[3].SetActive(false);
        LPDesactivarGO[4].SetActive(false);

        // The index is set before the label update on the next line, so the label shows
        // Palabras[0].
        LPManager.PalabraActual = 0;
        LPManager.PalabraTxT.text = LPManager.Palabras[LPManager.PalabraActual];
        LPManager.PuntajeRespuestas = 0;
        LPManager.RespuestasIncorrectas = 0;
        LPManager.ActivityTime = 0;
    }

    //Función para reiniciar actividad Lectura Pseudopalabras
    public void ReiniciarLecturaPseudopalabras()
    {
        LPPPrePantalla.SetActive(true);
        LPPDesactivarGO[0].SetActive(false);
        LPPDesactivarGO[1].SetActive(false);
        LPPDesactivarGO[2].SetActive(false);
        LPPDesactivarGO[3].SetActive(false);
        LPPDesactivarGO[4].SetActive(false);
        LPPManager.PalabraActual = 0;
        // Reads Palabras at the index just set to 0, so it shows the first pseudoword. Palabras
        // must not be empty.
        LPPManager.PalabraTxT.text = LPPManager.Palabras[LPPManager.PalabraActual];
        LPPManager.PuntajeRespuestas = 0;
        LPPManager.RespuestasIncorrectas = 0;
        LPPManager.ActivityTime = 0;
    }

    //Función para reiniciar actividad Comprensión Lectora de Frases 
    public void ReiniciarComprensionLectoraFrases()
    {
        CLFPrePantalla.SetActive(true);
        CLFDesactivarGO[0].SetActive(false);
        CLFDesactivarGO[1].SetActive(false);
        CLFDesactivarGO[2].SetActive(false);
        CLFDesactivarGO[3].SetActive(false);
        CLFDesactivarGO[4].SetActive(false);
        // Sets the first three background entries back to FondoBlanco, so no earlier choice stays
        // marked.
        CLFButtons.imagenesFondo[0].image.sprite = CLFManager.FondoBlanco;
        CLFButtons.imagenesFondo[1].image.sprite = CLFManager.FondoBlanco;
        CLFButtons.imagenesFondo[2].image.sprite = CLFManager.FondoBlanco;

        // Hides the current question only when its index is below 10. At 10 or more it is skipped,
        // so the index never leaves PreguntasGO. This must happen before PreguntaActual is set to
        // 0.
        if (CLFManager.PreguntaActual < 10)
        {
            CLFManager.PreguntasGO[CLFManager.PreguntaActual].SetActive(false);
        }


        // Question 0 is shown again. PuntajeDescontado goes back to 10, the example flag is set,
        // and Responder is enabled.
        CLFManager.PreguntasGO[0].SetActive(true);
        CLFManager.PreguntaActual = 0;
        CLFManager.PuntajeRespuestas = 0;
        CLFManager.PuntajeDescontado = 10;
        CLFManager.ActivityTime = 0;
        CLFManager.inEjemplo = true;
        CLFManager.Responder = true;
    }

    //Función para reiniciar actividad Comprensión Lectora de Texto
    public void ReiniciarComprensionLectoraTexto()
    {
        CLTPrePantalla.SetActive(true);
        CLTDesactivarGO[0].SetActive(false);
        CLTDesactivarGO[1].SetActive(false);
        CLTDesactivarGO[2].SetActive(false);
        // The same guard with a limit of 8. A current index from 0 to 7 is hidden before question
        // 0 is shown.
        if (CLTManager.PreguntaActual < 8)
        {
            CLTManager.PreguntasGO[CLTManager.PreguntaActual].SetActive(false);
        }
        CLTManager.PreguntasGO[0].SetActive(true);
        CLTManager.PreguntaActual = 0;
        CLTManager.ActivityTime = 0;
        // Both the overall timer and the text reading timer are cleared, together with the score
        // and the count of reading errors. PuntajeDescontado goes back to 8.
        CLTManager.TextReadingTime = 0;
        CLTManager.PuntajeRespuestas = 0;
        CLTManager.cantidadErroresLectura = 0;
        CLTManager.PuntajeDescontado = 8;
        CLTManager.reading = true;
        CLTManager.Responder = true;
        // Called after reading and Responder are set to true and the index is 0, so it runs
        // against the restored state.
        CLTManager.EnableNextQuestion();
    }

    //Función para reiniciar actividad Comprensión Oral
    public void ReiniciarComprensionOral()
    {
        COPrePantalla.SetActive(true);
        CODesactivarGO[0].SetActive(false);
        CODesactivarGO[1].SetActive(false);
        CODesactivarGO[2].SetActive(false);
        CODesactivarGO[3].SetActive(false);
        CODesactivarGO[4].SetActive(false);
        CODesactivarGO[5].SetActive(false);
        // Restores the instruction label to its opening sentence, so the activity does not start
        // on a later prompt left from the previous run.
        COManager.holderTextosInstrucciones.text = "A continuación, vas a escuchar una historia. Presta atención porque luego te haremos algunas preguntas.";
        COManager.botonActual = 0;
        COManager.currentPregunta = 0;
        COManager.PuntajeRespuestas = 0;
        // PuntajeDescontado goes back to 9 while the answer score goes to 0.
        COManager.PuntajeDescontado = 9;
        COManager.ActivityTime = 0;
    }

    //Función para reiniciar actividad Fluidez
    public void ReiniciarFluidez()
    {
        FLPrePantalla.SetActive(true);
        FLDesactivarGO[0].SetActive(false);
        FLDesactivarGO[1].SetActive(false);
        FLDesactivarGO[2].SetActive(false);
        FLDesactivarGO[3].SetActive(false);

        FLManager.inEjemplo = true;
        // Uses the literal index 0 instead of PalabraActual, so the order of this line and the
        // next does not matter.
        FLManager.PalabraTxT.text = FLManager.Palabras[0];
        FLManager.PalabraActual = 0;
        FLManager.PuntajeRespuestas = 0;
        // Unlike the other activities, PuntajeDescontado goes back to 0 here. The text reading
        // timer and the per-word response timer are also cleared.
        FLManager.PuntajeDescontado = 0;
        FLManager.TextReadingTime = 0;
        FLManager.tiempoRespuestaPalabra = 0;
    }

    //Función para reiniciar actividad Segmentacion Silábica
    public void ReiniciarSegmentacionSilabica()
    {
        // Shows the intro and hides indices 0 to 5.
        SSPrePantalla.SetActive(true);
        SSDesactivarGO[0].SetActive(false);
        SSDesactivarGO[1].SetActive(false);
        SSDesactivarGO[2].SetActive(false);
        SSDesactivarGO[3].SetActive(false);
        SSDesactivarGO[4].SetActive(false);
        SSDesactivarGO[5].SetActive(false);

        // Resets the question index and both syllable counters. The score goes to 0,
        // PuntajeDescontado to 6, and the timer to 0.
        SSManager.currentPregunta = 0;
        SSManager.contadorSilabas = 0;
        SSManager.silabasPreguntaActual = 0;
        SSManager.puntajeRespuestas = 0;
        SSManager.PuntajeDescontado = 6;
        SSManager.ActivityTime = 0;

    }

    //Función para reiniciar actividad Sílaba Inicial
    public void ReiniciarSilabaInicial()
    {
        // Shows the intro and hides indices 0 to 8.
        SiIPrePantalla.SetActive(true);
        SiIDesactivarGO[0].SetActive(false);
        SiIDesactivarGO[1].SetActive(false);
        SiIDesactivarGO[2].SetActive(false);
        SiIDesactivarGO[3].SetActive(false);
        SiIDesactivarGO[4].SetActive(false);
        SiIDesactivarGO[5].SetActive(false);
        SiIDesactivarGO[6].SetActive(false);
        SiIDesactivarGO[7].SetActive(false);
        SiIDesactivarGO[8].SetActive(false);

        // The selection is cleared before cambioSpritesBotones runs, so that call runs with no
        // button selected.
        SiIManager.botonSeleccionado = "";
        SiIManager.preguntaActual = 0;
        SiIManager.isSelected = false;
        // Among the reset methods in this file, only this one also switches its manager's own
        // GameObject back on. It does so before calling into that manager.
        SiIManager.gameObject.SetActive(true);
        SiIManager.cambioSpritesBotones();
        // The score goes to 0 and PuntajeDescontado to 6, the same values the other three
        // activities of this kind get.
        SiIManager.puntajeRespuestas = 0;
        SiIManager.PuntajeDescontado = 6;
        SiIManager.ActivityTime = 0;

    }

    //Función para reiniciar actividad Sílaba Final
    public void ReiniciarSilabaFinal()
    {
        // Same steps as ReiniciarSilabaInicial, but without reactivating the manager's GameObject.
        SiFPrePantalla.SetActive(true);
        SiFDesactivarGO[0].SetActive(false);
        SiFDesactivarGO[1].SetActive(false);
        SiFDesactivarGO[2].SetActive(false);
        SiFDesactivarGO[3].SetActive(false);
        SiFDesactivarGO[4].SetActive(false);
        SiFDesactivarGO[5].SetActive(false);
        SiFDesactivarGO[6].SetActive(false);
        SiFDesactivarGO[7].SetActive(false);
        SiFDesactivarGO[8].SetActive(false);
        // The selection is cleared before cambioSpritesBotones runs, then the score,
        // PuntajeDescontado of 6 and the timer are reset.
        SiFManager.botonSeleccionado = "";
        SiFManager.preguntaActual = 0;
        SiFManager.isSelected = false;
        SiFManager.cambioSpritesBotones();
        SiFManager.puntajeRespuestas = 0;
        SiFManager.PuntajeDescontado = 6;
        SiFManager.ActivityTime = 0;
    }

    //Función para reiniciar actividad Sonido Inicial
    public void ReiniciarSonidoInicial()
    {
        // Same steps as ReiniciarSilabaFinal, applied to the Sonido Inicial objects and manager.
        SoIPrePantalla.SetActive(true);
        SoIDesactivarGO[0].SetActive(false);
        SoIDesactivarGO[1].SetActive(false);
        SoIDesactivarGO[2].SetActive(false);
        SoIDesactivarGO[3].SetActive(false);
        SoIDesactivarGO[4].SetActive(false);
        SoIDesactivarGO[5].SetActive(false);
        SoIDesactivarGO[6].SetActive(false);
        SoIDesactivarGO[7].SetActive(false);
        SoIDesactivarGO[8].SetActive(false);
        
        // The selection is cleared first, then the button sprites are updated, then the score,
        // PuntajeDescontado of 6 and the timer are reset.
        SoIManager.botonSeleccionado = "";
        SoIManager.preguntaActual = 0;
        SoIManager.isSelected = false;
        SoIManager.cambioSpritesBotones();
        SoIManager.puntajeRespuestas = 0;
        SoIManager.PuntajeDescontado = 6;
        SoIManager.ActivityTime = 0;
    }

    //Función para reiniciar actividad Sonido Final
    public void ReiniciarSonidoFinal()
    {
        // Same steps again, for the Sonido Final objects and manager.
        SoFPrePantalla.SetActive(true);
        SoFDesactivarGO[0].SetActive(false);
        SoFDesactivarGO[1].SetActive(false);
        SoFDesactivarGO[2].SetActive(false);
        SoFDesactivarGO[3].SetActive(false);
        SoFDesactivarGO[4].SetActive(false);
        SoFDesactivarGO[5].SetActive(false);
        SoFDesactivarGO[6].SetActive(false);
        SoFDesactivarGO[7].SetActive(false);
        SoFDesactivarGO[8].SetActive(false);

        // The selection is cleared before cambioSpritesBotones, and the score, PuntajeDescontado
        // of 6 and the timer follow.
        SoFManager.botonSeleccionado = "";
        SoFManager.preguntaActual = 0;
        SoFManager.isSelected = false;
        SoFManager.cambioSpritesBotones();
        SoFManager.puntajeRespuestas = 0;
        SoFManager.PuntajeDescontado = 6;
        SoFManager.ActivityTime = 0;
    }

    //Función para reiniciar actividad Sintesis Fonémica
    public void ReiniciarSintesisFonemica()
    {
        // Same steps once more, for the Sintesis Fonemica objects and manager.
        SinFPrePantalla.SetActive(true);
        SinFDesactivarGO[0].SetActive(false);
        SinFDesactivarGO[1].SetActive(false);
        SinFDesactivarGO[2].SetActive(false);
        SinFDesactivarGO[3].SetActive(false);
        SinFDesactivarGO[4].SetActive(false);
        SinFDesactivarGO[5].SetActive(false);
        SinFDesactivarGO[6].SetActive(false);
        SinFDesactivarGO[7].SetActive(false);
        SinFDesactivarGO[8].SetActive(false);
        // The selection is cleared before cambioSpritesBotones, then the score, PuntajeDescontado
        // of 6 and the timer are reset.
        SinFManager.botonSeleccionado = "";
        SinFManager.preguntaActual = 0;
        SinFManager.isSelected = false;
        SinFManager.cambioSpritesBotones();
        SinFManager.puntajeRespuestas = 0;
        SinFManager.PuntajeDescontado = 6;
        SinFManager.ActivityTime = 0;


    }



}
