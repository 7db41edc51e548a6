/*
 * Runs the letter knowledge, grapheme recognition and naming speed activities through Play scripts
 * and checks what the manager records: scores, per-item answers, times and map state. Helpers open
 * each activity, clear its example and answer one item. The tests call them in screen order and
 * also cover retries, leaving half-way and starting again. Naming speed is split into three timed
 * parts, built from Grid and Part, whose counts and times land in separate fields.
 */
using System.Linq;
using Example;
using Xunit;

namespace Game.Tests
{
    /// <summary>Letter knowledge (CL), grapheme recognition (RG) and naming speed (VD).</summary>
    public class LettersTests
    {
        static Play Pupil() => Play.Pupil("Kinder", "401", "Rosa");

        internal const string CL = "ConocimientoLetras", RG = "ReconocimientoGrafema", VD = "VelocidadDenominacion";

        internal static void OpenLetters(Play play) => play.Run("call BotonCL", $"call {CL}.PrePantalla.Empezar", "wait 1.5");

        internal static void LettersExample(Play play) => play.Run($"call {CL}.BotonNomCorrectoEJ", $"call {CL}.BotonSonCorrectoEJ", $"call {CL}.Ejemplo.Confirmar",
            $"call {CL}.CorrecionTxT1.Continuar");

        /// <summary>
        /// Each letter takes a name judgement and then a sound judgement. The button names are
        /// built as BotonNomCorrecto or BotonNomIncorrecto, and in the same way for Son.
        /// </summary>
        internal static void Letter(Play play, bool name, bool sound) =>
            play.Run($"call {CL}.BotonNom{(name ? "C" : "Inc")}orrecto", $"call {CL}.BotonSon{(sound ? "C" : "Inc")}orrecto", "wait 2");

        [Fact]
        public void LetterKnowledgeRetriesTheExampleAndScoresTwelveLetters()
        {
            using var play = Pupil();
            OpenLetters(play);
            // Each feedback audio button plays its own example clip, which play.Playing shows.
            play.Run($"call {CL}.botonAudioRetroalimentacion.Nombre");
            Assert.Equal($"{CL}.audioEjemploNombre", play.Playing);
            play.Run($"call {CL}.botonAudioRetroalimentacion.Sonido");
            Assert.Equal($"{CL}.audioEjemploSonido", play.Playing);
            // A wrong sound judgement on the example brings up the second correction. After it,
            // the example is answered again, this time correctly.
            play.Run($"call {CL}.BotonNomCorrectoEJ", $"call {CL}.BotonSonIncorrectoEJ", $"call {CL}.Ejemplo.Confirmar");
            Assert.True(play.Shown($"{CL}.CorrecionTxT2"));
            play.Run($"call {CL}.CorrecionTxT2.Continuar");
            LettersExample(play);
            // Names are judged wrong at letters 0, 3, 6 and 9, leaving 8 right. Sounds are judged
            // wrong at 0, 4 and 8, leaving 9 right. Together these give the combined score string
            // below.
            for (int i = 0; i < 12; i++) Letter(play, i % 3 != 0, i % 4 != 0);

            var manager = play.Scene.Manager;
            var answers = manager.listaRespuestas.binding[0];
            Assert.Equal("Puntaje Sonidos =9 Puntaje Nombres =8", answers.RegistroPuntajeActividades.ConocimientoNombreSonidoPuntaje);
            // The recorded letters must match the activity's Letras one for one, in the same
            // order.
            Assert.Equal(string.Join(" ", play.Scene.Find(CL).GetComponent<ConocimientoLetras>().Letras), string.Join(" ", answers.ListaRespuestasConocimientoNombreSonidos.Select(a => a.Letra)));
            // Only the first ten entries are compared; 0110110110 is the name pattern for letters
            // 0 to 9.
            Assert.Equal("0110110110", string.Concat(answers.ListaRespuestasConocimientoNombreSonidos.Take(10).Select(a => a.nombreCorrecto)));
            Assert.NotEqual("", answers.RegistroTiempoActividades.ConocimientoNombreSonidoTiempo);
            Assert.True(manager.CL);
            Assert.True(play.Shown("WorldMap"));
            // A finished activity's map button shows the sprite named listo.
            Assert.Equal("listo", play.Scene.Find("BotonCL").GetComponent<UnityEngine.UI.Button>().image.sprite.name);
            Assert.Contains("Puntaje Nombres =8", play.File("TemporalFiles/TemporalData.json"));

            play.Run("call BotonCL");
            Assert.True(play.Shown($"{CL}.ConfirmRestartGO"));
            play.Run($"call {CL}.ConfirmRestartGO.Cancelar");
            play.FinishIncomplete();
            // FinishIncomplete writes one upload file, and that file must keep the first pupil's
            // letter score.
            Assert.Contains("Puntaje Sonidos =9", play.File("FilesToUpload/" + play.Uploads.Single()));

            // For a second pupil, a fully right example gives the first correction, so the earlier
            // retry does not carry over.
            play.StartPupil("Kinder", "402", "Luis");
            OpenLetters(play);
            play.Run($"call {CL}.BotonNomCorrectoEJ", $"call {CL}.BotonSonCorrectoEJ", $"call {CL}.Ejemplo.Confirmar");
            Assert.True(play.Shown($"{CL}.CorrecionTxT1"));
        }

