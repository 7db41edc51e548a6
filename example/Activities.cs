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
                case SilabaInicial s: s.textosPreguntas = Numbered("pregunta", 7); break;
                case SilabaFinal s: s.textosPreguntas = Numbered("pregunta", 7); break;
                case SonidoInicial s: s.textosPreguntas = Numbered("pregunta", 7); break;
                case SonidoFinal s: s.textosPreguntas = Numbered("pregunta", 7); break;
                case SintesisFonemica s: s.textosPreguntas = Numbered("pregunta", 7); break;
            }
        }

        /// <summary>The reset script's own references.</summary>
        void BuildReiniciar()
        {
            Reiniciar.CLFButtons = Obj("ComprensionLectoraFrasesButtons", Objects["ComprensionLectoraFrases"]).AddComponent<ComprensionLectoraFrasesButtons>();
            Share(Reiniciar.CLFButtons);
            Fill(Reiniciar.CLFButtons);
        }

        public void Drag(string piece, string target) { }
    }
}
