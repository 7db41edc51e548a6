/*
 * Tests the menus around the activities: consent, labels, course selection and each course's map,
 * the pupil form, demo mode, save and resume, locked controls, the finish button, the result file,
 * sync and sign-out. Each test builds a Play, signs in when it needs to, and drives the screens
 * with script commands. It reads state back through Scene, the manager, the file helpers and the
 * recorded uploads. Several tests set manager fields directly, some by reflection, or write files
 * into the data folder, so they reach a state without playing every activity.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MenuTests
    {
        /// <summary>
        /// MapButtons keeps this order, so each expected button list must follow it rather than the
        /// layout on screen.
        /// </summary>
        static readonly string[] Buttons = { "BotonCF", "BotonCO", "BotonCLT", "BotonCLF", "BotonLP", "BotonRG", "BotonFL", "BotonCL", "BotonVD" };

        string[] MapButtons(Play play) => Buttons.Where(play.Shown).ToArray();

        [Fact]
        public void ConsentWarnsOpensTermsAndPrivacyByLinkAndThenTheMainMenu()
        {
            using var play = new Play();
            play.SignIn(Play.Teacher, Play.TeacherPassword);
            Assert.False(play.Shown("ScrollableInfoPanel"));

            // Continuing before the accept toggle is on shows a warning, and the main menu stays
            // hidden.
            play.Run("call GartatorConsent.Continuar");
            Assert.StartsWith("Debe aceptar", play.Scene.Find("WarningText").GetComponent<TMPro.TMP_Text>().text);
            Assert.False(play.Shown("MainMenu"));

            // The number after the target is a position in the consent text. Per the assertions,
            // 12 lands on the terms link, 40 on the privacy link and 3 on no link, which leaves
            // the panel closed.
            play.Run("click ConsentText 12");
            Assert.True(play.Shown("TermsOfServicesText"));
            Assert.False(play.Shown("PrivacyPolicyText"));
            // Read half-way, closed and opened again: the text starts at its top.
            var scroll = play.Scene.Find("ScrollableInfoPanel").GetComponent<UnityEngine.UI.ScrollRect>();
            scroll.verticalNormalizedPosition = 0.4f;
            play.Run("call ScrollableInfoPanel.Cerrar", "click ConsentText 40");
            Assert.True(play.Shown("PrivacyPolicyText"));
            // Reopening resets the scroll to 1, the top, and shows only the text that was chosen.
            Assert.Equal(1f, scroll.verticalNormalizedPosition);
            Assert.False(play.Shown("TermsOfServicesText"));
            play.Run("call ScrollableInfoPanel.Cerrar", "click ConsentText 3");
            Assert.False(play.Shown("ScrollableInfoPanel"));

            play.Run("toggle AcceptToggle on", "call GartatorConsent.Continuar");
            Assert.True(play.Shown("MainMenu"));
            Assert.False(play.Shown("GartatorConsent"));
        }

        [Fact]
        public void LabelsShowTheVersionAndTheSignedInUser()
        {
            using var play = new Play();
            // The version label is already filled before sign-in.
            Assert.Equal("v1.0.0", play.Scene.Find("VersionText").GetComponent<TMPro.TMP_Text>().text);
            play.SignIn();
            // After a fixed prefix, the label holds the signed-in user's two values on separate
            // lines.
            Assert.Equal("Sesión iniciada como: Ana Investigadora\nTestCorrector", play.Scene.Find("UsernameLabel").GetComponent<TMPro.TMP_Text>().text);
        }

        /// <summary>
        /// Each course maps to its index, 0 to 5, in the binding's curso field and shows only its
        /// own subset of Buttons. PreKinder and Kinder share one set, and Tercero and Cuarto show
        /// five buttons.
        /// </summary>
        [Theory]
        [InlineData("PreKinder", 0, "BotonCF BotonCO BotonRG BotonCL BotonVD")]
        [InlineData("Kinder", 1, "BotonCF BotonCO BotonRG BotonCL BotonVD")]
        [InlineData("Primero", 2, "BotonCF BotonCO BotonCLT BotonCLF BotonLP BotonRG BotonFL BotonCL BotonVD")]
        [InlineData("Segundo", 3, "BotonCO BotonCLT BotonCLF BotonLP BotonFL BotonVD")]
        [InlineData("Tercero", 4, "BotonCO BotonCLT BotonCLF BotonLP BotonFL")]
        [InlineData("Cuarto", 5, "BotonCO BotonCLT BotonCLF BotonLP BotonFL")]
        public void CourseTestSetsTheCourseAndItsMapLayout(string course, int curso, string buttons)
        {
            using var play = new Play();
            play.SignIn();
            play.StartPupil(course, "7", "Ana");

            Assert.True(play.Shown("WorldMap"));
            Assert.Equal(curso, play.Scene.Manager.listaRespuestas.binding[0].curso);
            Assert.Equal(buttons.Split(' '), MapButtons(play));
        }

        [Fact]
        public void CustomTestShowsEveryActivityAndNotReadyCancels()
        {
            using var play = new Play();
            play.SignIn();
            // Cancelar clears the chosen custom course, so the Comenzar that follows opens no
            // form.
            play.Run("call EvaluacionPersonalizadaButton", "call Personalizado3", "call BotonesCursoPersonalizado.Cancelar", "call BotonesCursoPersonalizado.Comenzar");
            Assert.False(play.Shown("Formulario"));

            play.Run("call Personalizado3", "call BotonesCursoPersonalizado.Comenzar");
            Assert.True(play.Shown("Formulario"));
            // Personalizado3 sets the custom mode and course index 3.
            Assert.Equal("Personalizada", play.Scene.Manager.ModoClase);
            Assert.Equal(3, play.Scene.Manager.listaRespuestas.binding[0].curso);
            play.Run("type InputCodigo 9", "type InputNombre Eva", "call Formulario.Continuar");
            // A custom test shows all nine map buttons.
            Assert.Equal(Buttons, MapButtons(play));
        }

        [Fact]
        public void FormNeedsCodeAndNameAndEmptiesOutOfRangeDates()
        {
            using var play = new Play();
            play.SignIn();
            play.Run("call EvaluacionCursoButton", "call BotonesCurso.Kinder", "call BotonesCurso.Comenzar",
                "type InputCodigo 55", "type InputNombre ", "call Formulario.Continuar");
            Assert.True(play.Shown("PopUpCamposObligatorios"));
            Assert.False(play.Shown("WorldMap"));

            // Day 32, month 13 and year 1900 are each out of range, and each field is emptied.
            play.Run("type InputDia 32", "type InputMes 13", "type InputYear 1900");
            Assert.Equal(new[] { "", "", "" }, new[] { "InputDia", "InputMes", "InputYear" }.Select(f => play.Scene.Find(f).GetComponent<TMPro.TMP_InputField>().text));
            play.Run("type InputDia 7", "type InputMes 3", "type InputYear 2018", "type InputColegio Escuela Uno");
            // Once all three fields are valid, the birth date is built as day-month-year with no
            // padding, here 7-3-2018.
            Assert.Equal("7-3-2018", play.Scene.Manager.listaRespuestas.binding[0].fechaNacimiento);
            play.Run("type InputDia ", "call Manager saveFecha");
            // Emptying the day and saving again clears the whole date.
            Assert.Equal("", play.Scene.Manager.listaRespuestas.binding[0].fechaNacimiento);

            play.Run("type InputNombre Rosa", "call Formulario.Continuar");
            Assert.True(play.Shown("WorldMap"));
            Assert.Equal(("55", "Rosa", "Escuela Uno"), (play.Scene.Manager.codigo, play.Scene.Manager.nombre, play.Scene.Manager.listaRespuestas.binding[0].colegio));
        }

        [Fact]
        public void DemoOpensTheMapReturnsToLoginAndWritesNothing()
        {
            using var play = new Play();
            // Demo opens the map with no sign-in and no form.
            play.Run("call LoginScreen.Demo");
            Assert.True(play.Shown("WorldMap"));
            Assert.False(play.Shown("LoginScreen"));

            play.Run("call BackButton");
            Assert.True(play.Shown("LoginScreen"));
            Assert.False(play.Shown("WorldMap"));
            // After a demo, neither the temporary folder nor the saved user file exists.
            Assert.False(play.Exists("TemporalFiles"));
            Assert.False(play.Exists("ABCEDETIUserSavedData.json"));
        }

        [Fact]
        public void SaveAndLeaveThenResumeAfterARestart()
        {
            using var play = new Play();
            play.SignIn();
            play.StartPupil("Kinder", "31", "Ana");
            // These fields are set directly, as one finished activity with its stars and score, so
            // resuming can be checked without playing the activity.
            play.Scene.Manager.CO = true;
            play.Scene.Manager.StarsCounter = 4;
            play.Scene.Manager.listaRespuestas.binding[0].RegistroPuntajeActividades.ComprensionOralPuntaje = 6;
            // Cancelar closes the confirmation, and the second BackButton must open it again.
            play.Run("call BackButton", "call BackButtonConfirm.Cancelar", "call BackButton");
            Assert.True(play.Shown("BackButtonConfirm"));
            play.Run("call BackButtonConfirm.Guardar");
            Assert.True(play.Shown("MainMenu"));
            Assert.Contains("\"code\":\"31\"", play.File("TemporalFiles/TemporalData.json"));

            // After Restart, a 1-second wait must be enough for the resume prompt to show the
            // saved code and course.
            play.Restart();
            play.Run("wait 1");
            Assert.True(play.Shown("ReanudarGO"));
            Assert.Equal("31", play.Scene.Find("ReanudarAlumnoCodigo").GetComponent<TMPro.TMP_Text>().text);
            Assert.Equal("Kinder", play.Scene.Find("ReanudarAlumnoTipoTest").GetComponent<TMPro.TMP_Text>().text);

            play.Run("call ReanudarGO.Reanudar");
            var manager = play.Scene.Manager;
            Assert.False(play.Shown("ReanudarGO"));
            Assert.True(play.Shown("WorldMap"));
            Assert.True(manager.CO);
            Assert.Equal("4", manager.StarsCounterText.text);
            Assert.Equal(("31", "Ana", 6), (manager.codigo, manager.nombre, manager.listaRespuestas.binding[0].RegistroPuntajeActividades.ComprensionOralPuntaje));
            // The resumed map shows the finished activity's listo sprite and the Kinder button
            // set.
            Assert.Equal("listo", play.Scene.Find("BotonCO").GetComponent<UnityEngine.UI.Button>().image.sprite.name);
            Assert.Equal("BotonCF BotonCO BotonRG BotonCL BotonVD".Split(' '), MapButtons(play));
        }

        [Fact]
        public void ATapOnAHiddenOrLockedControlDoesNotRespond()
        {
            // Console output is captured because controls that do not respond report it there. The
            // finally restores the console even when an assertion fails.
            var output = new StringWriter();
            var console = System.Console.Out;
            System.Console.SetOut(output);
            try
            {
                using var play = Play.Pupil("Kinder", "90", "Ana");
                // Locked by disableButtonsMap, the pending activities answer again after EnableButtonsMap.
                play.Run("call Seleccion disableButtonsMap", "call BotonRG");
                Assert.False(play.Shown("ReconocimientoGrafema.ActividadGO"));
                play.Run("call Seleccion EnableButtonsMap", "call BotonRG");
                Assert.True(play.Shown("ReconocimientoGrafema.ActividadGO"));
                play.Run("call ReconocimientoGrafema.ActividadGO.Volver");

                // BotonCLF is not on the Kinder map, so tapping it opens nothing.
                play.Run("call BotonCLF");
                Assert.False(play.Shown("ComprensionLectoraFrases.ActividadGO"));

                play.Run("call BackButton", "call BackButton", "call BackButtonConfirm.Cancelar");
                Assert.False(play.Shown("BackButtonConfirm"));

                // Even after being switched on by hand, SilabaInicial's answer and confirm show no
                // success popup.
                play.Run("call SilabaInicial SetActive True", "call SilabaInicial", "call SilabaInicial.PrePantalla.Empezar", "call SilabaInicial.BotonCentro", "call SilabaInicial.BotonConfirmar");
                Assert.False(play.Shown("SilabaInicial.popUpBien"));
                play.Run("call SilabaInicial.Actividad.Volver");

                // The pictures are on the questions' screen, not on the story's.
                play.Run("call BotonCO", "call FluidezNivelPalabraScript.PrePantalla.Empezar", "wait 2", "call FluidezNivelPalabraScript.BtnIzquierda", "wait 8",
                    "call FluidezNivelPalabraScript.BtnDerecha", "call FluidezNivelPalabraScript.BtnDerecha");
                // Only one answer is recorded. The left picture was tapped during the story, and
                // of the two right-picture taps only the first counts, which matches Derecha, the
                // key for question 0.
                Assert.Equal("1", string.Concat(play.Scene.Manager.listaRespuestas.binding[0].ListaRespuestasComprensionOral.Select(a => a.respuestaCorrecta)));
                play.Run("call FluidezNivelPalabraScript.Screen.Volver");

                // Naming speed's error button is with the grid, not on an instruction page.
                play.Run("call BotonVD", "call VelocidadDenominacion.PrePantalla.Empezar", "wait 1.5", "call VelocidadDenominacion.botonErrores");
                // The error tap on an instruction page leaves the figures' error count at 0.
                Assert.Equal(0, play.Scene.Find("VelocidadDenominacion").GetComponent<VelocidadDenominacion>().ErroresObjetos);
                play.Run("call VelocidadDenominacion.botonAtras");

                // The three-option activities are entries of the map: gone with it.
                play.FinishIncomplete();
                // After FinishIncomplete, tapping SilabaInicial does not open its activity.
                play.Run("call SilabaInicial");
                Assert.False(play.Shown("SilabaInicial.Actividad"));
            }
            finally { System.Console.SetOut(console); }
            // The taps across the block must produce exactly nine "does not respond" reports.
            Assert.Equal(9, output.ToString().Split("does not respond").Length - 1);
        }

        /// <summary>
        /// Rows pair a mode with the flags set. Kinder shows the button only once CL is added to
        /// CF, CO, RG and VD. Primero Básico needs FL beyond its other eight. A custom test needs
        /// one flag and hides it with none.
        /// </summary>
        [Theory]
        [InlineData("Kinder", "CF CO RG VD", false)]
        [InlineData("Kinder", "CF CO RG VD CL", true)]
        [InlineData("Primero Básico", "CF CO RG VD CL LP CLF CLT", false)]
        [InlineData("Primero Básico", "CF CO RG VD CL LP CLF CLT FL", true)]
        [InlineData("Segundo Básico", "CO FL CLT LP CLF VD", true)]
        [InlineData("Cuarto Básico", "CO FL CLT LP", false)]
        [InlineData("Personalizada", "LP", true)]
        [InlineData("Personalizada", "", false)]
        public void FinishButtonFollowsTheCourseRules(string mode, string flags, bool shown)
        {
            using var play = new Play();
            var manager = play.Scene.Manager;
            manager.ModoClase = mode;
            // Each flag is the name of a public field of ManagerRespuestas and is set to true by
            // reflection. Empty entries are dropped, so the empty string sets no flag.
            foreach (var flag in flags.Split(' ', System.StringSplitOptions.RemoveEmptyEntries)) typeof(ManagerRespuestas).GetField(flag).SetValue(manager, true);
            play.Run("call Manager CheckUploadTest");
            Assert.Equal(shown, manager.TerminarTestButton.gameObject.activeSelf);

            // Demo mode hides the finish button even with the same flags set.
            manager.inDemo = true;
            play.Run("call Manager CheckUploadTest");
            Assert.False(manager.TerminarTestButton.gameObject.activeSelf);
        }

        [Fact]
        public void FinishWritesTheResultFileAndResetsForTheNextPupil()
        {
            using var play = new Play();
            play.SignIn();
            play.StartPupil("Kinder", "A-1", "José Ñuñez");
            // These five flags are the Kinder set that the theory above expects to show the finish
            // button.
            foreach (var flag in new[] { "CF", "CO", "RG", "VD", "CL" }) typeof(ManagerRespuestas).GetField(flag).SetValue(play.Scene.Manager, true);
            play.Run("call Manager CheckUploadTest", "call TerminarTestButton");

            var file = Assert.Single(play.Uploads);
            // The file name keeps only the code's letters and digits and the name's ASCII letters,
            // here A1 and Josuez, followed by 14 digits.
            Assert.Matches(@"^respuestasAlumno_A1_Josuez_\d{14}\.json$", file);
            var data = JsonUtility.FromJson<DatatoSave>(play.File("FilesToUpload/" + file));
            // The file keeps the code and name as typed, test_id 12, the device and course index
            // 1.
            Assert.Equal(("A-1", "José Ñuñez", "Computer", 12, 1), (data.code, data.name, data.device, data.test_id, data.assesment.binding[0].curso));
            // Finishing removes the temporary folder and returns to the main menu with the sync
            // button shown.
            Assert.False(play.Exists("TemporalFiles"));
            Assert.True(play.Shown("MainMenu"));
            Assert.True(play.Shown("SyncButton"));

            // The course choice was reset, so Comenzar without a course opens no form.
            play.Run("call EvaluacionCursoButton", "call BotonesCurso.Comenzar");
            Assert.False(play.Shown("Formulario"));
            play.Run("call BotonesCurso.Kinder", "call BotonesCurso.Comenzar", "call Formulario.Continuar");
            Assert.True(play.Shown("PopUpCamposObligatorios"));
            // The code field was also emptied for the next pupil.
            Assert.Equal("", play.Scene.Manager.inputCodigo.text);

            play.Run("type InputCodigo B-2", "type InputNombre Eva", "call Formulario.Continuar");
            play.FinishIncomplete();
            // The second pupil's unfinished test is written as a second upload.
            Assert.Equal(2, play.Uploads.Length);
        }

        /// <summary>
        /// Writes a result whose file name has the same shape as the app's own uploads, so the sync
        /// picks it up like one of them.
        /// </summary>
        static void WriteResult(Play play, string code) =>
            File.WriteAllText(Path.Combine(play.Data, "FilesToUpload", $"respuestasAlumno_{code}_X_20260101000000.json"),
                JsonUtility.ToJson(new DatatoSave(code, "X", "2026-01-01", 12, "Tablet", play.Scene.Manager.listaRespuestas)));

        /// <summary>
        /// Writes a file that does not parse as a result, used for the failed and mixed outcomes.
        /// </summary>
        static void WriteBroken(Play play, string name) => File.WriteAllText(Path.Combine(play.Data, "FilesToUpload", name), "not a result");

        [Theory]
        [InlineData(2, 0, false, "PopUpSincronizacion")]
        [InlineData(0, 2, false, "PopUpSincronizacionFallida")]
        [InlineData(2, 0, true, "PopUpSincronizacionNoNet")]
        [InlineData(2, 1, false, "PopUpSincronizacionMixta")]
        public void SyncSendsEveryFileAndShowsItsOutcome(int results, int broken, bool platformDown, string popup)
        {
            using var play = new Play();
            play.SignIn();
            // A fresh code on each run lets the count below ignore results that other tests sent
            // to the shared Play.Server.
            string code = System.Guid.NewGuid().ToString("N");
            for (int i = 0; i < results; i++) WriteResult(play, code + i);
            for (int i = 0; i < broken; i++) WriteBroken(play, $"broken{i}.json");
            // checkFilestoUpload runs so the login screen takes in the new files before the sync.
            play.Run("call Login checkFilestoUpload");
            // Overwrites the web client's private URL field with a local address, so the test
            // expects no result to be delivered.
            if (platformDown) play.Scene.Web.GetType().GetField("_zentavelUrl", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(play.Scene.Web, "http://127.0.0.1:9");

            play.Run("call SyncButton", "wait 1");

            Assert.True(play.Shown(popup));
            // Each received body is parsed as a result and counted when its code starts with this
            // run's prefix.
            int accepted = Play.Server.Received.Count(r => JsonUtility.FromJson<DatatoSave>(r.body).code.StartsWith(code));
            Assert.Equal(platformDown ? 0 : results, accepted);
            // Sent results leave the upload folder and broken files stay. With the platform down,
            // every result stays.
            Assert.Equal(platformDown ? results : broken, play.Uploads.Length);
            if (popup == "PopUpSincronizacionMixta")
                Assert.Equal("Se sincronizaron con éxito 2 evaluaciones.\n1 evaluación no fue sincronizada. Inténtelo más tarde.", play.Scene.Login.SincronizacionMixtaTxT.text);
        }

        [Fact]
        public void SignOutWithoutAnUnfinishedTestClearsTheSession()
        {
            using var play = new Play();
            play.SignIn();
            play.Run("call MainMenu.CerrarSesion");

            Assert.True(play.Shown("LoginScreen"));
            Assert.False(play.Shown("MainMenu"));
            // With no unfinished test, signing out removes the saved user file and empties the
            // stored token.
            Assert.False(play.Exists("ABCEDETIUserSavedData.json"));
            Assert.Equal("", PlayerPrefs.GetString("token"));

            play.Run("call LoginScreen.Salir");
            // Salir sets the scene's Quit flag.
            Assert.True(play.Scene.Quit);
        }

        [Fact]
        public void SignOutWithAnUnfinishedTestOffersToResumeIt()
        {
            using var play = new Play();
            play.SignIn();
            play.StartPupil("Segundo", "77", "Leo");
            play.Run("call BackButton", "call BackButtonConfirm.Guardar");
            play.Restart();
            // The saved test survives the restart, so signing out offers to resume it instead of
            // returning to the login screen.
            play.Run("wait 1", "call MainMenu.CerrarSesion");

            Assert.True(play.Shown("ReanudarCerrarSesionGO"));
            Assert.True(play.Shown("MainMenu"));
            Assert.Equal("77", play.Scene.Login.ReanudarCerrarSesionAlumnoCodigo.text);
            // The course is shown by its full label, here Segundo Básico.
            Assert.Equal("Segundo Básico", play.Scene.Login.ReanudarCerrarSesionAlumnoTipoTest.text);

            play.Run("call ReanudarCerrarSesionGO.Reanudar");
            Assert.True(play.Shown("WorldMap"));
            Assert.Equal("77", play.Scene.Manager.codigo);
            // Resuming hides both resume prompts.
            Assert.False(play.Scene.Find("ReanudarCerrarSesionGO").activeSelf || play.Scene.Find("ReanudarGO").activeSelf);
        }
    }
}
