/*
 * Whole-test scenarios that build one run per pupil from the helpers of the per-activity test
 * classes, aliased as P, L, R and C. Each activity helper below opens its activity and answers
 * every item. PlayAll checks that the finish button stays hidden before each activity and that the
 * world map comes back after it, then expects the finish button once all are done. FinishAndSync
 * finishes the test, reads the single upload file, syncs it, and checks that the server received a
 * body with the same pupil code. Each test then asserts the scores and times in the returned
 * DatatoSave.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;
using P = Game.Tests.PhonologicalTests;
using L = Game.Tests.LettersTests;
using R = Game.Tests.ReadingTests;
using C = Game.Tests.ComprehensionTests;

namespace Game.Tests
{
    /// <summary>Whole tests, from sign-in to sync, where the activities meet.</summary>
    public class WholeTestTests
    {
        /// <summary>
        /// Syllable counting first, then every activity in P.Chain with the P.Mixed answers; the
        /// Kinder run expects 6 for segmentation and 4 for each chained activity.
        /// </summary>
        static void PhonologicalAwareness(Play play)
        {
            P.OpenSegmentacion(play);
            P.CountSyllables(play, 3, 3, 1, 2, 3, 4);
            foreach (var activity in P.Chain) P.PlayThree(play, activity, P.Mixed);
        }

        static void Listening(Play play)
        {
            C.OpenListening(play);
            // Nine answers from the listening key, which gives the oral comprehension score of 9
            // checked later.
            for (int i = 0; i < 9; i++) C.Listen(play, C.ListeningKey[i]);
        }

        static void Grapheme(Play play)
        {
            L.OpenGrapheme(play);
            L.GraphemeExample(play);
            // Twelve graphemes, all answered true, which gives a recognition score of 12.
            for (int i = 0; i < 12; i++) L.Grapheme(play, i, true);
        }

        static void NamingSpeed(Play play)
        {
            L.OpenNaming(play);
            // Each of the three parts is played with argument 1, and the Kinder run expects 1
            // error each for figures, colours and numbers.
            for (int part = 0; part < 3; part++) L.Part(play, 1);
        }

        static void Letters(Play play)
        {
            L.OpenLetters(play);
            L.LettersExample(play);
            // The second argument is always true and the third is true only for even i (0, 2, ...
            // 10), which gives the "Puntaje Sonidos =6 Puntaje Nombres =12" string.
            for (int i = 0; i < 12; i++) L.Letter(play, true, i % 2 == 0);
        }

        static void Reading(Play play)
        {
            // Both lists, words (LP) and pseudowords (LPP), are played with the same arguments;
            // the first-grade run expects 34 for each.
            play.Run("call BotonLP");
            R.Start(play, R.LP);
            R.Words(play, R.LP, 46, 4);
            R.Start(play, R.LPP);
            R.Words(play, R.LPP, 46, 4);
        }

        static void Fluency(Play play)
        {
            R.FluencyExample(play);
            // Words are numbered from 1 and each is dragged to the chest R.Chests gives for it; 33
            // drags match a fluency score of 33.
            for (int word = 1; word <= 33; word++) play.Run("wait 1", $"drag {R.FL}.PalabraDrag Cofre.{R.Chests[word]}");
        }

        static void Sentences(Play play)
        {
            C.OpenSentences(play);
            C.SentencesExample(play);
            // Ten sentences answered true give a sentence score of 10.
            for (int i = 0; i < 10; i++) C.Sentence(play, i, true);
        }

        static void Text(Play play)
        {
            C.ReadText(play, 2);
            // Eight questions answered from the text key, with a 1.5 wait after each, give a
            // question score of 8.
            for (int i = 0; i < 8; i++) play.Run($"call {C.CLT}.Pregunta{i}.{Scene.TextKey[i]}", "wait 1.5");
        }

        static void PlayAll(Play play, params System.Action<Play>[] activities)
        {
            foreach (var activity in activities)
            {
                // Checking before every activity proves the finish button appears only after the
                // last one.
                Assert.False(play.Shown("TerminarTestButton"));
                activity(play);
                Assert.True(play.Shown("WorldMap"));
            }
            Assert.True(play.Shown("TerminarTestButton"));
        }

        static DatatoSave FinishAndSync(Play play)
        {
            play.Run("call TerminarTestButton");
            // Single fails the test unless exactly one file is waiting to upload.
            string file = play.Uploads.Single();
            // The file is read before syncing because a successful sync empties the upload folder,
            // as the next assertions check.
            var data = JsonUtility.FromJson<DatatoSave>(play.File("FilesToUpload/" + file));
            play.Run("call SyncButton", "wait 1");
            Assert.True(play.Shown("PopUpSincronizacion"));
            Assert.Empty(play.Uploads);
            // The upload is matched to what the server received by pupil code, not by the whole
            // body.
            Assert.Contains(Play.Server.Received, r => JsonUtility.FromJson<DatatoSave>(r.body).code == data.code);
            return data;
        }

        [Fact]
        public void WholeKinderTestFromSignInToSync()
        {
            // Arguments are grade, pupil code and name; FinishAndSync's data carries the code and
            // name back.
            using var play = Play.Pupil("Kinder", "K-701", "Ana");
            PlayAll(play, PhonologicalAwareness, Listening, Grapheme, NamingSpeed, Letters);

            var data = FinishAndSync(play);
            var scores = data.assesment.binding[0].RegistroPuntajeActividades;
            var times = data.assesment.binding[0].RegistroTiempoActividades;
            Assert.Equal((6, 4, 4, 4, 4, 4), (scores.SegmentacionSilabicaPuntaje, scores.SilabaInicialPuntaje, scores.SilabaFinalPuntaje, scores.SonidoInicialPuntaje, scores.SonidoFinalPuntaje, scores.SintesisFonemicaPuntaje));
            Assert.Equal((9, 12, 1, 1, 1), (scores.ComprensionOralPuntaje, scores.ReconocimientoGrafemaPuntaje, scores.ErroresFigurasVelocidadDeDenominacion, scores.ErroresColoresVelocidadDeDenominacion, scores.ErroresNumerosVelocidadDeDenominacion));
            Assert.Equal("Puntaje Sonidos =6 Puntaje Nombres =12", scores.ConocimientoNombreSonidoPuntaje);
            // Every time must parse as an integer above zero; int.Parse also fails the test on a
            // non-numeric value.
            Assert.All(new[] { times.SegmentacionSilabicaTiempo, times.SilabaInicialTiempo, times.SilabaFinalTiempo, times.SonidoInicialTiempo, times.SonidoFinalTiempo,
                times.SintesisFonemicaTiempo, times.ComprensionOralTiempo, times.ReconocimientoGrafemaTiempo, times.TiempoFigurasVelocidadDeDenominacion,
                times.TiempoColoresVelocidadDeDenominacion, times.TiempoNumerosVelocidadDeDenominacion, times.ConocimientoNombreSonidoTiempo }, t => Assert.True(int.Parse(t) > 0, t));
        }

        [Fact]
        public void WholeFirstGradeTestFromSignInToSync()
        {
            using var play = Play.Pupil("Primero", "P-702", "Luis");
            PlayAll(play, PhonologicalAwareness, Listening, Text, Sentences, Reading, Grapheme, Fluency, Letters, NamingSpeed);

            var data = FinishAndSync(play);
            var scores = data.assesment.binding[0].RegistroPuntajeActividades;
            var times = data.assesment.binding[0].RegistroTiempoActividades;
            Assert.Equal((8, 10, 34, 34, 33), (scores.ComprensionLectoraTextoPuntajePreguntas, scores.ComprensionLectoraFrasesPuntaje, scores.LecturaPalabrasPuntaje, scores.LecturaPseudopalabrasPuntaje, scores.EficaciaLectoraPuntaje));
            Assert.All(new[] { times.ComprensionLectoraTextosTiempoTexto, times.ComprensionLectoraTextosTiempoPreguntas, times.ComprensionLectoraFrasesTiempo,
                times.LecturaPalabrasTiempo, times.LecturaPseudopalabrasTiempo, times.EficaciaLectoraTiempo, times.ComprensionOralTiempo }, t => Assert.True(int.Parse(t) > 0, t));
        }

        [Fact]
        public void TheNextPupilStartsWithNoStars()
        {
            using var play = Play.Pupil("Kinder", "K-704", "Ana");
            Listening(play);
            // Listening alone leaves the star counter text at "4".
            Assert.Equal("4", play.Scene.Manager.StarsCounterText.text);
            play.FinishIncomplete();
            play.StartPupil("Kinder", "K-705", "Leo");
            // Both the counter and its text must be back at zero for the next pupil.
            Assert.Equal((0, "0"), (play.Scene.Manager.StarsCounter, play.Scene.Manager.StarsCounterText.text));
        }

        [Fact]
        public void SaveAndLeaveHalfWayThenResumeAfterARestartAndFinish()
        {
            using var play = Play.Pupil("Kinder", "K-703", "Eva");
            PhonologicalAwareness(play);
            Listening(play);
            play.Run("call BackButton", "call BackButtonConfirm.Guardar");

            play.Restart();
            play.Run("wait 1");
            // After a restart with a half-saved test, the resume option is shown.
            Assert.True(play.Shown("ReanudarGO"));
            play.Run("call ReanudarGO.Reanudar");
            Assert.False(play.Shown("TerminarTestButton"));
            // Initial sound, done before the restart, played again and left right after its last answer.
            play.Run("call SonidoInicial SetActive True");
            // Five of the mixed answers go through PlayThree, a sixth choice comes from P.Key[6],
            // and Terminar ends the activity; the score of 4 expected for it below matches the
            // full Kinder run.
            P.PlayThree(play, "SonidoInicial", P.Mixed.Take(5).ToArray());
            P.Choose(play, "SonidoInicial", P.Key[6]);
            play.Run("call SonidoInicial.Actividad.Terminar");
            PlayAll(play, Grapheme, NamingSpeed, Letters);

            var data = FinishAndSync(play);
            // Code and name match the Play.Pupil arguments, and the listening score of 9 earned
            // before the restart is kept.
            Assert.Equal(("K-703", "Eva", 9), (data.code, data.name, data.assesment.binding[0].RegistroPuntajeActividades.ComprensionOralPuntaje));
            Assert.Equal((4, 4), (data.assesment.binding[0].RegistroPuntajeActividades.SonidoInicialPuntaje, data.assesment.binding[0].RegistroPuntajeActividades.SintesisFonemicaPuntaje));
        }
    }
}