        [Fact]
        public void LetterKnowledgeLeftAfterHalfAPairErasesAndCanBeAnsweredAgain()
        {
            using var play = Pupil();
            OpenLetters(play);
            LettersExample(play);
            Letter(play, true, true);
            // Only the name half of the second letter is answered before leaving. This still
            // erases every answer, letters included, and the flag stays false.
            play.Run($"call {CL}.BotonNomCorrecto", $"call {CL}.ActividadGO.Volver");
            var manager = play.Scene.Manager;
            Assert.False(manager.CL);
            Assert.All(manager.listaRespuestas.binding[0].ListaRespuestasConocimientoNombreSonidos, a => Assert.Equal("", a.Letra));
            Assert.True(play.Shown("WorldMap"));

            OpenLetters(play);
            LettersExample(play);
            play.Run($"call {CL}.BotonNomIncorrecto");
            // After reopening, the next name judgement lands on letter 0, so leaving also rewinds
            // the item index.
            Assert.Equal("0", manager.listaRespuestas.binding[0].ListaRespuestasConocimientoNombreSonidos[0].nombreCorrecto);
        }

        /// <summary>
        /// This opener waits 2.5 seconds rather than the 1.5 used by the other activities.
        /// </summary>
        internal static void OpenGrapheme(Play play) => play.Run("call BotonRG", $"call {RG}.PrePantalla.Empezar", "wait 2.5");

        internal static void GraphemeExample(Play play) => play.Run($"call {RG}.Ejemplo.a", $"call {RG}.Ejemplo.Siguiente", $"call {RG}.CorrecionTxT1.Continuar");

        /// <summary>
        /// A wrong answer taps the next question's key letter, wrapping from 11 back to 0. For
        /// example, a wrong answer to question 1 taps GraphemeKey[2].
        /// </summary>
        internal static void Grapheme(Play play, int question, bool right) => play.Run(
            $"call {RG}.Pregunta{question}.{(right ? Scene.GraphemeKey[question] : Scene.GraphemeKey[(question + 1) % 12])}", $"call {RG}.PreguntasGO.Siguiente", "wait 2");

