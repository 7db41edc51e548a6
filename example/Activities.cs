using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public partial class Scene
    {
        static string[] Numbered(string word, int n) => Enumerable.Range(1, n).Select(i => word + i).ToArray();

        /// <summary>Each activity's item data and the objects it shares with others, before the rest is filled in.</summary>
        void BuildActivity(Component script)
        {
            switch (script)
            {
                case ConocimientoLetras cl:
                    cl.Letras = "a e i o u m p s l t d n".Split(' ');
                    break;
                case LecturaPalabras lp:
                    lp.Palabras = Numbered("palabra", 46);
                    break;
                case LecturaPseudopalabras lpp:
                    lpp.Palabras = Numbered("pseudopalabra", 46);
                    break;
                case FluidezDragDrop fl:
                    fl.Palabras = Numbered("palabra", 34);
                    break;
                case SegmentacionSilabica ss:
                    ss.screenSegmentacionSilabica = Page(ss, "screenSegmentacionSilabica", null);
                    Reiniciar.SSPrePantalla = Page(ss, "PrePantalla", ss.screenSegmentacionSilabica, true);
                    Fill(ss, ss.screenSegmentacionSilabica);
                    ss.palabrasPreguntas = "casa, pelota, mariposa, sol, gato, zapato, elefante".Split(", ");
                    ss.silabasPregunta = new[] { 2, 3, 3, 1, 2, 3, 4 };
                    ss.textoPopUp = new[] { "¡Muy bien!", "Inténtalo otra vez" };
                    ss.BaquetaAnim1.SetActive(true);
                    ss.ConfirmRestartGO.transform.parent = WorldMap.transform;
                    Reiniciar.SSDesactivarGO = new[] { Page(ss, "Juego", ss.screenSegmentacionSilabica), ss.popUpEjemploBien, ss.popUpEjemploMal,
                        ss.ConfirmRestartGO, ss.BaquetaAnim2, Page(ss, "Ejemplo", ss.screenSegmentacionSilabica) };
                    break;
                case SilabaInicial or SilabaFinal or SonidoInicial or SonidoFinal or SintesisFonemica:
                    string name = script.GetType().Name, reset = ResetPrefix[name];
                    var intro = Page(script, "PrePantalla", null);
                    Set(Reiniciar, reset + "PrePantalla", intro);
                    Set(script, "Actividad" + name, ThreeOptions(script, intro, out var hidden));
                    Set(Reiniciar, reset + "DesactivarGO", hidden);
                    Set(script, "textosPreguntas", Numbered("pregunta ", 7));
                    break;
            }
        }

        /// <summary>The prefix of each activity's fields in ReiniciarTestsScript.</summary>
        static readonly System.Collections.Generic.Dictionary<string, string> ResetPrefix = new System.Collections.Generic.Dictionary<string, string>
        {
            ["SilabaInicial"] = "SiI", ["SilabaFinal"] = "SiF", ["SonidoInicial"] = "SoI", ["SonidoFinal"] = "SoF", ["SintesisFonemica"] = "SinF",
        };

        /// <summary>A page of an activity's screen, named "Script.page"; hidden unless said.</summary>
        GameObject Page(Component script, string page, GameObject screen, bool active = false) => Obj(script.GetType().Name + "." + page, screen, active);

        /// <summary>
        /// The screen of a phonological activity with three picture options: its intro page (already made) and
        /// the other pages its reset hides; the answer key is "izquierda", "centro" or "derecha" per item.
        /// </summary>
        GameObject ThreeOptions(Component script, GameObject intro, out GameObject[] hiddenOnReset)
        {
            var screen = Page(script, "Actividad", null);
            intro.transform.parent = screen.transform;
            intro.SetActive(true);
            Fill(script, screen);
            Set(script, "respuestasCorrectas", new[] { "centro", "izquierda", "derecha", "centro", "derecha", "izquierda", "centro" });
            var juego = Page(script, "Juego", screen);
            var get = (System.Func<string, GameObject>)(f => (GameObject)script.GetType().GetField(f).GetValue(script));
            hiddenOnReset = new[] { juego, get("popupEjemplo") }.Concat(Enumerable.Range(1, 7).Select(i => Page(script, "Pagina" + i, screen))).ToArray();
            return screen;
        }

        /// <summary>The reset script's own references.</summary>
        void BuildReiniciar()
        {
            Reiniciar.CLFButtons = Obj("ComprensionLectoraFrasesButtons", Objects["ComprensionLectoraFrases"]).AddComponent<ComprensionLectoraFrasesButtons>();
            Share(Reiniciar.CLFButtons);
            Objects["SegmentacionSilabica"].GetComponent<SegmentacionSilabica>().silabainicialPrePantalla = Reiniciar.SiIPrePantalla;
            Fill(Reiniciar.CLFButtons);
        }

        public void Drag(string piece, string target) { }
    }
}
