/*
 * Drives the reading and listening comprehension activities through the Play harness with script
 * commands such as "call" and "wait", then reads the results back from the manager's first binding
 * entry. Static helpers open an activity, pass its example and answer one item. The tests chain
 * them in the order the screens need: open, example, items, then finish or leave. The helpers are
 * internal so other test classes can reuse the same steps, and each test starts from a fresh pupil
 * made by Pupil().
 */
using System.Linq;
using Example;
using Xunit;

namespace Game.Tests
{
    /// <summary>Sentence (CLF) and text (CLT) reading comprehension, and listening comprehension (CO).</summary>
    public class ComprehensionTests
    {
        /// <summary>
        /// Each constant is the prefix of the object paths in the script commands, so renaming an
        /// activity object in the scene means changing it here.
        /// </summary>
        internal const string CLF = "ComprensionLectoraFrases", CLT = "ComprensionLectoraTexto", CO = "FluidezNivelPalabraScript";

        static Play Pupil() => Play.Pupil("Primero", "601", "Sofía");

        internal static void OpenSentences(Play play) => play.Run("call BotonCLF", $"call {CLF}.PrePantalla.Empezar", "wait 1.5");

        internal static void SentencesExample(Play play) => play.Run($"call {CLF}.Ejemplo.centro", $"call {CLF}.EjemploGO.Siguiente", $"call {CLF}.CorrecionTxT1.Continuar");

        /// <summary>
        /// The helper assumes the right option for sentence i is Scene.Sides[i % 3] and takes the
        /// next entry as a wrong one. The 2-second wait separates one answer from the next tap.
        /// </summary>
        internal static void Sentence(Play play, int i, bool right) => play.Run($"call {CLF}.Pregunta{i}.{Scene.Sides[(i + (right ? 0 : 1)) % 3]}", "wait 2");

        [Fact]
        public void SentenceComprehensionGivesTheExampleItsFeedbackAndScoresTenSentences()
        {
            using var play = Pupil();
            // The right option tapped during the instruction is not taken.
            play.Run("call BotonCLF", $"call {CLF}.PrePantalla.Empezar", $"call {CLF}.Ejemplo.centro", "wait 1.5", $"call {CLF}.EjemploGO.Siguiente");
            // The right option was tapped before the "wait 1.5", while the instruction was still
            // on. It is not taken, so the example counts as missed and the second correction
            // appears.
            Assert.True(play.Shown($"{CLF}.CorrecionTxT2"));
            play.Run($"call {CLF}.CorrecionTxT2.Continuar", $"call {CLF}.Ejemplo.centro", $"call {CLF}.EjemploGO.Siguiente");
            Assert.True(play.Shown($"{CLF}.CorrecionTxT1"));
            play.Run($"call {CLF}.CorrecionTxT1.Continuar");
            // Sentences 2, 5 and 8 are answered wrong, which gives the pattern 1101101101 and a
            // score of 7 out of 10.
            for (int i = 0; i < 10; i++) Sentence(play, i, i % 3 != 2);

            var manager = play.Scene.Manager;
            var answers = manager.listaRespuestas.binding[0];
            Assert.Equal("1101101101", string.Concat(answers.ListaRespuestasComprensionLectoraFrases.Select(a => a.respuestaCorrecta)));
            Assert.Equal("Pregunta0 izquierda", answers.ListaRespuestasComprensionLectoraFrases[0].alternativaMarcada);
            Assert.Equal(7, answers.RegistroPuntajeActividades.ComprensionLectoraFrasesPuntaje);
            Assert.NotEqual("", answers.RegistroTiempoActividades.ComprensionLectoraFrasesTiempo);
            Assert.True(manager.CLF);
            Assert.True(play.Shown("WorldMap"));
            // The score must reach the temporary data file as well as the in-memory record.
            Assert.Contains("\"ComprensionLectoraFrasesPuntaje\":7", play.File("TemporalFiles/TemporalData.json"));
        }

        [Fact]
        public void SentenceComprehensionLeftHalfWayErasesAndAFinishedOneAsksToRestart()
        {
            using var play = Pupil();
            OpenSentences(play);
            SentencesExample(play);
            // Leaving after one answered sentence resets every answer to an empty string, and the
            // activity's flag stays false.
            play.Run($"call {CLF}.Pregunta0.izquierda", $"call {CLF}.ActividadGO.Volver");
            Assert.False(play.Scene.Manager.CLF);
            Assert.All(play.Scene.Manager.listaRespuestas.binding[0].ListaRespuestasComprensionLectoraFrases, a => Assert.Equal("", a.respuestaCorrecta));

            OpenSentences(play);
            SentencesExample(play);
            for (int i = 0; i < 10; i++) Sentence(play, i, true);
            // Tapping the map button of a finished activity opens a restart confirmation instead
            // of the activity.
            play.Run("call BotonCLF");
            Assert.True(play.Shown($"{CLF}.ConfirmRestartGO"));
        }

        /// <summary>
        /// Opens the text, taps the examiner's error button once per reading error, and waits 10
        /// seconds before ending the reading. The recorded reading time should therefore be close
        /// to 10000.
        /// </summary>
        internal static void ReadText(Play play, int errors) => play.Run(new[] { "call BotonCLT", $"call {CLT}.PrePantalla.Empezar", "wait 1.5", $"call {CLT}.MostrarTextoButton" }
            .Concat(Enumerable.Repeat($"call {CLT}.TextButtons.Error", errors)).Concat(new[] { "wait 10", $"call {CLT}.TextButtons.Terminar", "wait 1.5" }).ToArray());

