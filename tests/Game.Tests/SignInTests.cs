/*
 * Tests of the sign-in flow, driven through a Play harness that each test opens in a using block.
 * A test signs in, restarts or goes offline, then checks which screens are shown, what PlayerPrefs
 * holds and which files sit in the data folder. Play.Server is static and keeps counting requests
 * across tests, so the offline tests compare counts taken before and after rather than expecting
 * zero. Tests that restart with a saved user run "wait 1" before asserting.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SignInTests
    {
        [Fact]
        public void StartUpShowsLoginAndTheSyncButtonOnlyWithFilesToUpload()
        {
            using var play = new Play();
            Assert.True(play.Shown("LoginScreen"));
            Assert.False(play.Shown("MainMenu"));
            Assert.False(play.Shown("SyncButton"));

            // The sync button is expected only once a file sits in FilesToUpload and start-up runs
            // again; the file body is a bare "{}".
            File.WriteAllText(Path.Combine(play.Data, "FilesToUpload", "respuestasAlumno_1_Ana_20260101000000.json"), "{}");
            play.Restart();
            Assert.True(play.Shown("SyncButton"));
        }

        [Fact]
        public void ResearcherOfZentavelSignsInToTheMainMenu()
        {
            using var play = new Play();
            // With no arguments SignIn uses the harness's default account, which the assertions
            // below show is a researcher on the "zentavel" platform.
            play.SignIn();

            Assert.True(play.Shown("MainMenu"));
            Assert.False(play.Shown("LoginScreen"));
            Assert.Equal("zentavel", PlayerPrefs.GetString("platform"));
            Assert.Equal("Ana Investigadora", PlayerPrefs.GetString("username"));
            Assert.NotEqual("", PlayerPrefs.GetString("token"));
            // The saved-user file keeps the email under userSavedUser; the sign-out test checks
            // that this file is deleted.
            Assert.Contains("\"userSavedUser\":\"investigadora@zentavel.test\"", play.File("ABCEDETIUserSavedData.json"));
        }

        [Fact]
        public void GartatorAccountSeesTheConsentScreen()
        {
            using var play = new Play();
            // The teacher account stops at the consent screen instead of the main menu.
            play.SignIn(Play.Teacher, Play.TeacherPassword);

            Assert.True(play.Shown("GartatorConsent"));
            Assert.False(play.Shown("MainMenu"));
            Assert.Equal("gartator", PlayerPrefs.GetString("platform"));
        }

        [Fact]
        public void WrongPasswordShowsThePopupAndSavesNothing()
        {
            using var play = new Play();
            // A rejected password leaves no saved-user file and no token key.
            play.SignIn(Play.Researcher, "wrong");

            Assert.True(play.Shown("PopUpLogin"));
            Assert.True(play.Shown("LoginScreen"));
            Assert.False(play.Exists("ABCEDETIUserSavedData.json"));
            Assert.False(PlayerPrefs.HasKey("token"));
        }

        [Fact]
        public void OfflineSignInShowsThePopupAndSendsNoRequest()
        {
            using var play = new Play(offline: true);
            // The count is read before signing in because the shared server may already hold
            // requests from earlier tests.
            int before = Play.Server.Requests.Count;
            play.SignIn();

            Assert.True(play.Shown("PopUpNoNetLogin"));
            Assert.Equal(before, Play.Server.Requests.Count);
        }

        [Fact]
        public void SavedResearcherStaysSignedInAtStartUp()
        {
            using var play = new Play();
            play.SignIn();
            play.Restart();
            play.Run("wait 1");

            Assert.True(play.Shown("MainMenu"));
            Assert.False(play.Shown("LoginScreen"));
        }

        [Fact]
        public void SavedUserOfflineOpensTheMainMenuWithoutACheck()
        {
            using var play = new Play();
            play.SignIn();
            // Going offline after a successful sign-in means the restart finds a saved user but no
            // network.
            play.Offline = true;
            int before = Play.Server.Requests.Count;
            play.Restart();
            play.Run("wait 1");

            Assert.True(play.Shown("MainMenu"));
            Assert.Equal(before, Play.Server.Requests.Count);
        }

        [Fact]
        public void SavedUserWhosePlatformCheckDisagreesIsSignedOut()
        {
            using var play = new Play();
            play.SignIn(Play.Teacher, Play.TeacherPassword);
            // Accepting consent, starting a pupil and leaving through Guardar puts a saved test on
            // disk, which the second restart below relies on.
            play.Run("toggle AcceptToggle on", "call GartatorConsent.Continuar");
            play.StartPupil("Kinder", "5", "Ana");
            play.Run("call BackButton", "call BackButtonConfirm.Guardar");
            // A "gartator" account whose email the researcher check accepts no longer matches its platform.
            PlayerPrefs.SetString("platform", "zentavel");
            play.Restart();
            play.Run("wait 1");

            Assert.True(play.Shown("LoginScreen"));
            Assert.False(play.Shown("MainMenu"));
            Assert.False(play.Exists("ABCEDETIUserSavedData.json"));

            // Started again with the saved test but no signed-in user: no resume is offered, and files to upload are found.
            File.WriteAllText(Path.Combine(play.Data, "FilesToUpload", "respuestasAlumno_1_Ana_20260101000000.json"), "{}");
            // A second restart with no saved user and one upload file.
            play.Restart();
            Assert.True(play.Shown("LoginScreen"));
            // The resume object is checked through activeSelf here.
            Assert.False(play.Scene.Find("ReanudarGO").activeSelf);
            Assert.True(play.Shown("SyncButton"));
        }
    }
}
