using System.Linq;
using UnityEngine.UI;

namespace Example
{
    public partial class Scene
    {
        /// <summary>
        /// Wires a control's onClick to command lines, as the scene's button events do. A control the scene has not
        /// made yet is made, shown, on the object its name starts with ("BackButtonConfirm.Guardar" on BackButtonConfirm).
        /// </summary>
        void Tap(string control, params string[] handlers)
        {
            if (!Objects.TryGetValue(control, out var go))
            {
                string parent = control;
                while (!Objects.ContainsKey(parent = parent.Substring(0, parent.LastIndexOf('.')))) { }
                go = Obj(control, Objects[parent]);
            }
            var button = go.GetComponent<Button>() ?? go.AddComponent<Button>();
            button.onClick.AddListener(() => { foreach (var line in handlers) Do(line.Split(' ')); });
        }

        /// <summary>An activity's screen: the object its intro page sits on.</summary>
        string ScreenOf(string activity) => Objects[activity + ".PrePantalla"].transform.parent.gameObject.name;

        /// <summary>The page each activity's intro start button shows (if any) and the method it calls.</summary>
        static readonly (string name, string page, string start)[] Intros =
        {
            ("SegmentacionSilabica", "Juego", "StartItem"), ("ConocimientoLetras", "Ejemplo", "startItem"),
            ("ReconocimientoGrafema", "EjemploGO", "StartItem"), ("VelocidadDenominacion", null, "startItem"),
            ("LecturaPalabras", "Juego", "StartItem"), ("LecturaPseudopalabras", "Juego", "StartItem"), ("FluidezDragDrop", "Juego", "StartItem"),
            ("ComprensionLectoraFrases", "EjemploGO", "startItem"), ("ComprensionLectoraTexto", "TextoGO", "StartItem"),
            ("FluidezNivelPalabraScript", "screenHistoria", "StartItem"),
        };

