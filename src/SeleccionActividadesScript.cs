/*
 * Drives the activity-selection screen. The setTest methods record the chosen grade on the shared
 * answer manager and mark it ready to start, and the Curso methods show only the activity buttons
 * for that grade. A second group keeps nine map buttons in step with per-test flags on the same
 * manager, and ReiniciarBotonesTest resets both the buttons and, through ReiniciarManager, every
 * stored result. The audio methods swap the clip held by the shared audio logic object, stopping
 * the previous clip first. Every method assumes its Inspector references are assigned, and the map
 * methods assume BotonesMapa has at least nine entries.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.SceneManagement;

public class SeleccionActividadesScript : MonoBehaviour


{
    /// <summary>
    /// Shared answer state, read here for ModoClase, the grade index in listaRespuestas.binding[0],
    /// readyToStart and the nine per-test flags.
    /// </summary>
    [Header("Managers")]
    public ManagerRespuestas Manager;
    /// <summary>
    /// Provides the reset methods that ReiniciarTestcompleto calls in sequence.
    /// </summary>
    public ReiniciarTestsScript ReiniciarManager;
    /// <summary>
    /// Its currentAudio and isPlaying are replaced by the Play and Stop methods at the end of this
    /// class.
    /// </summary>
    public AudioLogic audioManager;


    /// <summary>
    /// Activity buttons whose visibility the Curso methods and SelectAll set for each grade.
    /// </summary>
    [Header("Botones")]

    public GameObject BotonVelocidadDenominacion;
    public GameObject BotonConocimientoLetras;
    public GameObject BotonReconocimientoGrafema;
    public GameObject BotonConcienciaFonologica;
    public GameObject BotonComprensionOral;
    public GameObject BotonLecturaPalabras;
    public GameObject BotonFluidez;
    public GameObject BotonComprensionLectoraFrases;
    public GameObject BotonComprensionLectoraTextos;

    /// <summary>
    /// Assigned to audioManager.currentAudio by PlayAudioSeleccion.
    /// </summary>
    public AudioSource AudioSeleccion;
    /// <summary>
    /// Assigned to audioManager.currentAudio by PlayAudioFinTest.
    /// </summary>
    public AudioSource AudioFinTest;
    /// <summary>
    /// PlayAudioFinTest shows this object, and no method in this class hides it again.
    /// </summary>
    public GameObject CelebracionFinTestImage;

    [Header("Botones para Reanudar")]
    public Sprite SpritesBotonesListos;
    public Sprite SpritesBotonesTests;
    /// <summary>
    /// Order matters: ReanudarBotonesTest and EnableButtonsMap tie indexes 0 to 8 to CF, CO, CLT,
    /// CLF, LP, RG, FL, CL and VD. Reordering the array in the Inspector changes which flag drives
    /// which button, and fewer than nine entries throws IndexOutOfRangeException.
    /// </summary>
    public BotonesMapa[] BotonesMapa;
    

    /// <summary>
    /// Records grade index 0. Each following setTest method writes the next index, up to 5 for
    /// Cuarto Básico. Each one writes binding[0], so listaRespuestas.binding must already hold at
    /// least one element.
    /// </summary>
    public void setTestPreKinder()
    {
        // ModoClase stores the readable grade name, and curso stores its numeric index.
        Manager.ModoClase = "Pre-Kinder";
        Manager.listaRespuestas.binding[0].curso = 0;
        Manager.readyToStart = true;
    }

    public void setTestKinder()
    {
        Manager.ModoClase = "Kinder";
        Manager.listaRespuestas.binding[0].curso = 1;
        Manager.readyToStart = true;
    }

    public void setTestPrimero()
    {
        Manager.ModoClase = "Primero Básico";
        Manager.listaRespuestas.binding[0].curso = 2;
        Manager.readyToStart = true;
    }

    public void setTestSegundo()
    {
        Manager.ModoClase = "Segundo Básico";
        Manager.listaRespuestas.binding[0].curso = 3;
        Manager.readyToStart = true;
    }

    public void setTestTercero()
    {
        Manager.ModoClase = "Tercero Básico";
        Manager.listaRespuestas.binding[0].curso = 4;
        Manager.readyToStart = true;
    }

    public void setTestCuarto()
    {
        Manager.ModoClase = "Cuarto Básico";
        Manager.listaRespuestas.binding[0].curso = 5;
        Manager.readyToStart = true;
    }

    /// <summary>
    /// Sets only the mode name and leaves curso and readyToStart unchanged, unlike the graded
    /// setters. TestPersonalizadoButtons.setCursoPersonalizado sets both of those before it calls a
    /// setTestPersonalizado.
    /// </summary>
    public void setTestPersonalizado()
    {
        Manager.ModoClase = "Personalizada";
    }

    /// <summary>
    /// Shows the first five buttons, VelocidadDenominacion through ComprensionOral, and hides
    /// LecturaPalabras, Fluidez and both ComprensionLectora buttons. CursoKinder gives exactly the
    /// same result.
    /// </summary>
    public void CursoPreKinder()
    {
        BotonVelocidadDenominacion.SetActive(true);
        BotonConocimientoLetras.SetActive(true);
        BotonReconocimientoGrafema.SetActive(true);
        BotonConcienciaFonologica.SetActive(true);
        BotonComprensionOral.SetActive(true);
        BotonLecturaPalabras.SetActive(false);
        BotonFluidez.SetActive(false);
        BotonComprensionLectoraFrases.SetActive(false);
        BotonComprensionLectoraTextos.SetActive(false);
    }

    public void CursoKinder()
    {
        BotonVelocidadDenominacion.SetActive(true);
        BotonConocimientoLetras.SetActive(true);
        BotonReconocimientoGrafema.SetActive(true);
        BotonConcienciaFonologica.SetActive(true);
        BotonComprensionOral.SetActive(true);
        BotonLecturaPalabras.SetActive(false);
        BotonFluidez.SetActive(false);
        BotonComprensionLectoraFrases.SetActive(false);
        BotonComprensionLectoraTextos.SetActive(false);
    }

    /// <summary>
    /// Shows all nine buttons, the same result as SelectAll.
    /// </summary>
    public void CursoPrimero()
    {
        BotonVelocidadDenominacion.SetActive(true);
        BotonConocimientoLetras.SetActive(true);
        BotonReconocimientoGrafema.SetActive(true);
        BotonConcienciaFonologica.SetActive(true);
        BotonComprensionOral.SetActive(true);
        BotonLecturaPalabras.SetActive(true);
        BotonFluidez.SetActive(true);
        BotonComprensionLectoraFrases.SetActive(true);
        BotonComprensionLectoraTextos.SetActive(true);
    }

    /// <summary>
    /// Hides ConocimientoLetras, ReconocimientoGrafema and ConcienciaFonologica. It still shows
    /// VelocidadDenominacion, which CursoTercero and CursoCuarto hide.
    /// </summary>
    public void CursoSegundo()
    {
        BotonVelocidadDenominacion.SetActive(true);
        BotonConocimientoLetras.SetActive(false);
        BotonReconocimientoGrafema.SetActive(false);
        BotonConcienciaFonologica.SetActive(false);
        BotonComprensionOral.SetActive(true);
        BotonLecturaPalabras.SetActive(true);
        BotonFluidez.SetActive(true);
        BotonComprensionLectoraFrases.SetActive(true);
        BotonComprensionLectoraTextos.SetActive(true);
    }

    /// <summary>
    /// CursoTercero and CursoCuarto are identical: only ComprensionOral and the four reading
    /// buttons remain visible.
    /// </summary>
    public void CursoTercero()
    {
        BotonVelocidadDenominacion.SetActive(false);
        BotonConocimientoLetras.SetActive(false);
        BotonReconocimientoGrafema.SetActive(false);
        BotonConcienciaFonologica.SetActive(false);
        BotonComprensionOral.SetActive(true);
        BotonLecturaPalabras.SetActive(true);
        BotonFluidez.SetActive(true);
        BotonComprensionLectoraFrases.SetActive(true);
        BotonComprensionLectoraTextos.SetActive(true);
    }

    public void CursoCuarto()
    {
        BotonVelocidadDenominacion.SetActive(false);
        BotonConocimientoLetras.SetActive(false);
        BotonReconocimientoGrafema.SetActive(false);
        BotonConcienciaFonologica.SetActive(false);
        BotonComprensionOral.SetActive(true);
        BotonLecturaPalabras.SetActive(true);
        BotonFluidez.SetActive(true);
        BotonComprensionLectoraFrases.SetActive(true);
        BotonComprensionLectoraTextos.SetActive(true);
    }

    public void SelectAll()
    {
        BotonVelocidadDenominacion.SetActive(true);
        BotonConocimientoLetras.SetActive(true);
        BotonReconocimientoGrafema.SetActive(true);
        BotonConcienciaFonologica.SetActive(true);
        BotonComprensionOral.SetActive(true);
        BotonLecturaPalabras.SetActive(true);
        BotonFluidez.SetActive(true);
        BotonComprensionLectoraFrases.SetActive(true);
        BotonComprensionLectoraTextos.SetActive(true);
    }

    /// <summary>
    /// Restores the map when resuming. Every button is made interactable. A set flag puts the
    /// button's disabledSprite on its image and leaves ListoGO as it is, while a clear flag hides
    /// ListoGO and keeps the current sprite. This method never changes Button.enabled, so flagged
    /// buttons stay clickable here, unlike after EnableButtonsMap. Example: CF true and CO false
    /// give button 0 the disabled sprite and hide ListoGO on button 1.
    /// </summary>
    public void ReanudarBotonesTest()
    {
        if(Manager.CF)
        {
            BotonesMapa[0].BotonMapa.interactable = true;
            // The sprite comes from the button's own SpriteState and is set directly on its Image
            // as the base picture.
            BotonesMapa[0].BotonMapa.image.sprite = BotonesMapa[0].BotonMapa.spriteState.disabledSprite;
        }
        else if (!Manager.CF)
        {
            BotonesMapa[0].BotonMapa.interactable = true;
            BotonesMapa[0].ListoGO.SetActive(false);
        }

        if (Manager.CO)
        {
            BotonesMapa[1].BotonMapa.interactable = true;
            BotonesMapa[1].BotonMapa.image.sprite = BotonesMapa[1].BotonMapa.spriteState.disabledSprite;
        }
        else if (!Manager.CO)
        {
            BotonesMapa[1].BotonMapa.interactable = true;
            BotonesMapa[1].ListoGO.SetActive(false);
        }

        if (Manager.CLT)
        {
            BotonesMapa[2].BotonMapa.interactable = true;
            BotonesMapa[2].BotonMapa.image.sprite = BotonesMapa[2].BotonMapa.spriteState.disabledSprite;
        }
        else if (!Manager.CLT)
        {
            BotonesMapa[2].BotonMapa.interactable = true;
            BotonesMapa[2].ListoGO.SetActive(false);
        }

        if (Manager.CLF)
        {
            BotonesMapa[3].BotonMapa.interactable = true;
            BotonesMapa[3].BotonMapa.image.sprite = BotonesMapa[3].BotonMapa.spriteState.disabledSprite;
        }
        else if (!Manager.CLF)
        {
            BotonesMapa[3].BotonMapa.interactable = true;
            BotonesMapa[3].ListoGO.SetActive(false);
        }

        if (Manager.LP)
        {
            BotonesMapa[4].BotonMapa.interactable = true;
            BotonesMapa[4].BotonMapa.image.sprite = BotonesMapa[4].BotonMapa.spriteState.disabledSprite;
        }
        else if (!Manager.LP)
        {
            BotonesMapa[4].BotonMapa.interactable = true;
            BotonesMapa[4].ListoGO.SetActive(false);
        }

        if (Manager.RG)
        {
            BotonesMapa[5].BotonMapa.interactable = true;
            BotonesMapa[5].BotonMapa.image.sprite = BotonesMapa[5].BotonMapa.spriteState.disabledSprite;
        }
        else if (!Manager.RG)
        {
            BotonesMapa[5].BotonMapa.interactable = true;
            BotonesMapa[5].ListoGO.SetActive(false);
        }

        if (Manager.FL)
        {
            BotonesMapa[6].BotonMapa.interactable = true;
            BotonesMapa[6].BotonMapa.image.sprite = BotonesMapa[6].BotonMapa.spriteState.disabledSprite;
        }
        else if (!Manager.FL)
        {
            BotonesMapa[6].BotonMapa.interactable = true;
            BotonesMapa[6].ListoGO.SetActive(false);
        }

        if (Manager.CL)
        {
            BotonesMapa[7].BotonMapa.interactable = true;
            BotonesMapa[7].BotonMapa.image.sprite = BotonesMapa[7].BotonMapa.spriteState.disabledSprite;
        }
        else if (!Manager.CL)
        {
            BotonesMapa[7].BotonMapa.interactable = true;
            BotonesMapa[7].ListoGO.SetActive(false);
        }

        if (Manager.VD)
        {
            BotonesMapa[8].BotonMapa.interactable = true;
            BotonesMapa[8].BotonMapa.image.sprite = BotonesMapa[8].BotonMapa.spriteState.disabledSprite;
        }
        else if (!Manager.VD)
        {
            BotonesMapa[8].BotonMapa.interactable = true;
            BotonesMapa[8].ListoGO.SetActive(false);
        }
    }

    /// <summary>
    /// Full restart. For each entry it turns the Button component back on (EnableButtonsMap may
    /// have switched it off), makes it interactable, restores highlightedSprite and hides ListoGO.
    /// It then clears every stored result.
    /// </summary>
    public void ReiniciarBotonesTest()
    {
        foreach (BotonesMapa boton in BotonesMapa)
        {
            boton.BotonMapa.enabled = true;
            boton.BotonMapa.interactable = true;
            // highlightedSprite is also the base image that disableButtonsMap applies.
            boton.BotonMapa.image.sprite = boton.BotonMapa.spriteState.highlightedSprite;
            boton.ListoGO.SetActive(false);
        }


        ReiniciarTestcompleto();
    }

    /// <summary>
    /// Calls sixteen reset methods on ReiniciarManager, one for the answer record and one for each
    /// test or subtest. What each method clears is defined in that class. Called on its own, it
    /// resets results but leaves the map buttons unchanged.
    /// </summary>
    public void ReiniciarTestcompleto()
    {
        ReiniciarManager.ReiniciarRegistroRespuestas();
        ReiniciarManager.ReiniciarVelocidadDenominacion();
        ReiniciarManager.ReiniciarConocimientoLetras();
        ReiniciarManager.ReiniciarReconocimientoGrafema();
        ReiniciarManager.ReiniciarLecturaPalabras();
        ReiniciarManager.ReiniciarLecturaPseudopalabras();
        ReiniciarManager.ReiniciarComprensionLectoraFrases();
        ReiniciarManager.ReiniciarComprensionLectoraTexto();
        ReiniciarManager.ReiniciarComprensionOral();
        ReiniciarManager.ReiniciarFluidez();
        ReiniciarManager.ReiniciarSegmentacionSilabica();
        ReiniciarManager.ReiniciarSilabaInicial();
        ReiniciarManager.ReiniciarSilabaFinal();
        ReiniciarManager.ReiniciarSonidoInicial();
        ReiniciarManager.ReiniciarSonidoFinal();
        ReiniciarManager.ReiniciarSintesisFonemica();
    }
    /// <summary>
    /// Locks the whole map: interactable becomes false and every image reverts to
    /// highlightedSprite. Button.enabled and ListoGO are left unchanged. EnableButtonsMap gives
    /// interactable back and reapplies the flag-based look.
    /// </summary>
    public void disableButtonsMap()
    {
        foreach (BotonesMapa boton in BotonesMapa)
        {
            boton.BotonMapa.interactable = false;
            boton.BotonMapa.image.sprite = boton.BotonMapa.spriteState.highlightedSprite;
        }
    }

    /// <summary>
    /// Gives back the interactable that disableButtonsMap took. A set flag disables the Button
    /// component itself, so it cannot be clicked whatever interactable says. A clear flag enables
    /// it again.
    /// </summary>
    public void EnableButtonsMap()
    {
        // interactable is restored for every entry first. The flag checks that follow then decide,
        // button by button, whether the component stays enabled.
        foreach (BotonesMapa boton in BotonesMapa)
        {
            boton.BotonMapa.interactable = true;
        }

        if(Manager.CF)
        {
            BotonesMapa[0].BotonMapa.enabled = false;
            BotonesMapa[0].BotonMapa.image.sprite = BotonesMapa[0].BotonMapa.spriteState.disabledSprite;
        }
        else if (!Manager.CF)
        {
            BotonesMapa[0].BotonMapa.enabled = true;
            BotonesMapa[0].ListoGO.SetActive(false);
        }

        if (Manager.CO)
        {
            BotonesMapa[1].BotonMapa.enabled = false;
            BotonesMapa[1].BotonMapa.image.sprite = BotonesMapa[1].BotonMapa.spriteState.disabledSprite;

        }
        else if (!Manager.CO)
        {
            BotonesMapa[1].BotonMapa.enabled = true;
            BotonesMapa[1].ListoGO.SetActive(false);
        }

        if (Manager.CLT)
        {
            BotonesMapa[2].BotonMapa.enabled = false;
            BotonesMapa[2].BotonMapa.image.sprite = BotonesMapa[2].BotonMapa.spriteState.disabledSprite;   
        }
        else if (!Manager.CLT)
        {
            BotonesMapa[2].BotonMapa.enabled = true;
            BotonesMapa[2].ListoGO.SetActive(false);
        }

        if (Manager.CLF)
        {
            BotonesMapa[3].BotonMapa.enabled = false;
            BotonesMapa[3].BotonMapa.image.sprite = BotonesMapa[3].BotonMapa.spriteState.disabledSprite;
        }
        else if (!Manager.CLF)
        {
            BotonesMapa[3].BotonMapa.enabled = true;
            BotonesMapa[3].ListoGO.SetActive(false);
        }

        if (Manager.LP)
        {
            BotonesMapa[4].BotonMapa.enabled = false;
            BotonesMapa[4].BotonMapa.image.sprite = BotonesMapa[4].BotonMapa.spriteState.disabledSprite;
        }
        else if (!Manager.LP)
        {
            BotonesMapa[4].BotonMapa.enabled = true;
            BotonesMapa[4].ListoGO.SetActive(false);
        }

        if (Manager.RG)
        {
            BotonesMapa[5].BotonMapa.enabled = false;
            BotonesMapa[5].BotonMapa.image.sprite = BotonesMapa[5].BotonMapa.spriteState.disabledSprite;
        }
        else if (!Manager.RG)
        {
            BotonesMapa[5].BotonMapa.enabled = true;
            BotonesMapa[5].ListoGO.SetActive(false);
        }

        if (Manager.FL)
        {
            BotonesMapa[6].BotonMapa.enabled = false;
            BotonesMapa[6].BotonMapa.image.sprite = BotonesMapa[6].BotonMapa.spriteState.disabledSprite;
        }
        else if (!Manager.FL)
        {
            BotonesMapa[6].BotonMapa.enabled = true;
            BotonesMapa[6].ListoGO.SetActive(false);
        }

        if (Manager.CL)
        {
            BotonesMapa[7].BotonMapa.enabled = false;
            BotonesMapa[7].BotonMapa.image.sprite = BotonesMapa[7].BotonMapa.spriteState.disabledSprite;
        }
        else if (!Manager.CL)
        {
            BotonesMapa[7].BotonMapa.enabled = true;
            BotonesMapa[7].ListoGO.SetActive(false);
        }

        if(Manager.VD)
        {
            BotonesMapa[8].BotonMapa.enabled = false;
            BotonesMapa[8].BotonMapa.image.sprite = BotonesMapa[8].BotonMapa.spriteState.disabledSprite;
        }
        else if (!Manager.VD)
        {
            BotonesMapa[8].BotonMapa.enabled = true;
            BotonesMapa[8].ListoGO.SetActive(false);
        }

    }


    /// <summary>
    /// Stops whatever audioManager.currentAudio holds before switching to AudioSeleccion, so the
    /// previous clip does not keep playing under the new one. currentAudio must be non-null on the
    /// first call. isPlaying is cleared and then set again around the swap.
    /// </summary>
    public void PlayAudioSeleccion()
    {
        audioManager.isPlaying = false;
        audioManager.currentAudio.Stop();
        audioManager.isPlaying = true;
        audioManager.currentAudio = AudioSeleccion;
        audioManager.currentAudio.Play();
    }

    /// <summary>
    /// Performs the same swap as PlayAudioSeleccion using AudioFinTest, then shows
    /// CelebracionFinTestImage.
    /// </summary>
    public void PlayAudioFinTest()
    {
        
        audioManager.isPlaying = false;
        audioManager.currentAudio.Stop();
        audioManager.isPlaying = true;
        audioManager.currentAudio = AudioFinTest;
        audioManager.currentAudio.Play();
        CelebracionFinTestImage.SetActive(true);

    }

    /// <summary>
    /// Stops the clip and clears isPlaying. currentAudio still points at the stopped source, so the
    /// next Play method's Stop call still has a target.
    /// </summary>
    public void StopAudio()
    {
        audioManager.isPlaying = false;
        audioManager.currentAudio.Stop();
    }


}
