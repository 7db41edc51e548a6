/*
 * Builds each activity's objects, answer keys and reset lists for a scene made in code, and plays
 * a drag-and-drop through its engine events. BuildActivity switches on the activity script's type.
 * Each case makes a screen and its pages with Page, named after the script type, and sets the item
 * data and buttons. It then calls Fill and records in the Reiniciar script the intro page and the
 * objects to hide on reset. The LecturaPalabras, LecturaPseudopalabras and three-option cases
 * reach fields by name through Set and Get. YesNo, Letters and ThreeOptions build repeated button
 * groups. BuildReiniciar must run after every activity is built.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    public partial class Scene
    {
        /// <summary>
        /// Returns word followed by 1 to n with no separator added, so Numbered("pregunta ", 3)
        /// gives "pregunta 1", "pregunta 2", "pregunta 3"; an n of 0 gives an empty array.
        /// </summary>
        static string[] Numbered(string word, int n) => Enumerable.Range(1, n).Select(i => word + i).ToArray();

        /// <summary>Each activity's item data and the objects it shares with others, before the rest is filled in.</summary>
        void BuildActivity(Component script)
        {
            // Only the listed types do anything; any other component matches no case and is left
            // untouched. Within a case, fields read from the script after its Fill call, such as
            // correction texts, popups and animation objects, are never assigned by the case
            // itself, so those reads must stay below Fill.
            switch (script)
            {
                case ConocimientoLetras cl:
                    // Twelve letters, matching the 12 that both deductions start at below and the
                    // 12 letter-knowledge entries of the answer sheet NewAnswers makes.
                    cl.Letras = "a e i o u m p s l t d n".Split(' ');
                    // The screen is made with no parent, and every later page of this case is
                    // nested under it; only the intro page is made active.
                    cl.ActividadGO = Page(cl, "ActividadGO", null);
                    Reiniciar.CLPrePantalla = Page(cl, "PrePantalla", cl.ActividadGO, true);
                    var ejemploCL = Page(cl, "Ejemplo", cl.ActividadGO);
                    var juegoCL = Page(cl, "Juego", cl.ActividadGO);
                    (cl.BotonNomCorrectoEJ, cl.BotonNomIncorrectoEJ) = YesNo(cl, "BotonNom", "EJ", "nombre", ejemploCL);
                    (cl.BotonSonCorrectoEJ, cl.BotonSonIncorrectoEJ) = YesNo(cl, "BotonSon", "EJ", "sonido", ejemploCL);
                    (cl.BotonNomCorrecto, cl.BotonNomIncorrecto) = YesNo(cl, "BotonNom", "", "nombre", juegoCL);
                    (cl.BotonSonCorrecto, cl.BotonSonIncorrecto) = YesNo(cl, "BotonSon", "", "sonido", juegoCL);
                    // The game's four answer scripts in the order name-right, name-wrong,
                    // sound-right, sound-wrong. ButtonActividad keeps their Buttons in the same
                    // order, and ButtonEJ does the same for the example's four.
                    cl.BotonesActividad = new[] { cl.BotonNomCorrecto, cl.BotonNomIncorrecto, cl.BotonSonCorrecto, cl.BotonSonIncorrecto };
                    cl.ButtonActividad = cl.BotonesActividad.Select(b => b.ThisBoton).ToArray();
                    cl.ButtonEJ = new[] { cl.BotonNomCorrectoEJ, cl.BotonNomIncorrectoEJ, cl.BotonSonCorrectoEJ, cl.BotonSonIncorrectoEJ }.Select(b => b.ThisBoton).ToArray();
                    Fill(cl, cl.ActividadGO);
                    // The feedback audio button is turned on here and is also the last entry of
                    // the reset's hide list below, so a reset hides it again.
                    cl.botonAudioRetroalimentacion.SetActive(true);
                    (cl.inEjemplo, cl.numCorrecto, cl.numIncorrecto, cl.PuntajeDescontadoNombres, cl.PuntajeDescontadoSonidos) = (true, 2, 2, 12, 12);
                    // The hide list for reset: the game and example pages, both correction texts,
                    // both selected markers, then new pages Pagina1 to Pagina4 made here and
                    // hidden, then the audio button, eleven objects in all.
                    Reiniciar.CLDesactivarGO = new[] { juegoCL, ejemploCL, cl.CorrecionTxT1, cl.CorrecionTxT2, cl.NombreSelectedGO, cl.SonidoSelectedGO }
                        .Concat(Enumerable.Range(1, 4).Select(i => Page(cl, "Pagina" + i, cl.ActividadGO))).Append(cl.botonAudioRetroalimentacion).ToArray();
                    break;
                case ReconocimientoGrafema rg:
                    // The grapheme activity's own object is tagged with its type name.
                    rg.gameObject.tag = "ReconocimientoGrafema";
                    rg.ActividadGO = Page(rg, "ActividadGO", null);
                    Reiniciar.RCGPrePantalla = Page(rg, "PrePantalla", rg.ActividadGO, true);
                    rg.EjemploGO = Page(rg, "EjemploGO", rg.ActividadGO);
                    rg.PreguntasGO = Page(rg, "PreguntasGO", rg.ActividadGO);
                    // The example's three letters are a, e and i, with a as the right one.
                    // BotonesEJ then holds these three followed by Siguiente and Audio, five
                    // buttons in all.
                    var ejemploRG = Letters(rg.EjemploGO, "Ejemplo", "a e i", "a");
                    rg.BotonesEJ = ejemploRG.Append(With<Button>("ReconocimientoGrafema.Ejemplo.Siguiente", rg.EjemploGO)).Append(With<Button>("ReconocimientoGrafema.Ejemplo.Audio", rg.EjemploGO)).ToArray();
                    // Each letter's label is a TextMeshProUGUI named after its button plus
                    // ".Texto", for example "ReconocimientoGrafema.Ejemplo.a.Texto";
                    // ToArray<TMP_Text> stores them as the base text type.
                    rg.TextoBotonesEj = ejemploRG.Select(b => With<TextMeshProUGUI>(b.gameObject.name + ".Texto", b.gameObject)).ToArray<TMP_Text>();
                    rg.Preguntas = new GameObject[12];
                    var options = new System.Collections.Generic.List<Button>();
                    for (int i = 0; i < 12; i++)
                    {
                        // Only Pregunta0 starts active. Each question offers its key letter and
                        // the next two in GraphemeKey, so question 0 shows m, s and p with m
                        // right. The options list ends with 36 buttons, three per question, in
                        // question order.
                        rg.Preguntas[i] = Page(rg, "Pregunta" + i, rg.PreguntasGO, i == 0);
                        options.AddRange(Letters(rg.Preguntas[i], "Pregunta" + i, GraphemeOptions(i), GraphemeKey[i]));
                    }
                    // Next is locked with the letters, so one question cannot be answered twice.
                    rg.BotonesActividad = options.Append(With<Button>("ReconocimientoGrafema.PreguntasGO.Siguiente", rg.PreguntasGO)).ToArray();
                    Fill(rg, rg.ActividadGO);
                    (rg.inEjemplo, rg.PuntajeDescontado) = (true, 12);
                    // Five objects are hidden on reset; Pagina1 is made here only for this list
                    // and starts hidden.
                    Reiniciar.RCGDesactivarGO = new[] { rg.EjemploGO, rg.PreguntasGO, rg.CorrecionTxT1, rg.CorrecionTxT2, Page(rg, "Pagina1", rg.ActividadGO) };
                    break;
                case VelocidadDenominacion vd:
                    vd.ScreenVelocidadDenominacion = Page(vd, "Screen", null);
                    Reiniciar.VDPrePantalla = Page(vd, "PrePantalla", vd.ScreenVelocidadDenominacion, true);
                    Fill(vd, vd.ScreenVelocidadDenominacion);
                    // Moves the errors button under the activity buttons object, both read after
                    // the Fill call just above, so the button shows and hides along with that
                    // parent.
                    vd.botonErrores.transform.parent = vd.botonesActividadGO.transform;
                    // Six texts, "instrucciones 1" to "instrucciones 6"; the trailing space in the
                    // word puts a space before each number.
                    vd.textosInstrucciones = Numbered("instrucciones ", 6);
                    vd.idActividad = "objetos";
                    (Reiniciar.VDBotones, Reiniciar.VDImgEj, Reiniciar.VDImgAct, Reiniciar.VDEj2) = (vd.botonesActividadGO, vd.ImagenesEjemploGO, vd.ImagenesActividadGO, vd.ImagenesEjemplo2GO);
                    (Reiniciar.VDMarco, Reiniciar.VDMenuvolver) = (Page(vd, "Marco", vd.ScreenVelocidadDenominacion), Page(vd, "MenuVolver", vd.ScreenVelocidadDenominacion));
                    break;
                case LecturaPalabras or LecturaPseudopalabras:
                    // LP or LPP is the prefix of the reset script's fields for this type, so Set
                    // below writes LPPrePantalla or LPPPrePantalla. Both types get 46 words,
                    // palabra1 to palabra46 or pseudopalabra1 to pseudopalabra46.
                    string reading = script is LecturaPalabras ? "LP" : "LPP";
                    Set(script, "Palabras", Numbered(reading == "LP" ? "palabra" : "pseudopalabra", 46));
                    var screenLP = Page(script, "ActividadGO", null);
                    Set(script, "ActividadGO", screenLP);
                    Set(Reiniciar, reading + "PrePantalla", Page(script, "PrePantalla", screenLP, true));
                    Fill(script, screenLP);
                    // Get casts each named field to GameObject. If a name does not exist on the
                    // script, GetField yields null and GetValue throws, so these names must match
                    // the script's public fields.
                    Set(Reiniciar, reading + "DesactivarGO", new[] { Page(script, "Juego", screenLP), Get(script, "CorrecionTxT1"), Get(script, "CorrecionTxT2"),
                        Get(script, "ConfirmRestartGO"), Page(script, "Pagina1", screenLP) });
                    break;
                case FluidezDragDrop fl:
                    fl.Palabras = Numbered("palabra", 34);
                    fl.ActividadGO = Page(fl, "ActividadGO", null);
                    Reiniciar.FLPrePantalla = Page(fl, "PrePantalla", fl.ActividadGO, true);
                    var juegoFL = Page(fl, "Juego", fl.ActividadGO);
                    // Three chests serve four targets. Trampa, the last, gets its tag and collider
                    // but reaches the continue before the arrays, so index 3 is never written.
                    fl.Cofres = new Image[3];
                    fl.CofresAbiertos = new GameObject[3];
                    // Targets sit at x = 100 * (i + 1): Animales at (100, 0), Comida at (200, 0),
                    // Persona at (300, 0) and Trampa at (400, 0), each tagged with its kind.
                    foreach (var (kind, i) in new[] { ("Animales", 0), ("Comida", 1), ("Persona", 2), ("Trampa", 3) })
                    {
                        var target = Obj("Cofre." + kind, juegoFL);
                        (target.tag, target.transform.position) = (kind, new Vector3(100 * (i + 1), 0));
                        target.AddComponent<Collider2D>();
                        if (kind == "Trampa") continue;
                        fl.Cofres[i] = target.AddComponent<Image>();
                        fl.CofresAbiertos[i] = Obj("Cofre." + kind + ".Abierto", target, false);
                    }
                    fl.PalabraDrag = Obj("FluidezDragDrop.PalabraDrag", juegoFL);
                    var home = Obj("FluidezDragDrop.PalabraDrag.Inicio", juegoFL).transform;
                    // The piece and its home object both start at (0, -100), below the targets.
                    // The home transform is the start position handed to both CollisionerSize and
                    // the drag handler.
                    home.position = fl.PalabraDrag.transform.position = new Vector3(0, -100);
                    // CollisionerSize gets the activity, the home transform and a new collider on
                    // the piece; the drag handler below gets the activity and the same home.
                    fl.CollisionerSize = fl.PalabraDrag.AddComponent<CollisionerSize>();
                    (fl.CollisionerSize.ScriptFluidez, fl.CollisionerSize.StartPosition, fl.CollisionerSize.Collider) = (fl, home, fl.PalabraDrag.AddComponent<Collider2D>());
                    var drag = fl.PalabraDrag.AddComponent<DragAndDropUIElements>();
                    (drag.ManagerActividad, drag.startPosition) = (fl, home);
                    // The drag handler's canvas field is set by name from the Canvas object, which
                    // Build makes before any activity.
                    Set(drag, "canvas", Objects["Canvas"].GetComponent<Canvas>());
                    // The Draggable component is what makes Drag below send the begin-drag to the
                    // DragController.
                    fl.PalabraDrag.AddComponent<Draggable>();
                    Fill(fl, fl.ActividadGO);
                    fl.inEjemplo = true;
                    Reiniciar.FLDesactivarGO = new[] { juegoFL, fl.CorrecionTxT1, fl.CorrecionTxT2, fl.ConfirmRestartGO };
                    break;
                case SegmentacionSilabica ss:
                    ss.screenSegmentacionSilabica = Page(ss, "screenSegmentacionSilabica", null);
                    Reiniciar.SSPrePantalla = Page(ss, "PrePantalla", ss.screenSegmentacionSilabica, true);
                    Fill(ss, ss.screenSegmentacionSilabica);
                    // Seven words, each paired by index with silabasPregunta on the next line; for
                    // example sol, at index 3, pairs with 1.
                    ss.palabrasPreguntas = "casa, pelota, mariposa, sol, gato, zapato, elefante".Split(", ");
                    ss.silabasPregunta = new[] { 2, 3, 3, 1, 2, 3, 4 };
                    ss.textoPopUp = new[] { "¡Muy bien!", "Inténtalo otra vez" };
                    // BaquetaAnim1 is switched on here, while BaquetaAnim2 is in the reset's hide
                    // list below.
                    ss.BaquetaAnim1.SetActive(true);
                    Reiniciar.SSDesactivarGO = new[] { Page(ss, "Juego", ss.screenSegmentacionSilabica), ss.popUpEjemploBien, ss.popUpEjemploMal,
                        ss.ConfirmRestartGO, ss.BaquetaAnim2, Page(ss, "Ejemplo", ss.screenSegmentacionSilabica) };
                    break;
                case ComprensionLectoraFrases clf:
                    clf.ActividadGO = Page(clf, "ActividadGO", null);
                    Reiniciar.CLFPrePantalla = Page(clf, "PrePantalla", clf.ActividadGO, true);
                    (clf.EjemploGO, clf.PreguntasGO2) = (Page(clf, "EjemploGO", clf.ActividadGO), Page(clf, "PreguntasGO2", clf.ActividadGO));
                    // Three background buttons, one per side in Sides order, each with a selected
                    // sprite named "seleccionado"; FondoBlanco is a separate sprite named
                    // "blanco". Every option made below gets this same array as its backgrounds.
                    var fondos = Sides.Select(side => With<Button>("ComprensionLectoraFrases.Fondo." + side, clf.ActividadGO)).ToArray();
                    foreach (var fondo in fondos) fondo.spriteState = new SpriteState { selectedSprite = new Sprite { name = "seleccionado" } };
                    clf.FondoBlanco = new Sprite { name = "blanco" };
                    // Makes a page's three options, one per side. Only the side equal to right is
                    // correct, and each option's name is the page name and side, for example
                    // "Pregunta4 centro".
                    ComprensionLectoraFrasesButtons[] SentenceOptions(GameObject page, string pageName, string right) => Sides.Select(side =>
                    {
                        var button = With<Button>($"ComprensionLectoraFrases.{pageName}.{side}", page);
                        var option = button.gameObject.AddComponent<ComprensionLectoraFrasesButtons>();
                        (option.CLFScript, option.Boton, option.imagenesFondo, option.posicionBoton) = (clf, button, fondos, side);
                        (option.correcto, option.nombreAlternativa) = (side == right, pageName + " " + side);
                        return option;
                    }).ToArray();
                    // The example's right answer is the centre option, and only its Buttons are
                    // kept.
                    clf.EJButtons = SentenceOptions(clf.EjemploGO, "Ejemplo", "centro").Select(o => o.Boton).ToArray();
                    clf.PreguntasGO = new GameObject[10];
                    for (int i = 0; i < 10; i++)
                    {
                        clf.PreguntasGO[i] = Page(clf, "Pregunta" + i, clf.PreguntasGO2, i == 0);
                        // The right side cycles through Sides by question: 0 izquierda, 1 centro,
                        // 2 derecha, 3 izquierda, and so on up to 9 izquierda.
                        var sentence = SentenceOptions(clf.PreguntasGO[i], "Pregunta" + i, Sides[i % 3]);
                        // Only question 0's options are kept in fields. The later questions'
                        // option components stay on their buttons but are not stored.
                        if (i != 0) continue;
                        // The left option of question 0 is the one ButtonsScript reference, shared
                        // by the activity and the reset script.
                        clf.ButtonsScript = Reiniciar.CLFButtons = sentence[0];
                        // Question 0's options, then the example's: startItem locks all six during the instruction.
                        clf.activityButtons = sentence.Select(o => o.Boton).Concat(clf.EJButtons).ToArray();
                    }
                    // Fill runs once all ten question pages and their options exist.
                    Fill(clf, clf.ActividadGO);
                    (clf.inEjemplo, clf.Responder, clf.PuntajeDescontado) = (true, true, 10);
                    Reiniciar.CLFDesactivarGO = new[] { clf.EjemploGO, clf.PreguntasGO2, clf.CorrecionTxT1, clf.CorrecionTxT2, clf.ConfirmRestartGO };
                    break;
                case ComprensionLectoraTexto clt:
                    clt.ActividadGO = Page(clt, "ActividadGO", null);
                    Reiniciar.CLTPrePantalla = Page(clt, "PrePantalla", clt.ActividadGO, true);
                    clt.TextoGO = Page(clt, "TextoGO", clt.ActividadGO);
                    clt.TextoaLeerGO = Page(clt, "TextoaLeerGO", clt.TextoGO);
                    // The show-text button starts hidden inside TextoGO, and only its GameObject
                    // is kept.
                    clt.MostrarTextoButton = With<Button>("ComprensionLectoraTexto.MostrarTextoButton", clt.TextoGO, false).gameObject;
                    clt.TextButtons = new[] { "Error", "Terminar" }.Select(n => With<Button>("ComprensionLectoraTexto.TextButtons." + n, clt.TextoGO)).ToArray();
                    clt.PreguntasActividadGO = Page(clt, "PreguntasActividadGO", clt.ActividadGO);
                    clt.PreguntasGO = new GameObject[8];
                    var answers = new System.Collections.Generic.List<Button>();
                    // Eight questions, each with options A, B and C. Question i's right letter is
                    // TextKey[i], so question 5's is C. The answers list collects all 24 buttons
                    // in question order.
                    for (int i = 0; i < 8; i++)
                    {
                        clt.PreguntasGO[i] = Page(clt, "Pregunta" + i, clt.PreguntasActividadGO, i == 0);
                        foreach (var letter in new[] { "A", "B", "C" })
                        {
                            var button = With<Button>($"ComprensionLectoraTexto.Pregunta{i}.{letter}", clt.PreguntasGO[i]);
                            var option = button.gameObject.AddComponent<ComprensionLectoraTextoButtons>();
                            (option.CLTScript, option.correcto, option.nombreAlternativa) = (clt, letter == TextKey[i], letter);
                            answers.Add(button);
                        }
                    }
                    // Question 0's options are the ones locked while the questions' instruction plays.
                    (clt.allButtons, clt.ActivityButtons) = (answers.ToArray(), answers.Take(3).ToArray());
                    Fill(clt, clt.ActividadGO);
                    (clt.reading, clt.Responder, clt.PuntajeDescontado) = (true, true, 8);
                    // This hide list, unlike the other cases', holds no correction texts or
                    // restart confirmation.
                    Reiniciar.CLTDesactivarGO = new[] { clt.PreguntasActividadGO, clt.TextoGO, clt.TextoaLeerGO };
                    break;
                case FluidezNivelPalabraScript co:
                    co.ScreenCompOral = Page(co, "Screen", null);
                    Reiniciar.COPrePantalla = Page(co, "PrePantalla", co.ScreenCompOral, true);
                    Fill(co, co.ScreenCompOral);
                    // The three answer buttons, read after the Fill call just above, are moved
                    // under screenRespuestas so they show and hide with it.
                    foreach (var answer in new[] { co.BtnIzquierda, co.BtnCentro, co.BtnDerecha }) answer.transform.parent = co.screenRespuestas.transform;
                    // Nine texts, "pregunta 1" to "pregunta 9", matching the starting deduction of
                    // 9 below.
                    co.textosInstrucciones = Numbered("pregunta ", 9);
                    co.PuntajeDescontado = 9;
                    Reiniciar.CODesactivarGO = new[] { co.screenRespuestas, co.screenHistoria, co.InstruccionesPreguntas, co.popupEjemploBien, co.popupEjemploMal, co.ConfirmRestartGO };
                    break;
                case SilabaInicial or SilabaFinal or SonidoInicial or SonidoFinal or SintesisFonemica:
                    // The type name picks the reset prefix, so SonidoFinal gives SoF and the
                    // fields written are SoFPrePantalla and SoFDesactivarGO. A type not in
                    // ResetPrefix would throw KeyNotFoundException here.
                    string name = script.GetType().Name, reset = ResetPrefix[name];
                    // The intro is made without a parent because its screen does not exist yet;
                    // ThreeOptions moves it under the screen and turns it on.
                    var intro = Page(script, "PrePantalla", null);
                    Set(Reiniciar, reset + "PrePantalla", intro);
                    // The screen goes to the field named Actividad plus the type name, for example
                    // ActividadSilabaInicial.
                    Set(script, "Actividad" + name, ThreeOptions(script, intro, out var hidden));
                    Set(Reiniciar, reset + "DesactivarGO", hidden);
                    // Seven question texts, one per entry of the seven-answer key that
                    // ThreeOptions sets.
                    Set(script, "textosPreguntas", Numbered("pregunta ", 7));
                    // The six scored items' deduction starts where their reset puts it.
                    Set(script, "PuntajeDescontado", 6);
                    break;
            }
        }

        /// <summary>A yes/no pair of letter-knowledge buttons ("…Correcto…" and "…Incorrecto…"), each the other's pair.</summary>
        (ConocimientoLetrasButtons, ConocimientoLetrasButtons) YesNo(ConocimientoLetras cl, string name, string suffix, string kind, GameObject page)
        {
            // Each button gets the shared activity, the answer kind ("nombre" or "sonido") and its
            // own Button, plus highlighted and pressed sprites named "normal" and "presionado".
            ConocimientoLetrasButtons Make(string n)
            {
                var button = With<Button>("ConocimientoLetras." + n, page);
                var script = button.gameObject.AddComponent<ConocimientoLetrasButtons>();
                (script.ManagerActividad, script.TipoRespuesta, script.ThisBoton) = (cl, kind, button);
                button.spriteState = new SpriteState { highlightedSprite = new Sprite { name = "normal" }, pressedSprite = new Sprite { name = "presionado" } };
                return script;
            }
            // Names join name, Correcto or Incorrecto, and the suffix. For "BotonNom" and "EJ"
            // these are ConocimientoLetras.BotonNomCorrectoEJ and
            // ConocimientoLetras.BotonNomIncorrectoEJ; the empty suffix gives the game's pair.
            var (yes, no) = (Make(name + "Correcto" + suffix), Make(name + "Incorrecto" + suffix));
            (yes.OtroBoton, no.OtroBoton) = (no, yes);
            return (yes, no);
        }

        /// <summary>
        /// Side names in left, centre, right order. The sentence activity takes question i's right
        /// answer as Sides[i % 3], and the three-option answer keys use the same names.
        /// </summary>
        public static readonly string[] Sides = { "izquierda", "centro", "derecha" };

        /// <summary>The right answer (A, B or C) of the text comprehension's questions 0 to 7.</summary>
        public static readonly string[] TextKey = "A B C A B C A B".Split(' ');

        /// <summary>The grapheme activity's right letter for questions 0 to 11.</summary>
        public static readonly string[] GraphemeKey = "m s p l t n d f r b c g".Split(' ');
        /// <summary>
        /// Question i's three letters are its key letter, then the next two keys, wrapping past the
        /// end; i = 10 gives "c g m". The right letter is always listed first, so its button is
        /// always the first one made.
        /// </summary>
        static string GraphemeOptions(int i) => $"{GraphemeKey[i]} {GraphemeKey[(i + 1) % 12]} {GraphemeKey[(i + 2) % 12]}";

        /// <summary>Letter option buttons "ReconocimientoGrafema.page.letter"; only the key's letter is right.</summary>
        Button[] Letters(GameObject page, string pageName, string letters, string right) => letters.Split(' ').Select(letter =>
        {
            // Button names join the page name and the letter, for example
            // ReconocimientoGrafema.Pregunta0.m. Each button gets a ReconocimientoGrafemaButtons
            // holding its letter and whether it equals right. The split is on single spaces, so a
            // double space would yield an empty letter.
            var button = With<Button>($"ReconocimientoGrafema.{pageName}.{letter}", page);
            var script = button.gameObject.AddComponent<ReconocimientoGrafemaButtons>();
            (script.nombreLetra, script.Correcta) = (letter, letter == right);
            return button;
        }).ToArray();

        /// <summary>The prefix of each activity's fields in ReiniciarTestsScript.</summary>
        static readonly System.Collections.Generic.Dictionary<string, string> ResetPrefix = new System.Collections.Generic.Dictionary<string, string>
        {
            ["SilabaInicial"] = "SiI", ["SilabaFinal"] = "SiF", ["SonidoInicial"] = "SoI", ["SonidoFinal"] = "SoF", ["SintesisFonemica"] = "SinF",
        };

        /// <summary>An object a script's field holds.</summary>
        static GameObject Get(Component script, string field) => (GameObject)script.GetType().GetField(field).GetValue(script);

        /// <summary>A page of an activity's screen, named "Script.page"; hidden unless said.</summary>
        GameObject Page(Component script, string page, GameObject screen, bool active = false) => Obj(script.GetType().Name + "." + page, screen, active);

        /// <summary>
        /// The screen of a phonological activity with three picture options: its intro page (already made) and
        /// the other pages its reset hides; the answer key is "izquierda", "centro" or "derecha" per item.
        /// </summary>
        GameObject ThreeOptions(Component script, GameObject intro, out GameObject[] hiddenOnReset)
        {
            // The screen is a new unparented page named after the type plus ".Actividad", hidden
            // like any page.
            var screen = Page(script, "Actividad", null);
            // The caller's intro is moved under the screen and activated, so it is the page that
            // shows once the screen is shown.
            intro.transform.parent = screen.transform;
            intro.SetActive(true);
            Fill(script, screen);
            // The key has one entry per item, seven in item order, matching the seven question
            // texts the caller sets.
            Set(script, "respuestasCorrectas", new[] { "centro", "izquierda", "derecha", "centro", "derecha", "izquierda", "centro" });
            var juego = Page(script, "Juego", screen);
            // Nine objects are hidden on reset: the game page, the example popup read after Fill,
            // and new hidden pages Pagina1 to Pagina7.
            hiddenOnReset = new[] { juego, Get(script, "popupEjemplo") }.Concat(Enumerable.Range(1, 7).Select(i => Page(script, "Pagina" + i, screen))).ToArray();
            return screen;
        }

        /// <summary>The reset script's own references.</summary>
        void BuildReiniciar()
        {
            // Reads values the activity cases stored in Reiniciar, such as SiIPrePantalla from the
            // SilabaInicial case, so this must run after every BuildActivity call. Build calls it
            // after the activity loop and after Share(Reiniciar).
            Objects["SegmentacionSilabica"].GetComponent<SegmentacionSilabica>().silabainicialPrePantalla = Reiniciar.SiIPrePantalla;
            var lp = Objects["LecturaPalabras"].GetComponent<LecturaPalabras>();
            (lp.ScreenPseudopalabras, lp.ManagerPseudopalabrasGO) = (Reiniciar.LPPManager.ActividadGO, Reiniciar.LPPManager.gameObject);
        }

        /// <summary>
        /// What the engine delivers for a drag of a piece onto a target and a drop: the begin-drag to the drag controller,
        /// the pointer drag to the piece's DragHandler, the trigger enter when the piece reaches the target, the drop to
        /// onDrop, and the trigger exit once the piece has gone back.
        /// </summary>
        public void Drag(string pieceName, string targetName)
        {
            // Both objects are looked up by name; the pointer position handed to the handlers is
            // the target's x and y.
            GameObject piece = Find(pieceName), target = Find(targetName);
            var data = new PointerEventData { pointerDrag = piece, position = new Vector2(target.transform.position.x, target.transform.position.y) };
            // The begin-drag is sent only when the piece carries Draggable and a DragController
            // exists in the scene.
            if (piece.GetComponent<Draggable>() != null) UnityEngine.Object.FindObjectOfType<DragController>()?.OnBeginDrag(data);
            foreach (var handler in piece.GetComponents<DragAndDropUIElements>()) handler.DragHandler(data);
            Collider2D pieceCollider = piece.GetComponent<Collider2D>(), targetCollider = target.GetComponent<Collider2D>();
            // An overlap test of two boxes centred on the objects: on each axis the centre
            // distance must be under half the sum of the collider sizes. With sizes of 50, a piece
            // at (100, 0) overlaps a target at (100, 0); a piece at (0, -100) does not, since 100
            // is not under 50.
            bool Over() => Math.Abs(piece.transform.position.x - target.transform.position.x) < (pieceCollider.size.x + targetCollider.size.x) / 2
                && Math.Abs(piece.transform.position.y - target.transform.position.y) < (pieceCollider.size.y + targetCollider.size.y) / 2;
            // Overlap is measured after the drag handlers run, so it reflects where they moved the
            // piece. If the piece never reaches the target, neither trigger is sent.
            bool entered = Over();
            if (entered) Engine.Trigger(pieceCollider, targetCollider, true);
            // Each CollisionerSize's drop runs whether or not the piece reached the target.
            foreach (var drop in piece.GetComponents<CollisionerSize>()) drop.onDrop();
            // The exit is sent only for a piece that entered and no longer overlaps after the
            // drop, as when the drop sends it back to its start.
            if (entered && !Over()) Engine.Trigger(pieceCollider, targetCollider, false);
        }
    }
}
