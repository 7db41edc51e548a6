/*
 * Drives the Kinder phonological chain through scripted scene commands and checks what the game
 * records: syllable counting behind map button CF, then five three-option activities reached one
 * after another. Each test starts a signed-in pupil through Play.Pupil. Shared helpers build the
 * command lines for drum taps, option choices and waits, so tests differ only in tap counts, sides
 * chosen and exit buttons. Answers, scores, times and done flags are read from the scene's
 * manager. For the three-option activities they are reached by reflection, because their fields
 * are named after the activity.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>The phonological awareness chain (map button CF): syllable counting, then the five three-option activities.</summary>
    public class PhonologicalTests
    {
        /// <summary>
        /// Order in which the activities hand on; the scoring theory expects the entry after the
        /// one just finished to be shown on the map, and checks nothing after the last.
        /// </summary>
        internal static readonly string[] Chain = { "SilabaInicial", "SilabaFinal", "SonidoInicial", "SonidoFinal", "SintesisFonemica" };
        // The scene's answer key for items 0 to 6 of every three-option activity.
        internal static readonly string[] Key = { "Centro", "Izquierda", "Derecha", "Centro", "Derecha", "Izquierda", "Centro" };

        /// <summary>
        /// All tests here but the demo one start this way: signed in, a Kinder course test for one
        /// typed pupil, with the map open.
        /// </summary>
        static Play Pupil() => Play.Pupil("Kinder", "301", "Tomás");

        /// <summary>
        /// One drum tap per command, so n taps count n syllables for the current item until
        /// nextButton submits it.
        /// </summary>
        internal static string[] Taps(int n) => Enumerable.Repeat("call SegmentacionSilabica.TamborButton", n).ToArray();

        /// <summary>Opens syllable counting from the map and answers the example right.</summary>
        internal static void OpenSegmentacion(Play play) => play.Run(new[] { "call BotonCF", "call SegmentacionSilabica.PrePantalla.Empezar", "wait 2" }
            .Concat(Taps(2)).Concat(new[] { "call SegmentacionSilabica.nextButton", "call SegmentacionSilabica.popUpEjemploBien.Continuar" }).ToArray());

        /// <summary>Items 1 to 6 with these tap counts (the key is 3 3 1 2 3 4).</summary>
        internal static void CountSyllables(Play play, params int[] taps)
        {
            // Each item is a run of taps closed by nextButton; against the key 3 3 1 2 3 4, the
            // counts 3 1 1 2 3 2 grade as 1 0 1 1 1 0, a score of 4.
            foreach (int n in taps) play.Run(Taps(n).Append("call SegmentacionSilabica.nextButton").ToArray());
        }

        /// <summary>Opens a three-option activity from its place on the map and waits out the instruction and the three previews.</summary>
        internal static void OpenThree(Play play, string activity) => play.Run($"call {activity}", $"call {activity}.PrePantalla.Empezar", "wait 8");

        /// <summary>
        /// Pressing a side only marks it; BotonConfirmar then submits the marked option for
        /// grading.
        /// </summary>
        internal static void Choose(Play play, string activity, string side) => play.Run($"call {activity}.Boton{side}", $"call {activity}.BotonConfirmar");

        /// <summary>The example answered right, its popup closed, then items 1 on with the given right (true) or wrong answers.</summary>
        internal static void PlayThree(Play play, string activity, params bool[] right)
        {
            OpenThree(play, activity);
            // Key[0] is the example's right side, so the example takes the popUpBien path, which
            // is closed next.
            Choose(play, activity, Key[0]);
            play.Run($"call {activity}.popUpBien.Continuar", "wait 10");
            for (int i = 1; i <= right.Length; i++)
            {
                // A wrong answer takes Centro, or Izquierda when the key itself is Centro, so it
                // never matches the key: item 2 (key Derecha) answered wrong picks Centro, item 3
                // (key Centro) would pick Izquierda.
                Choose(play, activity, right[i - 1] ? Key[i] : Key[i] == "Centro" ? "Izquierda" : "Centro");
                play.Run("wait 10");
            }
        }

        /// <summary>
        /// Right, wrong, right, right, wrong, right for items 1 to 6, so every activity should
        /// record 1 0 1 1 0 1 and a score of 4.
        /// </summary>
        internal static readonly bool[] Mixed = { true, false, true, true, false, true };

        [Fact]
        public void SyllableCountingScoresSixItemsAndHandsOnToInitialSyllable()
        {
            using var play = Pupil();
            OpenSegmentacion(play);
            // Once the example is done the first item is loaded, and its syllable count is 3, the
            // first entry of the key.
            Assert.Equal(3, play.Scene.Find("SegmentacionSilabica").GetComponent<SegmentacionSilabica>().silabasPreguntaActual);
            CountSyllables(play, 3, 1, 1, 2, 3, 2);

            var manager = play.Scene.Manager;
            var answers = manager.listaRespuestas.binding[0];
            // respuestaCorrecta grades each count against the key, while contadorSilabas keeps the
            // taps as given, wrong counts included.
            Assert.Equal("1 0 1 1 1 0", string.Join(" ", answers.ListaRespuestasSegmentacionSilabica.Select(a => a.respuestaCorrecta)));
            Assert.Equal("3 1 1 2 3 2", string.Join(" ", answers.ListaRespuestasSegmentacionSilabica.Select(a => a.contadorSilabas)));
            Assert.Equal(4, answers.RegistroPuntajeActividades.SegmentacionSilabicaPuntaje);
            Assert.NotEqual("", answers.RegistroTiempoActividades.SegmentacionSilabicaTiempo);
            // CF marks the map button done and SegmentSilabica the activity; the star counter
            // reads 4 here, the same as the score.
            Assert.True(manager.CF && manager.SegmentSilabica);
            Assert.Equal(4, manager.StarsCounter);
            // Finishing returns to the map and shows SilabaInicial, the first entry of Chain.
            Assert.True(play.Shown("WorldMap") && play.Shown("SilabaInicial"));
            Assert.False(play.Shown("SegmentacionSilabica.screenSegmentacionSilabica"));
            Assert.Contains("\"SegmentacionSilabicaPuntaje\":4", play.File("TemporalFiles/TemporalData.json"));
            // Ending the test from the map writes exactly one upload file, and its first item
            // record holds 3 taps graded right.
            play.FinishIncomplete();
            Assert.Contains("\"contadorSilabas\":\"3\",\"respuestaCorrecta\":\"1\"", play.File("FilesToUpload/" + play.Uploads.Single()));
        }

        [Fact]
        public void SyllableCountingExampleRetriesAfterAWrongCount()
        {
            using var play = Pupil();
            // OpenSegmentacion answers the example with two taps, so a single tap is wrong and
            // opens popUpEjemploMal instead of the first item.
            play.Run("call BotonCF", "call SegmentacionSilabica.PrePantalla.Empezar", "wait 2", "call SegmentacionSilabica.TamborButton", "call SegmentacionSilabica.nextButton");
            Assert.True(play.Shown("SegmentacionSilabica.popUpEjemploMal"));
            play.Run("call SegmentacionSilabica.popUpEjemploMal.Continuar");
            var ss = play.Scene.Find("SegmentacionSilabica").GetComponent<SegmentacionSilabica>();
            // Closing the wrong-answer popup resets both the question index and the tap count to
            // zero, and no item is graded yet, so the concatenation is empty.
            Assert.Equal((0, 0), (ss.currentPregunta, ss.contadorSilabas));
            Assert.Equal("", string.Concat(play.Scene.Manager.listaRespuestas.binding[0].ListaRespuestasSegmentacionSilabica.Select(a => a.respuestaCorrecta)));
        }

        [Fact]
        public void SyllableCountingLeftHalfWayErasesItsAnswersAndAFinishedOneAsksToRestart()
        {
            using var play = Pupil();
            OpenSegmentacion(play);
            CountSyllables(play, 3, 3);
            // Volver after two of six items returns to the map, clears the done flag and blanks
            // every recorded answer.
            play.Run("call SegmentacionSilabica.screenSegmentacionSilabica.Volver");
            var manager = play.Scene.Manager;
            Assert.True(play.Shown("WorldMap"));
            Assert.False(manager.CF);
            Assert.All(manager.listaRespuestas.binding[0].ListaRespuestasSegmentacionSilabica, a => Assert.Equal("", a.respuestaCorrecta));

            OpenSegmentacion(play);
            CountSyllables(play, 3, 3);
            // Terminar halfway also leaves nothing graded right in the temporal data, even though
            // item 1 was counted correctly.
            play.Run("call SegmentacionSilabica.screenSegmentacionSilabica.Terminar");
            Assert.DoesNotContain("\"respuestaCorrecta\":\"1\"", play.File("TemporalFiles/TemporalData.json"));

            OpenSegmentacion(play);
            CountSyllables(play, 3, 3, 1, 2, 3, 4);
            // With all six items counted, pressing CF again asks to restart instead of reopening
            // the screen; Reiniciar then shows the activity screen again.
            play.Run("call BotonCF");
            Assert.True(play.Shown("SegmentacionSilabica.ConfirmRestartGO"));
            Assert.False(play.Shown("SegmentacionSilabica.screenSegmentacionSilabica"));
            play.Run("call SegmentacionSilabica.ConfirmRestartGO.Reiniciar");
            Assert.True(play.Shown("SegmentacionSilabica.screenSegmentacionSilabica"));
            Assert.False(play.Shown("SegmentacionSilabica.ConfirmRestartGO"));
        }

        [Theory]
        [InlineData("SilabaInicial")]
        [InlineData("SilabaFinal")]
        [InlineData("SonidoInicial")]
        [InlineData("SonidoFinal")]
        [InlineData("SintesisFonemica")]
        public void ThreeOptionActivityScoresItsItemsAndHandsOn(string activity)
        {
            using var play = Pupil();
            // Activating the object directly makes the activity reachable without playing the ones
            // before it in the chain.
            play.Run($"call {activity} SetActive True");
            PlayThree(play, activity, Mixed);

            var answers = play.Scene.Manager.listaRespuestas.binding[0];
            // Each activity keeps its answers in a field named ListaRespuestas plus its name on
            // item, and its score, time and done flag in fields named the same way, hence the
            // reflection.
            var list = (System.Collections.IEnumerable)typeof(item).GetField("ListaRespuestas" + activity).GetValue(answers);
            Assert.Equal("1 0 1 1 0 1", string.Join(" ", list.Cast<object>().Select(a => a.GetType().GetField("respuestaCorrecta").GetValue(a))));
            // Every item records which option was marked, the wrong ones as well.
            Assert.All(list.Cast<object>(), a => Assert.NotEqual("", a.GetType().GetField("alternativaMarcada").GetValue(a)));
            Assert.Equal(4, typeof(puntajesActividades).GetField(activity + "Puntaje").GetValue(answers.RegistroPuntajeActividades));
            Assert.NotEqual("", typeof(tiemposActividades).GetField(activity + "Tiempo").GetValue(answers.RegistroTiempoActividades));
            Assert.True((bool)typeof(ManagerRespuestas).GetField(activity).GetValue(play.Scene.Manager));
            Assert.True(play.Shown("WorldMap"));
            Assert.False(play.Shown(activity + ".Actividad"));
            // For SintesisFonemica, last in Chain, next equals the length and no successor is
            // checked.
            int next = System.Array.IndexOf(Chain, activity) + 1;
            if (next < Chain.Length) Assert.True(play.Shown(Chain[next]));
            // The map button CF shows the listo sprite after this activity finishes.
            Assert.Equal("listo", play.Scene.Find("BotonCF").GetComponent<UnityEngine.UI.Button>().image.sprite.name);

            // Reached again (the chain or a restart shows it), it starts from its example.
            play.Run($"call {activity} SetActive True");
            OpenThree(play, activity);
            // Played again, the first confirm grades the example rather than item 1, so the
            // example's popup comes back.
            Choose(play, activity, Key[0]);
            Assert.True(play.Shown(activity + ".popUpBien"));
        }

        [Theory]
        [InlineData("SilabaInicial", "Terminar", "Volver")]
        [InlineData("SilabaFinal", "Terminar", "Terminar")]
        [InlineData("SonidoInicial", "Terminar", "Volver")]
        [InlineData("SonidoFinal", "Terminar", "Terminar")]
        [InlineData("SintesisFonemica", "Volver", "Volver")]
        public void ThreeOptionExampleRetriesAndLeavingHalfWayErasesTheAnswers(string activity, string end, string leave)
        {
            using var play = Pupil();
            play.Run($"call {activity} SetActive True");
            OpenThree(play, activity);
            // Izquierda is wrong for the example, whose key is Centro.
            Choose(play, activity, "Izquierda");
            Assert.True(play.Shown(activity + ".popUpMal"));
            // Calling changePaginaEjemplo on the activity is expected to leave no audio playing.
            play.Run($"call {activity} changePaginaEjemplo");
            Assert.False(play.Scene.Audio.currentAudio.isPlaying);
            // The exit button differs per row, Terminar or Volver; either one closes the
            // wrong-answer popup and returns to the map.
            play.Run($"call {activity}.Actividad.{end}");
            Assert.False(play.Scene.Find(activity + ".popUpMal").activeSelf);
            Assert.True(play.Shown("WorldMap"));

            play.Run($"call {activity} SetActive True");
            OpenThree(play, activity);
            Choose(play, activity, "Izquierda");
            // After popUpMal is closed the example is asked again, so the right side now reaches
            // popUpBien.
            play.Run($"call {activity}.popUpMal.Continuar", "wait 8");
            Choose(play, activity, Key[0]);
            Assert.True(play.Shown(activity + ".popUpBien"));
            play.Run($"call {activity}.popUpBien.Continuar", "wait 10");
            Choose(play, activity, Key[1]);
            // A second confirm straight after item 1's own confirm must not grade item 1 again.
            play.Run($"call {activity}.BotonConfirmar", "wait 10");
            // Confirmed with no option chosen on the new item: nothing is graded and the item stays answerable.
            play.Run($"call {activity}.BotonConfirmar", "wait 10");
            Choose(play, activity, Key[2]);
            play.Run("wait 10");
            var script = play.Scene.Find(activity).GetComponents<UnityEngine.MonoBehaviour>().Single(c => c.GetType().Name == activity);
            // Items 1 and 2, both right, leave the script on item 3 with 2 points, so the extra
            // confirms counted for nothing.
            Assert.Equal((3, 2), ((int)script.GetType().GetField("preguntaActual").GetValue(script), (int)script.GetType().GetField("puntajeRespuestas").GetValue(script)));
            // Leaving by the row's exit button after two items erases the answers and clears the
            // done flag, as for syllable counting.
            play.Run($"call {activity}.Actividad.{leave}");

            var list = (System.Collections.IEnumerable)typeof(item).GetField("ListaRespuestas" + activity).GetValue(play.Scene.Manager.listaRespuestas.binding[0]);
            Assert.All(list.Cast<object>(), a => Assert.Equal("", a.GetType().GetField("respuestaCorrecta").GetValue(a)));
            Assert.False((bool)typeof(ManagerRespuestas).GetField(activity).GetValue(play.Scene.Manager));
            Assert.True(play.Shown("WorldMap"));
        }

        [Fact]
        public void ADemoRunWritesNothing()
        {
            // No sign-in and no pupil: the demo entry on the login screen is enough for CF to be
            // playable.
            using var play = new Play();
            play.Run("call LoginScreen.Demo");
            OpenSegmentacion(play);
            CountSyllables(play, 3, 3, 1, 2, 3, 4);
            Assert.True(play.Scene.Manager.CF);
            // The demo completes the activity in memory but creates neither the temporal data
            // folder nor the saved user data file.
            Assert.False(play.Exists("TemporalFiles"));
            Assert.False(play.Exists("ABCEDETIUserSavedData.json"));
        }
    }
}
