/*
 * Plays the first-grade reading activities through scene commands and checks scores, times, done
 * flags and saved data. Word reading hands on to pseudoword reading, and fluency sorts 34 words
 * into chests by drag and drop. Helpers build timed press sequences whose wrong answers fall at
 * fixed positions, so every expected count follows from arithmetic on the loop index. Chests holds
 * the category each fluency word is graded against. Further tests run countdowns out, leave
 * halfway, hit the trap chest, and add a second hand-built draggable piece to check overlap
 * handling.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Word and pseudoword reading (LP) and reading fluency by drag and drop (FL).</summary>
    public class ReadingTests
    {
        /// <summary>
        /// Scene object names, also used as prefixes in command paths.
        /// </summary>
        internal const string LP = "LecturaPalabras", LPP = "LecturaPseudopalabras", FL = "FluidezDragDrop";

        /// <summary>
        /// Every test starts a signed-in pupil on a Primero course test with the map open.
        /// </summary>
        static Play Pupil() => Play.Pupil("Primero", "501", "Iván");

        internal static void Start(Play play, string activity) => play.Run($"call {activity}.PrePantalla.Empezar", "wait 1.5");

        /// <summary>
        /// Press i is wrong when i is a multiple of wrongEvery, the first press included: 45
        /// presses with wrongEvery 5 give 9 wrong (0, 5, ..., 40) and 36 right, each followed by
        /// 0.6 s.
        /// </summary>
        internal static void Words(Play play, string activity, int n, int wrongEvery) =>
            play.Run(Enumerable.Range(0, n).SelectMany(i => new[] { $"call {activity}.{(i % wrongEvery == 0 ? "BotonIncorrecto" : "BotonCorrecto")}", "wait 0.6" }).ToArray());

        [Fact]
        public void WordReadingHandsOnToPseudowordsWhichUnlockAtOnce()
        {
            using var play = Pupil();
            play.Run("call BotonLP");
            Start(play, LP);
            Words(play, LP, 45, 5);
            // A 46th press, right, ends word reading at 37 right and 9 wrong and brings up
            // pseudoword reading straight away.
            play.Run($"call {LP}.BotonCorrecto");
            Assert.True(play.Shown($"{LPP}.ActividadGO"));
            play.Run($"call {LPP}.PrePantalla.Empezar", "wait 1");
            var pseudo = play.Scene.Find(LPP).GetComponent<LecturaPseudopalabras>();
            // After only a second the pseudoword answer button already takes presses.
            Assert.True(pseudo.BotonCorrecto.interactable);
            // With wrongEvery 2 the even presses 0 to 44 are wrong, giving 23 wrong and 22 right;
            // the extra press below makes 23 right.
            Words(play, LPP, 45, 2);
            play.Run($"call {LPP}.BotonCorrecto");

            var manager = play.Scene.Manager;
            var scores = manager.listaRespuestas.binding[0].RegistroPuntajeActividades;
            Assert.Equal((37, 9, 23, 23), (scores.LecturaPalabrasPuntaje, scores.LecturaPalabrasRespuestasIncorrectas, scores.LecturaPseudopalabrasPuntaje, scores.LecturaPseudopalabrasRespuestasIncorrectas));
            var times = manager.listaRespuestas.binding[0].RegistroTiempoActividades;
            // Times are in milliseconds: 45 presses at 0.6 s make about 27000, inside the bounds.
            Assert.InRange(int.Parse(times.LecturaPalabrasTiempo), 25000, 40000);
            Assert.InRange(int.Parse(times.LecturaPseudopalabrasTiempo), 25000, 40000);
            Assert.True(manager.LP && manager.LecturaPseudoP);
            Assert.True(play.Shown("WorldMap"));
            Assert.Equal("listo", play.Scene.Find("BotonLP").GetComponent<UnityEngine.UI.Button>().image.sprite.name);
            Assert.Contains("\"LecturaPseudopalabrasPuntaje\":23", play.File("TemporalFiles/TemporalData.json"));

            FluencyExample(play);
            // After the example, dropping word 1 in its own chest moves PalabraActual on to 2.
            play.Run("wait 5", $"drag {FL}.PalabraDrag Cofre.{Chests[1]}");
            Assert.Equal(2, play.Scene.Find(FL).GetComponent<FluidezDragDrop>().PalabraActual);
        }

        [Fact]
        public void ReadingTimesOutAfterThreeMinutes()
        {
            using var play = Pupil();
            play.Run("call BotonLP");
            Start(play, LP);
            // Three presses with wrongEvery 2: presses 0 and 2 wrong, press 1 right, so the score
            // is 1.
            Words(play, LP, 3, 2);
            // Past the limit the activity ends by itself and records 180000 ms, not the 181 s
            // waited.
            play.Run("wait 181");
            var answers = play.Scene.Manager.listaRespuestas.binding[0];
            Assert.Equal("180000", answers.RegistroTiempoActividades.LecturaPalabrasTiempo);
            Assert.Equal(1, answers.RegistroPuntajeActividades.LecturaPalabrasPuntaje);
            Assert.True(play.Shown($"{LPP}.ActividadGO"));

            Start(play, LPP);
            // Two presses with wrongEvery 3: press 0 wrong, press 1 right.
            Words(play, LPP, 2, 3);
            play.Run("wait 181");
            Assert.Equal("180000", answers.RegistroTiempoActividades.LecturaPseudopalabrasTiempo);
            Assert.True(play.Scene.Manager.LecturaPseudoP);
            Assert.True(play.Shown("WorldMap"));
        }

        [Fact]
        public void WordReadingLeftHalfWayErasesItsScore()
        {
            using var play = Pupil();
            play.Run("call BotonLP");
            Start(play, LP);
            Words(play, LP, 4, 2);
            // Leaving after four presses clears the done flag, zeroes the score and stops the
            // countdown.
            play.Run($"call {LP}.ActividadGO.Volver");
            Assert.False(play.Scene.Manager.LP);
            Assert.Equal(0, play.Scene.Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.LecturaPalabrasPuntaje);
            Assert.True(play.Shown("WorldMap"));
            Assert.False(play.Scene.Stopwatch.countdownActive);
        }

        // The kind of each word 0 to 33, as checkAnswer scores them.
        internal static readonly string[] Chests = ("Comida Persona Comida Comida Persona Animales Persona Animales Comida Animales Animales Persona Animales Comida " +
            "Persona Comida Animales Animales Comida Persona Animales Comida Persona Animales Animales Comida Persona Comida Comida Animales Animales Animales Comida Animales").Split(' ');

        /// <summary>
        /// Returns a category other than the given one, so the drop is always graded wrong.
        /// </summary>
        internal static string Wrong(string chest) => chest == "Comida" ? "Persona" : "Comida";

        /// <summary>
        /// Word 0 (Comida) dropped in its own chest answers the example; closing CorrecionTxT1 then
        /// starts the scored words.
        /// </summary>
        internal static void FluencyExample(Play play) => play.Run("call BotonFL", $"call {FL}.PrePantalla.Empezar", "wait 1.5", $"drag {FL}.PalabraDrag Cofre.Comida",
            $"call {FL}.CorrecionTxT1.Continuar");

        [Fact]
        public void FluencyScoresEveryWordWithItsTime()
        {
            using var play = Pupil();
            // Dropping the example in Animales is wrong and opens CorrecionTxT2 with its hint
            // text.
            play.Run("call BotonFL", $"call {FL}.PrePantalla.Empezar", "wait 1.5", $"drag {FL}.PalabraDrag Cofre.Animales");
            Assert.True(play.Shown($"{FL}.CorrecionTxT2"));
            Assert.Equal("Inténtalo nuevamente, la palabra uva no es un animal.", play.Scene.Find(FL).GetComponent<FluidezDragDrop>().CorrecionTXT2Texto.text);
            // BotonInstruccion plays the instruction clip again during the example.
            play.Run($"call {FL}.CorrecionTxT2.Continuar", $"call {FL}.BotonInstruccion");
            Assert.Equal($"{FL}.audiosInstruccion", play.Playing);
            play.Run($"drag {FL}.PalabraDrag Cofre.Comida");
            Assert.True(play.Shown($"{FL}.CorrecionTxT1"));
            play.Run($"call {FL}.CorrecionTxT1.Continuar");
            // Every fourth word (4, 8, ..., 32) goes to a wrong chest: 8 of the 33 scored words,
            // which leaves 25 right.
            for (int word = 1; word <= 33; word++)
                play.Run("wait 1", $"drag {FL}.PalabraDrag Cofre.{(word % 4 == 0 ? Wrong(Chests[word]) : Chests[word])}");

            var manager = play.Scene.Manager;
            var answers = manager.listaRespuestas.binding[0];
            Assert.Equal(25, answers.RegistroPuntajeActividades.EficaciaLectoraPuntaje);
            Assert.Equal(33, answers.RegistroPuntajeActividades.EficaciaLectoraCantidadPalabrasRespondidas);
            // Words 1 to 3 are right and word 4 is wrong.
            Assert.Equal("1110", string.Concat(answers.ListaRespuestasItemEficaciaLectora.Take(4).Select(a => a.respuestaCorrecta)));
            // Each drop follows a one-second wait, so each per-word time lands near 1000 ms.
            Assert.All(answers.ListaRespuestasItemEficaciaLectora, a => Assert.InRange(int.Parse(a.tiempoRespuesta), 900, 1200));
            // The bounds fit time left rather than time used: about 33 s of play against a 180 s
            // countdown leaves near 147000 ms.
            Assert.InRange(int.Parse(answers.RegistroTiempoActividades.EficaciaLectoraTiempo), 140000, 150000);
            Assert.True(manager.FL);
            Assert.True(play.Shown("WorldMap"));
            Assert.Contains("\"EficaciaLectoraPuntaje\":25", play.File("TemporalFiles/TemporalData.json"));
        }

        [Fact]
        public void FluencyEndsWhenTheCountdownRunsOut()
        {
            using var play = Pupil();
            FluencyExample(play);
            // Chests[1] is Persona, so this single drop scores 1 before the countdown runs out.
            play.Run("wait 1", $"drag {FL}.PalabraDrag Cofre.Persona", "wait 181");
            var answers = play.Scene.Manager.listaRespuestas.binding[0];
            Assert.True(play.Scene.Manager.FL);
            Assert.Equal(1, answers.RegistroPuntajeActividades.EficaciaLectoraPuntaje);
            // With no time left the recorded time is at or just below zero, which again fits time
            // left.
            Assert.InRange(int.Parse(answers.RegistroTiempoActividades.EficaciaLectoraTiempo), -100, 0);
            Assert.True(play.Shown("WorldMap"));
        }

        [Fact]
        public void FluencyTrapSendsThePieceHomeBlocksDraggingAndLeavingErases()
        {
            using var play = Pupil();
            FluencyExample(play);
            // The drop on the trap sends the piece home, and the drop straight after it is not
            // taken.
            play.Run($"drag {FL}.PalabraDrag Cofre.Trampa", $"drag {FL}.PalabraDrag Cofre.Persona");
            var fl = play.Scene.Find(FL).GetComponent<FluidezDragDrop>();
            Assert.Equal(1, fl.PalabraActual);
            // (0, -100) is where the piece rests between words.
            Assert.Equal(-100, fl.PalabraDrag.transform.position.y);
            // Half a second later dragging works again, and word 1 is graded.
            play.Run("wait 0.5", $"drag {FL}.PalabraDrag Cofre.Persona");
            Assert.Equal(2, fl.PalabraActual);

            // Volver erases the per-word answers and the count of words answered.
            play.Run($"call {FL}.ActividadGO.Volver");
            Assert.False(play.Scene.Manager.FL);
            Assert.All(play.Scene.Manager.listaRespuestas.binding[0].ListaRespuestasItemEficaciaLectora, a => Assert.Equal("", a.respuestaCorrecta));
            Assert.Equal(0, play.Scene.Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.EficaciaLectoraCantidadPalabrasRespondidas);
            Assert.True(play.Shown("WorldMap"));
        }

        [Fact]
        public void OfTwoOverlappingPiecesTheOneDraggedLastIsMoved()
        {
            using var play = Pupil();
            FluencyExample(play);
            // A second piece on the same game panel, 300 units to the right, given the collider
            // and drag components the word piece has.
            var other = play.Scene.Obj("OtraPieza", play.Scene.Find($"{FL}.Juego"));
            other.transform.position = new Vector3(300, 0);
            other.AddComponent<Collider2D>();
            other.AddComponent<Draggable>();
            var drag = other.AddComponent<DragAndDropUIElements>();
            drag.ManagerActividad = play.Scene.Find(FL).GetComponent<FluidezDragDrop>();
            // The drag component's canvas field is private, so it is filled by reflection with the
            // scene's Canvas.
            typeof(DragAndDropUIElements).GetField("canvas", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .SetValue(drag, play.Scene.Find("Canvas").GetComponent<Canvas>());
            // Drags the new piece onto the word piece.
            play.Run("wait 0.1", $"drag OtraPieza {FL}.PalabraDrag");

            // The word piece keeps its resting place at (0, -100).
            Assert.Equal((0f, -100f), (play.Scene.Find($"{FL}.PalabraDrag").transform.position.x, play.Scene.Find($"{FL}.PalabraDrag").transform.position.y));
            // Nudged from where it lay until the two just touch.
            Assert.Equal(0f, other.GetComponent<Collider2D>().Distance(play.Scene.Find($"{FL}.PalabraDrag").GetComponent<Collider2D>()).distance, 3);
        }
    }
}