        [Fact]
        public void GraphemeRecognitionRetriesTheExampleAndScoresTwelveQuestions()
        {
            using var play = Pupil();
            OpenGrapheme(play);
            play.Run($"call {RG}.Ejemplo.e", $"call {RG}.Ejemplo.Siguiente");
            Assert.True(play.Shown($"{RG}.CorrecionTxT2"));
            play.Run($"call {RG}.CorrecionTxT2.Continuar");
            GraphemeExample(play);
            // The right example gives back the instruction and the parrot, which now reads the question.
            play.Run("wait 1.5", $"call {RG}.BotonInstruccion");
            Assert.Equal($"{RG}.audioInstrucciones", play.Playing);
            play.Run($"call {RG}.BotonLoro");
            Assert.Equal($"{RG}.audiosPreguntas.0", play.Playing);
            // Questions 1, 5 and 9 are answered wrong, which gives 101110111011 and 9 right.
            for (int i = 0; i < 12; i++) Grapheme(play, i, i % 4 != 1);

            var manager = play.Scene.Manager;
            var answers = manager.listaRespuestas.binding[0];
            Assert.Equal("101110111011", string.Concat(answers.ListaRespuestasReconocimientoGrafema.Select(a => a.respuestaCorrecta)));
            // Question 1 was answered wrong, so its selected letter is question 2's key.
            Assert.Equal(("m", "p"), (answers.ListaRespuestasReconocimientoGrafema[0].LetraSeleccionada, answers.ListaRespuestasReconocimientoGrafema[1].LetraSeleccionada));
            Assert.Equal(9, answers.RegistroPuntajeActividades.ReconocimientoGrafemaPuntaje);
            Assert.NotEqual("", answers.RegistroTiempoActividades.ReconocimientoGrafemaTiempo);
            Assert.True(manager.RG);
            Assert.True(play.Shown("WorldMap"));
            Assert.Contains("\"ReconocimientoGrafemaPuntaje\":9", play.File("TemporalFiles/TemporalData.json"));
        }

        [Fact]
        public void GraphemeNextWithoutALetterKeepsTheQuestionAnswerableAndLeavingErases()
        {
            using var play = Pupil();
            OpenGrapheme(play);
            GraphemeExample(play);
            // Pressing Siguiente with no letter chosen leaves question 0 open.
            play.Run($"call {RG}.PreguntasGO.Siguiente");
            // A second next in the pause answers nothing more.
            play.Run($"call {RG}.Pregunta0.m", $"call {RG}.PreguntasGO.Siguiente", $"call {RG}.PreguntasGO.Siguiente", "wait 2");
            // Question 1 was never reached, so its entry is still null rather than the empty
            // string written on leaving.
            Assert.Equal(("1", (string)null), (play.Scene.Manager.listaRespuestas.binding[0].ListaRespuestasReconocimientoGrafema[0].respuestaCorrecta,
                play.Scene.Manager.listaRespuestas.binding[0].ListaRespuestasReconocimientoGrafema[1].respuestaCorrecta));

            play.Run($"call {RG}.Pregunta1.s", $"call {RG}.PreguntasGO.Siguiente", $"call {RG}.ActividadGO.Volver");
            Assert.False(play.Scene.Manager.RG);
            Assert.All(play.Scene.Manager.listaRespuestas.binding[0].ListaRespuestasReconocimientoGrafema, a => Assert.Equal("", a.respuestaCorrecta));
            Assert.True(play.Shown("WorldMap"));

            OpenGrapheme(play);
            GraphemeExample(play);
            // Reopening starts at question 0, not at the question that was open when the activity
            // was left.
            Assert.False(play.Shown($"{RG}.Pregunta1"));
            Grapheme(play, 0, true);
            Assert.Equal("1", play.Scene.Manager.listaRespuestas.binding[0].ListaRespuestasReconocimientoGrafema[0].respuestaCorrecta);
        }

        /// <summary>
        /// Each page turn is followed by a 1.5-second wait before the next command.
        /// </summary>
        internal static void Next(Play play) => play.Run($"call {VD}.NextPageButton", "wait 1.5");

        internal static void OpenNaming(Play play) => play.Run("call BotonVD", $"call {VD}.PrePantalla.Empezar", "wait 1.5");