        /// <summary>The scene's button events: what each control calls when it is tapped.</summary>
        void Wire()
        {
            // Login screen, main menu, pupil form.
            Tap("EnterButton", "call Login onClickEnterButton");
            Tap("LoginScreen.Demo", "call Manager startDemo");
            Tap("LoginScreen.Salir", "call Login QuitApp");
            Tap("SyncButton", "call Login uploadJson");
            Tap("GartatorConsent.Continuar", "call GartatorConsent CheckConsentAnswer");
            Tap("ScrollableInfoPanel.Cerrar", "call GartatorConsent CloseScrollablePanel");
            Tap("EvaluacionCursoButton", "call Manager checkIncompleteTestporCurso");
            Tap("EvaluacionPersonalizadaButton", "call Manager checkIncompleteTestPersonalizado");
            foreach (var course in new[] { "PreKinder", "Kinder", "Primero", "Segundo", "Tercero", "Cuarto" })
                Tap("BotonesCurso." + course, "call Seleccion setTest" + course, "call Seleccion Curso" + course);
            Tap("BotonesCurso.Comenzar", "call Manager startFormularioPorCurso");
            for (int curso = 0; curso < 6; curso++) Tap("Personalizado" + curso, $"call Personalizado{curso} setCursoPersonalizado");
            Tap("BotonesCursoPersonalizado.Comenzar", "call Manager startFormularioPersonalizado");
            Tap("BotonesCursoPersonalizado.Cancelar", "call Manager notReadyToStart");
            string[] resume = { "call Login ReanudarTest", "call Manager ReanudarTest", "call ReanudarGO SetActive False" };
            Tap("ReanudarGO.Reanudar", resume);
            Tap("ReanudarCerrarSesionGO.Reanudar", resume.Append("call ReanudarCerrarSesionGO SetActive False").ToArray());
            Tap("MainMenu.CerrarSesion", "call Manager checkIncompleteTestCerrarSesion");
            Tap("Formulario.Continuar", "call Login checkCamposObligatorios");

            // Map: back, its confirmation (which unlocks the two buttons it locked), finish.
            Tap("BackButton", "call Manager VolverDemoBackButton");
            string[] closeBack = { "call BackButtonConfirm SetActive False", "enable BackButton on", "enable TerminarTestButton on" };
            Tap("BackButtonConfirm.Guardar", closeBack.Append("call Manager GuardarTestTemporal").ToArray());
            Tap("BackButtonConfirm.Terminar", closeBack.Append("call Manager TerminarTestsinCompletar").ToArray());
            Tap("BackButtonConfirm.Cancelar", closeBack);
            Tap("TerminarTestButton", "call Manager TerminarTest");

            // Each activity: its map button, its restart confirmation, its intro's start button and its back button.
            foreach (var code in MapCodes)
            {
                string name = Activities.First(a => a.code == code).type.Name;
                Tap("Boton" + code, $"call {name} confirmRestartItem");
                Tap(name + ".ConfirmRestartGO.Reiniciar", $"call {name}.ConfirmRestartGO SetActive False", "call WorldMap SetActive False",
                    $"call {ScreenOf(name)} SetActive True", $"call {name} SetActive True");
                Tap(name + ".ConfirmRestartGO.Cancelar", $"call {name}.ConfirmRestartGO SetActive False");
            }
            foreach (var (name, page, start) in Intros)
                Tap(name + ".PrePantalla.Empezar", new[] { $"call {name}.PrePantalla SetActive False", page == null ? null : $"call {name}.{page} SetActive True", $"call {name} {start}" }
                    .Where(h => h != null).ToArray());
            // The back button abandons the run; where the activity also has EndItem beside it, "Terminar" ends it and hands on.
            foreach (var (type, _) in Activities.Where(a => a.type != typeof(VelocidadDenominacion)))
            {
                var back = type.GetMethod("BackToMap") ?? type.GetMethod("BackToMenu");
                Tap(ScreenOf(type.Name) + ".Volver", $"call {type.Name} {back?.Name ?? "EndItem"}");
                if (back != null) Tap(ScreenOf(type.Name) + ".Terminar", $"call {type.Name} EndItem");
            }
            // The instruction buttons the scripts lock, where the handler has this name.
            foreach (var name in new[] { "LecturaPalabras", "LecturaPseudopalabras", "FluidezDragDrop", "ConocimientoLetras", "ComprensionLectoraFrases", "ComprensionLectoraTexto" })
                Tap(name + ".BotonInstruccion", $"call {name} onClickBotonInstruccion");

            // Syllable counting: the practice popups unlock the four buttons changePregunta locked.
            const string SS = "SegmentacionSilabica";
            Tap(SS + ".TamborButton", $"call {SS} contarSilaba");
            Tap(SS + ".nextButton", $"call {SS} checkCorrecta");
            Tap(SS + ".BotonInstruccion", $"call {SS} PlaySonidoInstruccion");
            Tap(SS + ".audioButton", $"call {SS} onclickAudioButton");
            foreach (var popup in new[] { "popUpEjemploBien", "popUpEjemploMal" })
                Tap($"{SS}.{popup}.Continuar", new[] { $"call {SS} changePaginaEjemplo", $"call {SS}.{popup} SetActive False" }
                    .Concat(new[] { "TamborButton", "nextButton", "BotonInstruccion", "audioButton" }.Select(b => $"enable {SS}.{b} on")).ToArray());

            // The three-option activities: each opens from its own object on the map.
            foreach (var x in new[] { "SilabaInicial", "SilabaFinal", "SonidoInicial", "SonidoFinal", "SintesisFonemica" })
            {
                Tap(x, $"call {x}.Actividad SetActive True", "call WorldMap SetActive False");
                Tap(x + ".PrePantalla.Empezar", $"call {x}.PrePantalla SetActive False", $"call {x}.Juego SetActive True", $"call {x} OnClickBotonInstruccion");
                Tap(x + ".BotonIzquierda", $"call {x} onClickBotonIzquierda");
                Tap(x + ".BotonCentro", $"call {x} onClickBotonCentro");
                Tap(x + ".BotonDerecha", $"call {x} onClickBotonDerecho");
                Tap(x + ".BotonConfirmar", $"call {x} checkCorrecta");
                Tap(x + ".BotonInstruccion", $"call {x} OnClickBotonInstruccion");
                Tap(x + ".popUpBien.Continuar", $"call {x} changePaginaEjemplo", $"call {x}.popUpBien SetActive False", $"call {x} cambioSiguientePregunta");
                Tap(x + ".popUpMal.Continuar", $"call {x} changePaginaEjemplo", $"call {x}.popUpMal SetActive False", $"call {x} OnClickBotonInstruccion");
            }

            // Letter knowledge: the yes/no buttons, the example's confirm, and the buttons of its two feedbacks.
            const string CL = "ConocimientoLetras";
            foreach (var kind in new[] { "Nom", "Son" })
            {
                Tap($"{CL}.Boton{kind}CorrectoEJ", $"call {CL}.Boton{kind}CorrectoEJ RegistrarRespuestaEjemploCorrecto");
                Tap($"{CL}.Boton{kind}IncorrectoEJ", $"call {CL}.Boton{kind}IncorrectoEJ RegistrarRespuestaEjemploIncorrecto");
                Tap($"{CL}.Boton{kind}Correcto", $"call {CL}.Boton{kind}Correcto RegistrarRespuestaActividad");
                Tap($"{CL}.Boton{kind}Incorrecto", $"call {CL}.Boton{kind}Incorrecto RegistrarRespuestaIncorrecta");
            }
            Tap(CL + ".Ejemplo.Confirmar", $"call {CL} SalirEjemplo");
            Tap(CL + ".CorrecionTxT1.Continuar", $"call {CL}.CorrecionTxT1 SetActive False", $"call {CL}.Ejemplo SetActive False", $"call {CL}.Juego SetActive True",
                "call Stopwatch StartStopwatch");
            Tap(CL + ".botonAudioRetroalimentacion.Nombre", $"call {CL} onClickBotonRetroalimentacion");
            Tap(CL + ".botonAudioRetroalimentacion.Sonido", $"call {CL} onClickBotonRetroalimentacionSonido");
            Tap(CL + ".CorrecionTxT2.Continuar", $"call {CL}.CorrecionTxT2 SetActive False", $"call {CL} SetRespondidoFalse", $"call {CL} EnableButtonEjemplo");

            // Grapheme recognition: the letters, the next buttons, instruction and parrot, the two feedbacks (the right one gives
            // back the instruction and parrot that SalirEjemplo locked).
            const string RG = "ReconocimientoGrafema";
            foreach (var letter in "a e i".Split(' ')) Tap($"{RG}.Ejemplo.{letter}", $"call {RG}.Ejemplo.{letter} AlternativaEjemplo");
            for (int i = 0; i < 12; i++)
                foreach (var letter in GraphemeOptions(i).Split(' ')) Tap($"{RG}.Pregunta{i}.{letter}", $"call {RG}.Pregunta{i}.{letter} AlternativaSeleccionada");
            Tap(RG + ".Ejemplo.Siguiente", $"call {RG} SalirEjemplo");
            Tap(RG + ".PreguntasGO.Siguiente", $"call {RG} Respuesta");
            Tap(RG + ".CorrecionTxT1.Continuar", $"call {RG}.CorrecionTxT1 SetActive False", $"call {RG}.EjemploGO SetActive False", $"call {RG}.PreguntasGO SetActive True",
                "call Stopwatch StartStopwatch", $"call {RG} automaticLetterSound", $"enable {RG}.BotonInstruccion on", $"enable {RG}.BotonLoro on");
            Tap(RG + ".BotonInstruccion", $"call {RG} OnClickInstruccionesButton");
            Tap(RG + ".BotonLoro", $"call {RG} onclickAudioLetterButton");
            Tap(RG + ".CorrecionTxT2.Continuar", $"call {RG}.CorrecionTxT2 SetActive False", $"call {RG} enableButtons");

            // Naming speed: next, the examiner's error button, instruction, skip and its confirmations, back.
            const string VD = "VelocidadDenominacion";
            Tap(VD + ".NextPageButton", $"call {VD} AvanzarPagina", $"call {VD} RegistrarTiempo");
            Tap(VD + ".botonErrores", $"call {VD} registrarError");
            Tap(VD + ".BotonInstruccion", $"call {VD} OnClickInstruccionButton");
            Tap(VD + ".SkipButton", $"call {VD} skipItem");
            Tap(VD + ".BotonSubItemButton", $"call {VD} SiguienteSubItemButton");
            foreach (var confirm in new[] { 3, 4 })
                Tap($"{VD}.ConfirmSkipGO.{confirm}", Enumerable.Range(0, 5).Select(i => $"call {VD}.ConfirmSkipGO.{i} SetActive False").Append($"call {VD} siguienteSubItem").ToArray());
            Objects[VD + ".botonAtras"].SetActive(true);
            Tap(VD + ".botonAtras", $"call {VD} BackToMenu");

            // Word and pseudoword reading: the examiner's buttons.
            foreach (var reading in new[] { "LecturaPalabras", "LecturaPseudopalabras" })
            {
                Tap(reading + ".BotonCorrecto", $"call {reading} RespuestaCorrecta");
                Tap(reading + ".BotonIncorrecto", $"call {reading} RespuestaIncorrecta");
            }

            // Reading fluency: the two feedbacks give the piece and the instruction button back.
            const string FL = "FluidezDragDrop";
            Tap(FL + ".CorrecionTxT1.Continuar", $"call {FL}.CorrecionTxT1 SetActive False", $"call {FL}.PalabraDrag SetActive True", $"enable {FL}.BotonInstruccion on", $"call {FL} salirEjemplo");
            Tap(FL + ".CorrecionTxT2.Continuar", $"call {FL}.CorrecionTxT2 SetActive False", $"call {FL}.PalabraDrag SetActive True", $"enable {FL}.BotonInstruccion on");

            // Sentence comprehension: the example's options come back on after either feedback, so a replay can answer them.
            const string CLF = "ComprensionLectoraFrases";
            var options = Sides.Select(side => $"enable {CLF}.Ejemplo.{side} on").Append($"enable {CLF}.BotonInstruccion on");
            foreach (var side in Sides)
            {
                Tap($"{CLF}.Ejemplo.{side}", $"call {CLF}.Ejemplo.{side} AlternativaEjemplo");
                for (int i = 0; i < 10; i++) Tap($"{CLF}.Pregunta{i}.{side}", $"call {CLF}.Pregunta{i}.{side} escogerAlternativa");
            }
            Tap(CLF + ".EjemploGO.Siguiente", $"call {CLF} SalirEjemplo");
            Tap(CLF + ".CorrecionTxT1.Continuar", new[] { $"call {CLF}.CorrecionTxT1 SetActive False", $"call {CLF}.EjemploGO SetActive False", $"call {CLF}.PreguntasGO2 SetActive True" }
                .Concat(options).ToArray());
            Tap(CLF + ".CorrecionTxT2.Continuar", options.Prepend($"call {CLF}.CorrecionTxT2 SetActive False").ToArray());

            // Text comprehension: showing the text shows the examiner's buttons with it.
            const string CLT = "ComprensionLectoraTexto";
            Tap(CLT + ".MostrarTextoButton", $"call {CLT}.TextoaLeerGO SetActive True", $"call {CLT}.TextButtons.Error SetActive True", $"call {CLT}.TextButtons.Terminar SetActive True");
            Tap(CLT + ".TextButtons.Error", $"call {CLT} RegistrarErrores");
            Tap(CLT + ".TextButtons.Terminar", $"call {CLT} FinishReading");
            for (int i = 0; i < 8; i++)
                foreach (var letter in new[] { "A", "B", "C" }) Tap($"{CLT}.Pregunta{i}.{letter}", $"call {CLT}.Pregunta{i}.{letter} escogerAlternativa");

            // Listening comprehension: instruction and story, and a picture saves its answer and marks itself.
            const string CO = "FluidezNivelPalabraScript";
            Tap(CO + ".BtnInstruccion", $"call {CO} onClickInstrucciones");
            Tap(CO + ".BtnHistoria", $"call {CO} onClickAudioHistoria");
            foreach (var (side, shortSide) in new[] { ("Izquierda", "Izq"), ("Centro", "Cen"), ("Derecha", "Der") })
                Tap($"{CO}.Btn{side}", $"call {CO} OnPress{side}SaveRespuestas", $"call {CO} selectedAnswer{shortSide}");
        }
    }
}