        [Fact]
        public void TextComprehensionTimesTheReadingAndScoresEightQuestions()
        {
            using var play = Pupil();
            ReadText(play, 3);
            Assert.True(play.Shown($"{CLT}.PreguntasActividadGO"));
            for (int i = 0; i < 8; i++)
                play.Run($"call {CLT}.Pregunta{i}.{(i % 4 == 3 ? "C" : Scene.TextKey[i])}", "wait 1.5");

            var manager = play.Scene.Manager;
            var answers = manager.listaRespuestas.binding[0];
            // The 10-second wait bounds the reading time. The eight 1.5-second waits add up to 12
            // seconds, which falls inside the range allowed for the questions.
            Assert.InRange(int.Parse(answers.RegistroTiempoActividades.ComprensionLectoraTextosTiempoTexto), 10000, 11000);
            Assert.InRange(int.Parse(answers.RegistroTiempoActividades.ComprensionLectoraTextosTiempoPreguntas), 10000, 14000);
            Assert.Equal((3, 6), (answers.RegistroPuntajeActividades.ComprensionLectoraTextoErroresLectura, answers.RegistroPuntajeActividades.ComprensionLectoraTextoPuntajePreguntas));
            Assert.Equal("11101110", string.Concat(answers.ListaRespuestasComprensionLectoraTexto.Select(a => a.respuestaCorrecta)));
            Assert.True(manager.CLT);
            Assert.True(play.Shown("WorldMap"));
        }

        [Fact]
        public void TextComprehensionLeftHalfWayErasesItsAnswers()
        {
            using var play = Pupil();
            ReadText(play, 1);
            play.Run($"call {CLT}.Pregunta0.A", $"call {CLT}.ActividadGO.Volver");
            var answers = play.Scene.Manager.listaRespuestas.binding[0];
            Assert.False(play.Scene.Manager.CLT);
            // Both the reading time and the error count go back to their empty values, so the next
            // reading starts clean.
            Assert.Equal(("", 0), (answers.RegistroTiempoActividades.ComprensionLectoraTextosTiempoTexto, answers.RegistroPuntajeActividades.ComprensionLectoraTextoErroresLectura));
            Assert.All(answers.ListaRespuestasComprensionLectoraTexto, a => Assert.Equal("", a.respuestaCorrecta));

            // After the reset, a new reading with no errors accepts an answer to question 0 again.
            ReadText(play, 0);
            play.Run($"call {CLT}.Pregunta0.A");
            Assert.Equal("1", answers.ListaRespuestasComprensionLectoraTexto[0].respuestaCorrecta);
        }

        // The listening comprehension's key, from its code: the right picture of questions 0 to 8.
        internal static readonly string[] ListeningKey = "Derecha Izquierda Centro Centro Izquierda Derecha Izquierda Centro Izquierda".Split(' ');

        /// <summary>
        /// The test relies on the 6-second wait after each picture being long enough before the
        /// next question's choice.
        /// </summary>
        internal static void Listen(Play play, string side) => play.Run($"call {CO}.Btn{side}", "wait 6");

        /// <summary>
        /// The 10-second wait lets the story run so that the answer screen is up, as the next test
        /// asserts.
        /// </summary>
        internal static void OpenListening(Play play) => play.Run("call BotonCO", $"call {CO}.PrePantalla.Empezar", "wait 10");

        [Fact]
        public void ListeningComprehensionPlaysTheStoryAndScoresNineQuestions()
        {
            using var play = Pupil();
            OpenListening(play);
            Assert.True(play.Shown($"{CO}.screenRespuestas"));
            // Questions 1, 4 and 7 get a wrong picture: Centro when the key is not Centro, and
            // Derecha when it is. This gives 101101101 and a score of 6 of 9.
            for (int i = 0; i < 9; i++) Listen(play, i % 3 == 1 ? (ListeningKey[i] == "Centro" ? "Derecha" : "Centro") : ListeningKey[i]);

            var manager = play.Scene.Manager;
            var answers = manager.listaRespuestas.binding[0];
            Assert.Equal("101101101", string.Concat(answers.ListaRespuestasComprensionOral.Select(a => a.respuestaCorrecta)));
            Assert.Equal("Era un loro", answers.ListaRespuestasComprensionOral[0].alternativaMarcada);
            Assert.Equal(6, answers.RegistroPuntajeActividades.ComprensionOralPuntaje);
            Assert.NotEqual("", answers.RegistroTiempoActividades.ComprensionOralTiempo);
            Assert.True(manager.CO);
            Assert.True(play.Shown("WorldMap"));
            Assert.Contains("\"ComprensionOralPuntaje\":6", play.File("TemporalFiles/TemporalData.json"));
        }

        [Fact]
        public void ListeningComprehensionLeftHalfWayErasesItsAnswers()
        {
            using var play = Pupil();
            OpenListening(play);
            // The instruction button plays the current question's audio, and the story button
            // still replays the story after an answer has been given.
            play.Run($"call {CO}.BtnInstruccion");
            Assert.Equal($"{CO}.audiosPreguntas.0", play.Playing);
            Listen(play, "Derecha");
            play.Run($"call {CO}.BtnHistoria");
            Assert.Equal($"{CO}.audioHistoria", play.Playing);
            play.Run($"call {CO}.Screen.Volver");
            Assert.False(play.Scene.Manager.CO);
            Assert.All(play.Scene.Manager.listaRespuestas.binding[0].ListaRespuestasComprensionOral, a => Assert.Equal("", a.respuestaCorrecta));
            Assert.True(play.Shown("WorldMap"));
        }
    }
}
