/*
 * Builds the whole test scene in code: the canvas, the one-instance scripts, the login, main menu,
 * consent, pupil form and map screens, then every activity. Objects made by Obj and With are found
 * again by name in Objects, so each lookup must come after its object is made. All activity
 * components are added first. Each activity then gets its shared references through Share, its
 * map-button sprites, its own objects through BuildActivity and the rest through Fill. The reset
 * script is built last because it reads what the activities stored in it, and Wire runs at the
 * very end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    public partial class Scene
    {
        /// <summary>The map's buttons, in the order the scripts index them.</summary>
        public static readonly string[] MapCodes = { "CF", "CO", "CLT", "CLF", "LP", "RG", "FL", "CL", "VD" };

        /// <summary>Each activity script and the map button (by code) it marks as done.</summary>
        static readonly (Type type, string code)[] Activities =
        {
            (typeof(SegmentacionSilabica), "CF"), (typeof(SilabaInicial), "CF"), (typeof(SilabaFinal), "CF"),
            (typeof(SonidoInicial), "CF"), (typeof(SonidoFinal), "CF"), (typeof(SintesisFonemica), "CF"),
            (typeof(FluidezNivelPalabraScript), "CO"), (typeof(ComprensionLectoraTexto), "CLT"),
            (typeof(ComprensionLectoraFrases), "CLF"), (typeof(LecturaPalabras), "LP"), (typeof(LecturaPseudopalabras), "LP"),
            (typeof(ReconocimientoGrafema), "RG"), (typeof(FluidezDragDrop), "FL"), (typeof(ConocimientoLetras), "CL"),
            (typeof(VelocidadDenominacion), "VD"),
        };

        /// <summary>
        /// TextMeshPro link markup whose two link ids are "Terms" and "Privacy"; link clicks go
        /// through LinkHandlerForTMPText to the consent controller's OpenScrollablePanel.
        /// </summary>
        public const string ConsentText = "Acepto los <link=\"Terms\">Términos de Servicio</link> y la <link=\"Privacy\">Política de Privacidad</link>.";

        /// <summary>
        /// Order matters throughout. The canvas comes first because activities look it up by name,
        /// the one-instance scripts come before the screens that reference them, and every activity
        /// component is added before any activity is shared or built.
        /// </summary>
        void Build()
        {
            var canvas = Obj("Canvas");
            canvas.AddComponent<Canvas>();

            // Scripts with one instance each, on their own objects.
            Manager = Obj("Manager").AddComponent<ManagerRespuestas>();
            Manager.gameObject.tag = "ManagerRespuesta";
            Login = Obj("Login").AddComponent<LoginScreenScript>();
            Web = Obj("WebRequestManager").AddComponent<WebRequestManager>();
            Seleccion = Obj("Seleccion").AddComponent<SeleccionActividadesScript>();
            Reiniciar = Obj("Reiniciar").AddComponent<ReiniciarTestsScript>();
            Obj("TaskManager").AddComponent<taskManager>();
            // Makes the AudioLogic object with an AudioSource, then adds AudioLogic to that same
            // object, found by name.
            With<AudioSource>("AudioLogic");
            Audio = Objects["AudioLogic"].AddComponent<AudioLogic>();
            Stopwatch = Obj("Stopwatch").AddComponent<StopwatchTest>();
            Obj("DragController").AddComponent<DragController>();

            // Login screen.
            LoginScreen = Obj("LoginScreen", canvas);
            var user = With<TMP_InputField>("InputUser", LoginScreen);
            var password = With<TMP_InputField>("InputPassword", LoginScreen);
            // The listeners ignore the typed text and only tell the login script that a field
            // changed.
            user.onValueChanged.AddListener(_ => Login.changeUsername());
            password.onValueChanged.AddListener(_ => Login.changePassword());
            Login.inputUserName = user;
            Login.inputPassWord = password;
            Login.enterButton = With<Button>("EnterButton", LoginScreen);
            Login.popUpLogin = Obj("PopUpLogin", LoginScreen, false);
            Login.popUpNoNetLogin = Obj("PopUpNoNetLogin", LoginScreen, false);
            Login.loginScreen = LoginScreen;
            With<TextMeshProUGUI>("VersionText", canvas).gameObject.AddComponent<VersionAnnouncer>();

            // Sync button and its popups, over every screen.
            Login.botonSincronizar = Obj("SyncButton", canvas, false);
            Login.botonSincronizar.AddComponent<Image>();
            Login.botonSincronizar.AddComponent<Button>();
            Login.PopUpSincronizacion = Obj("PopUpSincronizacion", canvas, false);
            Login.PopUpSincronizacionFallida = Obj("PopUpSincronizacionFallida", canvas, false);
            Login.PopUpSincronizacionNoNet = Obj("PopUpSincronizacionNoNet", canvas, false);
            Login.PopUpSincronizacionMixta = Obj("PopUpSincronizacionMixta", canvas, false);
            Login.SincronizacionMixtaTxT = With<TextMeshProUGUI>("SincronizacionMixtaText", Login.PopUpSincronizacionMixta);
            Login.filesToUpload = new List<string>();
            Login.filesToDelete = new List<string>();

            // Main menu: the test selection screen.
            MainMenu = Obj("MainMenu", canvas, false);
            Login.mainMenuGameObject = MainMenu;
            Login.CurrentUserTxT = With<TextMeshProUGUI>("CurrentUserText", MainMenu);
            var label = With<TextMeshProUGUI>("UsernameLabel", MainMenu);
            label.gameObject.AddComponent<SetUsername>();
            Manager.evaluacionCursoBTN = With<Button>("EvaluacionCursoButton", MainMenu);
            Manager.evaluacionPersonalizadaBTN = With<Button>("EvaluacionPersonalizadaButton", MainMenu);
            Manager.BotonesCursoGO = Obj("BotonesCurso", MainMenu, false);
            Manager.BotonesCursoPersonalizadoGO = Obj("BotonesCursoPersonalizado", MainMenu, false);
            // Six custom-test buttons, Personalizado0 to Personalizado5, each giving the manager
            // its index as cursoForManager.
            for (int curso = 0; curso < 6; curso++)
            {
                var button = With<Button>("Personalizado" + curso, Manager.BotonesCursoPersonalizadoGO).gameObject.AddComponent<TestPersonalizadoButtons>();
                button.Manager = Manager;
                button.cursoForManager = curso;
            }
            Login.ReanudarGO = Obj("ReanudarGO", MainMenu, false);
            Login.ReanudarAlumnoCodigo = With<TextMeshProUGUI>("ReanudarAlumnoCodigo", Login.ReanudarGO);
            Login.ReanudarAlumnoTipoTest = With<TextMeshProUGUI>("ReanudarAlumnoTipoTest", Login.ReanudarGO);
            Login.ReanudarCerrarSesionGO = Obj("ReanudarCerrarSesionGO", MainMenu, false);
            Login.ReanudarCerrarSesionAlumnoCodigo = With<TextMeshProUGUI>("ReanudarCerrarSesionAlumnoCodigo", Login.ReanudarCerrarSesionGO);
            Login.ReanudarCerrarSesionAlumnoTipoTest = With<TextMeshProUGUI>("ReanudarCerrarSesionAlumnoTipoTest", Login.ReanudarCerrarSesionGO);

            // Consent screen of the "gartator" platform.
            Consent = Obj("GartatorConsent", canvas, false);
            Login.gartatorConsent = Consent;
            var consent = Consent.AddComponent<GartatorConsentController>();
            // The consent controller's fields are set by name through Set, so the names must match
            // its fields exactly.
            Set(consent, "_acceptToggle", With<Toggle>("AcceptToggle", Consent));
            Set(consent, "_warningText", With<TextMeshProUGUI>("WarningText", Consent));
            Set(consent, "_errorMsg", "Debe aceptar los términos y la política de privacidad para continuar.");
            var panel = Obj("ScrollableInfoPanel", Consent, false);
            panel.AddComponent<ScrollRect>();
            Set(consent, "_scrollableInfoPanel", panel);
            Set(consent, "_termsOfServicesText", Obj("TermsOfServicesText", panel, false));
            Set(consent, "_privacyPolicyText", Obj("PrivacyPolicyText", panel, false));
            Set(consent, "_mainMenu", MainMenu);
            var consentText = With<TextMeshProUGUI>("ConsentText", Consent);
            consentText.text = ConsentText;
            var links = consentText.gameObject.AddComponent<LinkHandlerForTMPText>();
            // A new event is made before the listener is added, so a link click, with its int
            // argument, calls OpenScrollablePanel.
            links.OnLinkClicked = new UnityEvent<int>();
            links.OnLinkClicked.AddListener(consent.OpenScrollablePanel);

            // Pupil form.
            Formulario = Obj("Formulario", canvas, false);
            // The form is both FormularioGO and screenFormulario on the manager.
            Manager.FormularioGO = Manager.screenFormulario = Formulario;
            Manager.inputCodigo = With<TMP_InputField>("InputCodigo", Formulario);
            Manager.inputNombre = With<TMP_InputField>("InputNombre", Formulario);
            Manager.inputColegio = With<TMP_InputField>("InputColegio", Formulario);
            Manager.inputDia = With<TMP_InputField>("InputDia", Formulario);
            Manager.inputMes = With<TMP_InputField>("InputMes", Formulario);
            Manager.inputYear = With<TMP_InputField>("InputYear", Formulario);
            // Code, name and school are saved on every change, while day, month and year are saved
            // only when editing ends.
            Manager.inputCodigo.onValueChanged.AddListener(_ => Manager.saveCodigo());
            Manager.inputNombre.onValueChanged.AddListener(_ => Manager.saveNombre());
            Manager.inputColegio.onValueChanged.AddListener(_ => Manager.saveColegio());
            Manager.inputDia.onEndEdit.AddListener(_ => Manager.saveDiaFecha());
            Manager.inputMes.onEndEdit.AddListener(_ => Manager.saveMesFecha());
            Manager.inputYear.onEndEdit.AddListener(_ => Manager.saveYearFecha());
            Manager.popUpCamposObligatorios = Obj("PopUpCamposObligatorios", Formulario, false);

            // Map.
            WorldMap = Obj("WorldMap", canvas, false);
            Manager.MapaGO = Manager.screenMapa = WorldMap;
            Manager.StarsCounterText = With<TextMeshProUGUI>("StarsCounterText", WorldMap);
            Manager.StarsCounterText.text = "0";
            Manager.BackButton = With<Button>("BackButton", WorldMap);
            Manager.BackButtonConfirm = Obj("BackButtonConfirm", WorldMap, false);
            Manager.TerminarTestButton = With<Button>("TerminarTestButton", WorldMap, false);
            // One map entry per code, in MapCodes order, which is the index the scripts use.
            Seleccion.BotonesMapa = new BotonesMapa[MapCodes.Length];
            for (int i = 0; i < MapCodes.Length; i++)
            {
                var button = With<Button>("Boton" + MapCodes[i], WorldMap);
                // The highlighted sprite "pendiente" and the disabled sprite "listo" later become
                // each activity's unfinish and finish sprites; every button starts out showing the
                // pending one.
                button.spriteState = new SpriteState
                {
                    highlightedSprite = new Sprite { name = "pendiente" },
                    disabledSprite = new Sprite { name = "listo" },
                };
                button.image.sprite = button.spriteState.highlightedSprite;
                // ListoGO is a hidden child of the button, named Listo plus the code.
                Seleccion.BotonesMapa[i] = new BotonesMapa { BotonMapa = button, ListoGO = Obj("Listo" + MapCodes[i], button.gameObject, false) };
            }
            // Each named field gets the map button object made in the loop, found by name, for
            // example BotonCF.
            Seleccion.BotonConcienciaFonologica = Objects["BotonCF"];
            Seleccion.BotonComprensionOral = Objects["BotonCO"];
            Seleccion.BotonComprensionLectoraTextos = Objects["BotonCLT"];
            Seleccion.BotonComprensionLectoraFrases = Objects["BotonCLF"];
            Seleccion.BotonLecturaPalabras = Objects["BotonLP"];
            Seleccion.BotonReconocimientoGrafema = Objects["BotonRG"];
            Seleccion.BotonFluidez = Objects["BotonFL"];
            Seleccion.BotonConocimientoLetras = Objects["BotonCL"];
            Seleccion.BotonVelocidadDenominacion = Objects["BotonVD"];
            Seleccion.CelebracionFinTestImage = Obj("CelebracionFinTestImage", WorldMap, false);

            // Cross references between the one-instance scripts; the manager starts with the empty
            // answer sheet from NewAnswers.
            Manager.LoginScript = Login;
            Manager.LoginScreenGO = LoginScreen;
            Manager.SelectTestScreenGO = MainMenu;
            Manager.listaRespuestas = NewAnswers();
            Set(Login, "_webRequestManager", Web);
            Login.Manager = Manager;
            Login.SelectScript = Seleccion;
            Seleccion.Manager = Manager;
            Seleccion.ReiniciarManager = Reiniciar;
            Seleccion.audioManager = Audio;
            // Fill runs on Seleccion only after its manager, reset and audio references are set.
            Fill(Seleccion);
            Reiniciar.Manager = Manager;

            // Activities, each on its own hidden object; the three-option ones are entries of the map.
            foreach (var (type, _) in Activities)
                typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(Obj(type.Name, ResetPrefix.ContainsKey(type.Name) ? WorldMap : null, active: false), null);
            foreach (var (type, code) in Activities)
            {
                // The component of exactly this type, not a subclass, is the one built.
                var script = Objects[type.Name].GetComponents<Component>().First(c => c.GetType() == type);
                Share(script);
                // The code picks the map button. LecturaPalabras and LecturaPseudopalabras both
                // use LP, at index 4, so both get BotonLP; the six CF activities share BotonCF.
                var mapButton = Seleccion.BotonesMapa[Array.IndexOf(MapCodes, code)].BotonMapa;
                // The finish sprite is the disabled "listo" and the unfinish sprite is the
                // highlighted "pendiente".
                Set(script, "ScreenMapButtonImage", mapButton.image);
                Set(script, "ScreenMapFinishSprite", mapButton.spriteState.disabledSprite);
                Set(script, "ScreenMapUnfinishSprite", mapButton.spriteState.highlightedSprite);
                // BuildActivity runs before the one-argument Fill, so the objects it makes are in
                // place when Fill runs.
                BuildActivity(script);
                Fill(script);
                // The restart confirmation is asked over the map, where the activity's button is.
                if (script.GetType().GetField("ConfirmRestartGO")?.GetValue(script) is GameObject confirm) confirm.transform.parent = WorldMap.transform;
            }
            // The reset script is shared and built only after every activity case has stored its
            // intro pages and hide lists in it.
            Share(Reiniciar);
            BuildReiniciar();
            Fill(Reiniciar);
            Wire();
        }

        /// <summary>Points a script's references to the scene's shared objects: the map, its own object, the one-instance scripts and the activities.</summary>
        void Share(Component script)
        {
            // Only public instance fields declared on the script's own type are visited, so
            // inherited fields are left alone.
            foreach (var f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
            {
                if (f.FieldType == typeof(GameObject))
                {
                    // A GameObject field is set only for these four names, which get WorldMap, or
                    // for ManagerActividadGO, which gets the script's own object; every other
                    // GameObject field is skipped.
                    if (f.Name is "MainMenu" or "WorldMap" or "screenMapaMundo" or "ScreenWorldMap") f.SetValue(script, WorldMap);
                    if (f.Name == "ManagerActividadGO") f.SetValue(script, script.gameObject);
                    continue;
                }
                // Any other field gets the one-instance script of its exact type, or the activity
                // component of that type found on the object named after it. A field of any other
                // type yields null and keeps its current value.
                object shared = f.FieldType == typeof(ManagerRespuestas) ? Manager
                    : f.FieldType == typeof(ReiniciarTestsScript) ? Reiniciar
                    : f.FieldType == typeof(AudioLogic) ? Audio
                    : f.FieldType == typeof(StopwatchTest) ? Stopwatch
                    : f.FieldType == typeof(LoginScreenScript) ? Login
                    : f.FieldType == typeof(SeleccionActividadesScript) ? Seleccion
                    : Activities.Any(a => a.type == f.FieldType) ? Objects[f.FieldType.Name].GetComponents<Component>().First(c => c.GetType() == f.FieldType)
                    : null;
                if (shared != null) f.SetValue(script, shared);
            }
        }

        /// <summary>A pupil's empty answer sheet, with as many entries per activity as it has scored items.</summary>
        static test NewAnswers()
        {
            // Makes n entries and sets each one's public item field to its 1-based number, so
            // Items<itemSilabaInicial>(6) gives items 1 to 6. Each T needs a public instance field
            // named item; otherwise GetField yields null and SetValue throws.
            T[] Items<T>(int n) where T : new() => Enumerable.Range(0, n).Select(i => { var o = new T(); typeof(T).GetField("item").SetValue(o, i + 1); return o; }).ToArray();
            return new test
            {
                binding = new[]
                {
                    new item
                    {
                        // A single binding entry. Each list's length is that activity's count of
                        // scored items: 12 letter-knowledge, 12 grapheme, 6 for each of the six
                        // phonological activities, 10 sentence, 8 text, 9 oral comprehension and
                        // 33 fluency. The time and score records start new.
                        ListaRespuestasConocimientoNombreSonidos = Items<itemConocimientoNombreoSonido>(12),
                        ListaRespuestasReconocimientoGrafema = Items<itemReconocimientoGrafema>(12),
                        ListaRespuestasSegmentacionSilabica = Items<itemSegmentacionSilabica>(6),
                        ListaRespuestasSilabaInicial = Items<itemSilabaInicial>(6),
                        ListaRespuestasSilabaFinal = Items<itemSilabaFinal>(6),
                        ListaRespuestasSonidoInicial = Items<itemSonidoInicial>(6),
                        ListaRespuestasSonidoFinal = Items<itemSonidoFinal>(6),
                        ListaRespuestasSintesisFonemica = Items<itemSintesisFonemica>(6),
                        ListaRespuestasComprensionLectoraFrases = Items<itemComprensionLectoraFrases>(10),
                        ListaRespuestasComprensionLectoraTexto = Items<itemComprensionLectoraTexto>(8),
                        ListaRespuestasComprensionOral = Items<itemComprensionOral>(9),
                        ListaRespuestasItemEficaciaLectora = Items<itemFluidez>(33),
                        RegistroTiempoActividades = new tiemposActividades(),
                        RegistroPuntajeActividades = new puntajesActividades(),
                    }
                }
            };
        }
    }
}
