using System;
using System.IO;
using System.Linq;
using Example;
using Platform;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>One run of the start: its own data folder, the scene it builds, and the platform stand-in on a free loopback port.</summary>
    public sealed class Play : IDisposable
    {
        static readonly Lazy<PlatformServer> SharedServer = new Lazy<PlatformServer>(() =>
            new PlatformServer(Path.Combine(AppContext.BaseDirectory, "accounts.json"), Path.Combine(Path.GetTempPath(), "game-tests-received")));
        public static PlatformServer Server => SharedServer.Value;

        public const string Researcher = "investigadora@zentavel.test", ResearcherPassword = "clave123";
        public const string Teacher = "profesor@gartator.test", TeacherPassword = "clave789";

        public readonly string Data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        public Scene Scene { get; private set; }
        public string Settings;

        public Play(bool offline = false)
        {
            Settings = $"{{\"_researcherAUTH_url\":\"{Server.BaseUrl("zentavel")}/api/v1/researcher\",\"_zentavelUrl\":\"{Server.BaseUrl("zentavel")}\",\"_gartatorUrl\":\"{Server.BaseUrl("gartator")}\"}}";
            Directory.CreateDirectory(Data);
            Environment.SetEnvironmentVariable("GAME_DATA_PATH", Data);
            Offline = offline;
            Restart();
        }

        public bool Offline { set => Environment.SetEnvironmentVariable("GAME_OFFLINE", value ? "1" : null); }

        /// <summary>Quits and starts the program again on the same data folder.</summary>
        public void Restart() => Scene = new Scene(Settings);

        public string Run(params string[] lines) => string.Concat(lines.Select(Scene.Run));

        public bool Shown(string name) => Scene.Find(name).activeInHierarchy;
        /// <summary>The clip that is playing now, if any.</summary>
        public string Playing => Scene.Audio.currentAudio.isPlaying ? Scene.Audio.currentAudio.name : null;
        public string File(string relative) => System.IO.File.ReadAllText(Path.Combine(Data, relative));
        public bool Exists(string relative) => System.IO.File.Exists(Path.Combine(Data, relative)) || Directory.Exists(Path.Combine(Data, relative));
        public string[] Uploads => Directory.GetFiles(Path.Combine(Data, "FilesToUpload")).Select(Path.GetFileName).ToArray();

        public void SignIn(string user = Researcher, string password = ResearcherPassword) =>
            Run("type InputUser " + user, "type InputPassword " + password, "call EnterButton", "wait 1");

        /// <summary>From the main menu: a course test ("Kinder", "Primero", ...) for a pupil typed into the form, up to the map.</summary>
        public void StartPupil(string course, string code, string name) =>
            Run("call EvaluacionCursoButton", "call BotonesCurso." + course, "call BotonesCurso.Comenzar",
                "type InputCodigo " + code, "type InputNombre " + name, "call Formulario.Continuar");

        /// <summary>Leaves the map through the back button's dialog, finishing the test as it stands.</summary>
        public void FinishIncomplete() => Run("call BackButton", "call BackButtonConfirm.Terminar");

        /// <summary>A new run, signed in, with a pupil's course test open on the map.</summary>
        public static Play Pupil(string course, string code, string name)
        {
            var play = new Play();
            play.SignIn();
            play.StartPupil(course, code, name);
            return play;
        }

        public void Dispose()
        {
            Offline = false;
            try { Directory.Delete(Data, true); } catch (IOException) { }
        }
    }
}
