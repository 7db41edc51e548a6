/*
 * Builds the game's objects in code, registers each one by name in Objects, and uses reflection to
 * give the scripts' unset serialized fields placeholder objects. It then drives the game one frame
 * of Step seconds at a time. A command line goes through Run and Do to Call, Type, Click, the
 * toggle and enable edits, or Show. Each of these acts on objects looked up by name, as the
 * scene's controls would. Every activation change lands in GameObject.Changes, which TakeChanges
 * condenses into the "shown:" and "hidden:" lines that Main prints. The constructor's steps must
 * stay in order, because the settings apply only to Web once Build has set it and the first report
 * must not list building.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The host's part: builds the game's scene in code (every screen, popup, button, field and text the
    /// scripts reference, every script on its own object), runs its frames and turns typed commands into
    /// the taps, typing, drags and waits that the scene's controls would deliver.
    /// </summary>
    public partial class Scene
    {
        /// <summary>
        /// Seconds of game time per frame, so Wait(1) runs 20 frames and each command runs one.
        /// </summary>
        public const float Step = 0.05f;
        /// <summary>
        /// Holds every object made through Obj, keyed by name; a later object with the same name
        /// replaces the entry. Find, Tap and TakeChanges's filter all look objects up here.
        /// </summary>
        public readonly Dictionary<string, GameObject> Objects = new Dictionary<string, GameObject>();

        public ManagerRespuestas Manager;
        public LoginScreenScript Login;
        public WebRequestManager Web;
        public SeleccionActividadesScript Seleccion;
        public ReiniciarTestsScript Reiniciar;
        public AudioLogic Audio;
        public StopwatchTest Stopwatch;
        public GameObject LoginScreen, MainMenu, Formulario, WorldMap, Consent;

        /// <summary>
        /// Main stops reading commands once this is true.
        /// </summary>
        public bool Quit => Engine.QuitRequested;

        /// <param name="settingsJson">The serialized URL fields of WebRequestManager, applied as the scene's values.</param>
        public Scene(string settingsJson)
        {
            Engine.Reset();
            // This is a static list, so it is cleared here or a second Scene would keep the tasks
            // of the first.
            tareas.listaTareas.Clear();
            Build();
            // Objects hidden while building are recorded as changes; dropping them keeps the first
            // report to what loading and the first frame do.
            GameObject.Changes.Clear();
            // FromJsonOverwrite sets only the fields named in the JSON, so fields missing from the
            // settings keep the values Build gave Web.
            JsonUtility.FromJsonOverwrite(settingsJson, Web);
            Engine.Load();
            Engine.Frame(Step);
        }

        // ---- building helpers ----

        public GameObject Obj(string name, GameObject parent = null, bool active = true)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.parent = parent.transform;
            // Hiding happens after parenting, so the object starts inactive under its parent.
            if (!active) go.SetActive(false);
            // A duplicate name overwrites the dictionary entry, so Find returns the newest object.
            Objects[name] = go;
            return go;
        }

        T With<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
        {
            var go = Obj(name, parent, active);
            // Buttons and toggles get an Image on the same object before the control itself.
            if (typeof(T) == typeof(Button) || typeof(T) == typeof(Toggle)) go.AddComponent<Image>();
            if (typeof(T) == typeof(AudioSource))
            {
                var source = go.AddComponent<AudioSource>();
                // The clip is named after the object, so Show and Describe print a name for it
                // rather than null.
                source.clip = new AudioClip { name = name };
                return source as T;
            }
            return go.AddComponent<T>();
        }

        /// <summary>
        /// Reaches private fields too; a name with no matching field makes GetField return null,
        /// and SetValue then throws.
        /// </summary>
        static void Set(object target, string field, object value) =>
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

        /// <summary>
        /// Color arrays alternate these: index 0 grey, 1 white, 2 grey again.
        /// </summary>
        static readonly Color[] Colors = { new Color(0.5f, 0.5f, 0.5f), new Color(1, 1, 1) };

        /// <summary>
        /// Gives every field of a script that the scene has not set its own placeholder object: a hidden
        /// GameObject, a control on its own object, blank art, a silent clip; arrays get the length from
        /// <see cref="Lengths"/>. Objects are named "Script.field" (arrays "Script.field.i").
        /// </summary>
        void Fill(Component script, GameObject parent = null)
        {
            string prefix = script.GetType().Name;
            foreach (var f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                // Only fields Unity would serialize (public, or marked SerializeField) are filled;
                // DeclaredOnly leaves base-class fields alone.
                if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                var current = f.GetValue(script);
                // A field the scene already set is kept, but an empty array counts as unset and is
                // replaced.
                if (current != null && !(current is Array a && a.Length == 0)) continue;
                string name = prefix + "." + f.Name;
                if (f.FieldType.IsArray)
                {
                    var type = f.FieldType.GetElementType();
                    // String and int arrays are left as they are, since no placeholder is made for
                    // them.
                    if (type == typeof(string) || type == typeof(int)) continue;
                    // The default length is 2; "ReconocimientoGrafema.Preguntas" gets 12 objects,
                    // named ".Preguntas.0" through ".Preguntas.11".
                    int n = Lengths.TryGetValue(name, out var l) ? l : 2;
                    var array = Array.CreateInstance(type, n);
                    // Make returns null for element types it does not handle, leaving that slot
                    // null.
                    for (int i = 0; i < n; i++) array.SetValue(type == typeof(Color) ? Colors[i % 2] : Make(type, name + "." + i, parent), i);
                    f.SetValue(script, array);
                }
                else if (f.FieldType != typeof(string))
                {
                    var made = Make(f.FieldType, name, parent);
                    // Fields of types Make does not handle, such as other scripts, stay null for
                    // the scene to set.
                    if (made != null) f.SetValue(script, made);
                }
            }
        }

        object Make(Type type, string name, GameObject parent)
        {
            // GameObject fields get hidden objects, while Transform fields get shown ones.
            if (type == typeof(GameObject)) return Obj(name, parent, active: false);
            if (type == typeof(Sprite) || type == typeof(Texture) || type == typeof(Texture2D)) { var o = (UnityEngine.Object)Activator.CreateInstance(type); o.name = name; return o; }
            // TMP_Text is abstract, so the concrete TextMeshProUGUI is added in its place.
            if (type == typeof(TMP_Text)) type = typeof(TextMeshProUGUI);
            if (type == typeof(Transform)) return Obj(name, parent).transform;
            // With's type argument has to be fixed at compile time, so reflection builds the call
            // for the field's type. MonoBehaviour fields fall through to null.
            if (typeof(Component).IsAssignableFrom(type) && !typeof(MonoBehaviour).IsAssignableFrom(type))
                return typeof(Scene).GetMethod(nameof(With), BindingFlags.Instance | BindingFlags.NonPublic).MakeGenericMethod(type).Invoke(this, new object[] { name, parent, true });
            return null;
        }

        /// <summary>Array lengths, as the scripts index them.</summary>
        static readonly Dictionary<string, int> Lengths = new Dictionary<string, int>
        {
            ["ReiniciarTestsScript.CLDesactivarGO"] = 11, ["ReiniciarTestsScript.RCGDesactivarGO"] = 5,
            ["ReiniciarTestsScript.LPDesactivarGO"] = 5, ["ReiniciarTestsScript.LPPDesactivarGO"] = 5,
            ["ReiniciarTestsScript.CLFDesactivarGO"] = 5, ["ReiniciarTestsScript.CLTDesactivarGO"] = 3,
            ["ReiniciarTestsScript.CODesactivarGO"] = 6, ["ReiniciarTestsScript.FLDesactivarGO"] = 4,
            ["ReiniciarTestsScript.SSDesactivarGO"] = 6, ["ReiniciarTestsScript.SiIDesactivarGO"] = 9,
            ["ReiniciarTestsScript.SiFDesactivarGO"] = 9, ["ReiniciarTestsScript.SoIDesactivarGO"] = 9,
            ["ReiniciarTestsScript.SoFDesactivarGO"] = 9, ["ReiniciarTestsScript.SinFDesactivarGO"] = 9,
            ["ComprensionLectoraFrasesButtons.imagenesFondo"] = 3,
            ["ComprensionLectoraFrases.PreguntasGO"] = 10, ["ComprensionLectoraTexto.PreguntasGO"] = 8,
            ["ReconocimientoGrafema.Preguntas"] = 12,
            ["ConocimientoLetras.audiosRetroalimentacionNombre"] = 12, ["ConocimientoLetras.audiosRetroalimentacionSonido"] = 12,
            ["ReconocimientoGrafema.audiosPreguntas"] = 12,
            ["VelocidadDenominacion.ConfirmSkipGO"] = 5, ["VelocidadDenominacion.holderEjemplos"] = 5, ["VelocidadDenominacion.imagenesEjemplos"] = 15,
            ["VelocidadDenominacion.holderImagenesActividad"] = 20, ["VelocidadDenominacion.texturasImagenesActividad"] = 15,
            ["VelocidadDenominacion.holderEjemplos2"] = 3, ["VelocidadDenominacion.AudiosInstrucciones"] = 6,
            ["FluidezDragDrop.audiosCorreccion"] = 3,
            ["FluidezNivelPalabraScript.audiosPreguntas"] = 9, ["FluidezNivelPalabraScript.audiosBotonesIzq"] = 9, ["FluidezNivelPalabraScript.audiosBotonesCentro"] = 9,
            ["FluidezNivelPalabraScript.audiosBotonesDerecha"] = 9, ["FluidezNivelPalabraScript.ImagenesIzq"] = 9, ["FluidezNivelPalabraScript.ImagenesCentro"] = 9,
            ["FluidezNivelPalabraScript.ImagenesDer"] = 9,
            ["SegmentacionSilabica.audiosPreguntas"] = 7, ["SegmentacionSilabica.BaquetasImage"] = 4,
            ["SilabaInicial.imagenesAlternativasBotonIzquierda"] = 7, ["SilabaInicial.imagenesAlternativasBotonCentro"] = 7, ["SilabaInicial.imagenesAlternativasBotonDerecha"] = 7,
            ["SilabaInicial.audiosBotonIzquierda"] = 7, ["SilabaInicial.audiosBotonCentro"] = 7, ["SilabaInicial.audiosBotonDerecha"] = 7, ["SilabaInicial.audiosInstrucciones"] = 7,
            ["SilabaFinal.imagenesAlternativasBotonIzquierda"] = 7, ["SilabaFinal.imagenesAlternativasBotonCentro"] = 7, ["SilabaFinal.imagenesAlternativasBotonDerecha"] = 7,
            ["SilabaFinal.audiosBotonIzquierda"] = 7, ["SilabaFinal.audiosBotonCentro"] = 7, ["SilabaFinal.audiosBotonDerecha"] = 7, ["SilabaFinal.audiosInstrucciones"] = 7,
            ["SonidoInicial.imagenesAlternativasBotonIzquierda"] = 7, ["SonidoInicial.imagenesAlternativasBotonCentro"] = 7, ["SonidoInicial.imagenesAlternativasBotonDerecha"] = 7,
            ["SonidoInicial.audiosBotonIzquierda"] = 7, ["SonidoInicial.audiosBotonCentro"] = 7, ["SonidoInicial.audiosBotonDerecha"] = 7, ["SonidoInicial.audiosInstrucciones"] = 7,
            ["SonidoFinal.imagenesAlternativasBotonIzquierda"] = 7, ["SonidoFinal.imagenesAlternativasBotonCentro"] = 7, ["SonidoFinal.imagenesAlternativasBotonDerecha"] = 7,
            ["SonidoFinal.audiosBotonIzquierda"] = 7, ["SonidoFinal.audiosBotonCentro"] = 7, ["SonidoFinal.audiosBotonDerecha"] = 7, ["SonidoFinal.audiosInstrucciones"] = 7,
            ["SintesisFonemica.imagenesAlternativasBotonIzquierda"] = 7, ["SintesisFonemica.imagenesAlternativasBotonCentro"] = 7, ["SintesisFonemica.imagenesAlternativasBotonDerecha"] = 7,
            ["SintesisFonemica.audiosBotonIzquierda"] = 7, ["SintesisFonemica.audiosBotonCentro"] = 7, ["SintesisFonemica.audiosBotonDerecha"] = 7, ["SintesisFonemica.audiosInstrucciones"] = 7,
        };

        // ---- running ----

        /// <summary>Runs frames for the given game time, then on while a web request is pending.</summary>
        public void Wait(float seconds)
        {
            // The half-step margin absorbs float drift: for 1 second, t runs 0, 0.05 … 0.95 and
            // stops, giving 20 frames rather than 21.
            for (float t = 0; t < seconds - Step / 2; t += Step) Engine.Frame(Step);
            // The extra frames are capped at 200 (10 seconds of game time), so a request that
            // never finishes cannot stall the command loop.
            for (int i = 0; i < 200 && Engine.Busy; i++) Engine.Frame(Step);
        }

        /// <summary>
        /// Main prints the ArgumentException's message and goes on to the next line.
        /// </summary>
        public GameObject Find(string name) =>
            Objects.TryGetValue(name, out var go) ? go : throw new ArgumentException("no object named " + name);

        /// <summary>
        /// With no method, a tap on a control: it calls what the control's onClick calls, only while the control is shown,
        /// enabled and interactable. With a method, calls it on the first script of the object that has it, as a scene event does.
        /// </summary>
        public void Call(string objectName, string method = null, string argument = null)
        {
            var go = Find(objectName);
            if (method == null)
            {
                // An object without a Button is an error. A hidden or locked button is only
                // reported, and its listeners are not run.
                var button = go.GetComponent<Button>() ?? throw new ArgumentException(objectName + " is not a button");
                if (go.activeInHierarchy && button.enabled && button.interactable) button.onClick.Invoke();
                else Console.WriteLine($"{objectName} does not respond: it is hidden or disabled");
                return;
            }
            // Components are searched in GetComponents order, with the GameObject itself last. So
            // "SetActive False" reaches GameObject.SetActive unless a script on it has a
            // one-argument SetActive.
            foreach (var c in go.GetComponents<Component>().Cast<object>().Append(go))
            {
                // Matching uses only the name and the parameter count; among same-count overloads,
                // the first one GetMethods returns wins.
                var m = c.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (argument == null ? 0 : 1));
                if (m == null) continue;
                // The text is converted to the parameter's type with the invariant culture:
                // "False" becomes a bool, and "0.5" becomes a float whatever the machine's locale.
                object[] args = argument == null ? null : new[] { Convert.ChangeType(argument, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
                // Exceptions thrown by the method come out wrapped in TargetInvocationException,
                // which is why Main prints the InnerException's message.
                m.Invoke(c, args);
                return;
            }
            throw new ArgumentException($"no method {method} on {objectName}");
        }

        /// <summary>Types text into a field, then ends the edit.</summary>
        public void Type(string field, string text)
        {
            var input = Find(field).GetComponent<TMP_InputField>();
            input.text = text;
            // The end-of-edit event receives the text exactly as set, as if the player had left
            // the field.
            input.onEndEdit.Invoke(input.text);
        }

        /// <summary>A pointer click at x on the object (for a text, the x-th visible character from its left edge).</summary>
        public void Click(string objectName, float x)
        {
            var go = Find(objectName);
            // The x offset is added to the object's world x; y is the object's own. Every click
            // handler on the object receives the same data.
            var data = new PointerEventData { position = new Vector2(go.transform.position.x + x, go.transform.position.y) };
            foreach (var handler in go.GetComponents<Component>().OfType<IPointerClickHandler>()) handler.OnPointerClick(data);
        }

        public string Show(string objectName, string field = null)
        {
            var go = Find(objectName);
            if (field != null)
            {
                foreach (var c in go.GetComponents<Component>())
                {
                    // The first component declaring a field with that name wins, private fields
                    // included.
                    var f = c.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (f != null) return $"{objectName}.{field} = {Describe(f.GetValue(c))}";
                }
                throw new ArgumentException($"no field {field} on {objectName}");
            }
            // The text comes from a TMP_Text if there is one, else from an input field; with
            // neither, the text part is left out.
            var text = go.GetComponent<TMP_Text>()?.text ?? go.GetComponent<TMP_InputField>()?.text;
            // This prints, for example, "EnterButton: shown, enabled"; a Selectable counts as
            // enabled only if it is both enabled and interactable.
            return $"{objectName}: {(go.activeInHierarchy ? "shown" : "hidden")}" + (text != null ? $", text \"{text}\"" : "")
                + (go.GetComponent<Toggle>() is Toggle t ? $", {(t.isOn ? "on" : "off")}" : "")
                + (go.GetComponent<Selectable>() is Selectable s ? $", {(s.interactable && s.enabled ? "enabled" : "disabled")}" : "");
        }

        /// <summary>
        /// Strings are matched before IEnumerable, so they print whole rather than as characters.
        /// Collections print their items recursively, and anything else prints as JSON.
        /// </summary>
        static string Describe(object value) => value switch
        {
            null => "null",
            UnityEngine.Object o => o.name,
            string or bool or int or float => Convert.ToString(value, CultureInfo.InvariantCulture),
            System.Collections.IEnumerable e => "[" + string.Join(", ", e.Cast<object>().Select(Describe)) + "]",
            _ => JsonUtility.ToJson(value),
        };

        /// <summary>Runs one command line, then one frame; returns what changed on screen.</summary>
        public string Run(string line)
        {
            // Main skips blank lines, so words[0] always exists here.
            var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            switch (words[0])
            {
                // "wait" has already run its own frames, and "quit" runs none, so neither takes
                // Do's extra frame.
                case "wait": Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); return TakeChanges();
                case "quit": Application.Quit(); return "";
            }
            string extra = Do(words);
            // One frame after each command lets its effects on the next frame be reported along
            // with the command.
            Engine.Frame(Step);
            return extra + TakeChanges();
        }

        /// <summary>One command, also as a line of a control's onClick; returns what "show" prints.</summary>
        string Do(string[] words)
        {
            switch (words[0])
            {
                // Every word after the method is joined back with spaces into one argument.
                case "call": Call(words[1], words.Length > 2 ? words[2] : null, words.Length > 3 ? string.Join(" ", words.Skip(3)) : null); break;
                case "type": Type(words[1], string.Join(" ", words.Skip(2))); break;
                // Any word other than "on" turns the toggle off.
                case "toggle": Find(words[1]).GetComponent<Toggle>().isOn = words[2] == "on"; break;
                // Both flags are set together, since a tap through Call needs both.
                case "enable": var control = Find(words[1]).GetComponent<Selectable>(); control.enabled = control.interactable = words[2] == "on"; break;
                case "click": Click(words[1], float.Parse(words[2], CultureInfo.InvariantCulture)); break;
                case "drag": Drag(words[1], words[2]); break;
                // Only "show" returns text, and Run prints it before the changes.
                case "show": return Show(words[1], words.Length > 2 ? words[2] : null) + "\n";
                default: throw new ArgumentException("unknown command " + words[0]);
            }
            return "";
        }

        /// <summary>The objects shown and hidden since the last call, one line each.</summary>
        public string TakeChanges()
        {
            // Each object's first recorded state is inverted and taken as its state before the
            // batch, while net keeps its last state.
            var net = new Dictionary<GameObject, bool>();
            var first = new Dictionary<GameObject, bool>();
            foreach (var (obj, active) in GameObject.Changes)
            {
                if (!first.ContainsKey(obj)) first[obj] = !active;
                net[obj] = active;
            }
            GameObject.Changes.Clear();
            // Only objects whose last state differs from that assumed start are reported. Hiding
            // then showing an object leaves it out, while showing it alone lists it under "shown".
            // Objects not in Objects are skipped.
            var changed = net.Where(p => first[p.Key] != p.Value && Objects.ContainsValue(p.Key)).ToList();
            var sb = new StringBuilder();
            // Names appear in the order each object first changed in this batch.
            var shown = changed.Where(p => p.Value).Select(p => p.Key.name).ToList();
            var hidden = changed.Where(p => !p.Value).Select(p => p.Key.name).ToList();
            if (shown.Count > 0) sb.AppendLine("shown: " + string.Join(", ", shown));
            if (hidden.Count > 0) sb.AppendLine("hidden: " + string.Join(", ", hidden));
            return sb.ToString();
        }
    }
}