        /// <summary>One part from its first instruction page: the second page, then the grid, timed, with the examiner's error taps.</summary>
        internal static void Grid(Play play, int errors)
        {
            Next(play);
            Next(play);
            // The error taps happen while the grid is timed. The 5-second wait is the naming time
            // that Part's last page turn records.
            play.Run(Enumerable.Repeat($"call {VD}.botonErrores", errors).Append("wait 5").ToArray());
        }

        /// <summary>A whole part; the last next records its time and opens the next part (or ends the activity).</summary>
        internal static void Part(Play play, int errors)
        {
            Grid(play, errors);
            Next(play);
        }

        [Fact]
        public void NamingSpeedTimesThreePartsAndCountsTheirErrors()
        {
            using var play = Pupil();
            OpenNaming(play);
            // The parts run figures, colors, then numbers, so the error counts 2, 0 and 3 are
            // expected in that order.
            Part(play, 2);
            Part(play, 0);
            Part(play, 3);

            var manager = play.Scene.Manager;
            var answers = manager.listaRespuestas.binding[0];
            Assert.Equal((2, 0, 3), (answers.RegistroPuntajeActividades.ErroresFigurasVelocidadDeDenominacion,
                answers.RegistroPuntajeActividades.ErroresColoresVelocidadDeDenominacion, answers.RegistroPuntajeActividades.ErroresNumerosVelocidadDeDenominacion));
            foreach (var time in new[] { answers.RegistroTiempoActividades.TiempoFigurasVelocidadDeDenominacion,
                answers.RegistroTiempoActividades.TiempoColoresVelocidadDeDenominacion, answers.RegistroTiempoActividades.TiempoNumerosVelocidadDeDenominacion })
                Assert.InRange(int.Parse(time), 5000, 8000);
            Assert.True(manager.VD && manager.VelDenObjetos && manager.VelDenColores && manager.VelDenNumeros);
            Assert.True(play.Shown("WorldMap"));
            // The stopwatch must be inactive once all three parts have ended.
            Assert.False(play.Scene.Stopwatch.stopwatchActive);
            Assert.Contains("\"ErroresNumerosVelocidadDeDenominacion\":3", play.File("TemporalFiles/TemporalData.json"));
        }

        [Fact]
        public void NamingSpeedSkippedOrLeftStopsTheStopwatchAndErasesAnUnfinishedPart()
        {
            using var play = Pupil();
            OpenNaming(play);
            play.Run($"call {VD}.BotonInstruccion");
            Assert.Equal($"{VD}.AudiosInstrucciones.0", play.Playing);
            // The skip button moves from the first part straight to the colors part.
            play.Run($"call {VD}.SkipButton", "wait 1.5");
            Assert.Equal("colores", play.Scene.Find(VD).GetComponent<VelocidadDenominacion>().idActividad);
            Grid(play, 1);
            // Leaving from inside the colors grid drops that part's one error and stops the
            // stopwatch.
            play.Run($"call {VD}.botonAtras");
            var manager = play.Scene.Manager;
            Assert.False(manager.VD);
            Assert.Equal(0, manager.listaRespuestas.binding[0].RegistroPuntajeActividades.ErroresColoresVelocidadDeDenominacion);
            Assert.False(play.Scene.Stopwatch.stopwatchActive);

            OpenNaming(play);
            Part(play, 1);
            Part(play, 0);
            Grid(play, 2);
            // Skipping from the numbers grid with the third confirm option keeps the two finished
            // parts but leaves numbers unfinished. The stopwatch stops and the map comes back.
            play.Run($"call {VD}.BotonSubItemButton", $"call {VD}.ConfirmSkipGO.3");
            Assert.True(manager.VelDenObjetos && manager.VelDenColores);
            Assert.False(manager.VelDenNumeros);
            Assert.False(play.Scene.Stopwatch.stopwatchActive);
            Assert.True(play.Shown("WorldMap"));
        }
    }
}
