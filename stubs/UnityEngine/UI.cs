// Stand-in for Unity's UI, events, pointer data and TextMesh Pro (not the packages themselves):
// the state the scripts set and read. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> _calls = new List<Action>();
        public void AddListener(Action call) => _calls.Add(call);
        public void Invoke() { foreach (var c in _calls.ToList()) c(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<Action<T0>> _calls = new List<Action<T0>>();
        public void AddListener(Action<T0> call) => _calls.Add(call);
        public void Invoke(T0 arg) { foreach (var c in _calls.ToList()) c(arg); }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }
    public class PointerEventData : BaseEventData { public Vector2 position; public GameObject pointerDrag; }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour { public Color color = Color.white; }
    public class Image : Graphic { public Sprite sprite; }
    public class RawImage : Graphic { public Texture texture; }

    public struct ColorBlock { public Color disabledColor; }
    public struct SpriteState { public Sprite highlightedSprite, pressedSprite, selectedSprite, disabledSprite; }

    public class Selectable : Behaviour
    {
        public static Selectable current;
        public bool interactable = true;
        public ColorBlock colors = new ColorBlock { disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f) };
        public SpriteState spriteState;
        Image _image;
        /// <summary>The button's own Image, as its target graphic.</summary>
        public Image image { get => _image ??= GetComponent<Image>() ?? gameObject.AddComponent<Image>(); set => _image = value; }
        public void Select() => current = this;
    }

    public class Button : Selectable { public UnityEvent onClick = new UnityEvent(); }
    public class Toggle : Selectable { public bool isOn; }
    public class ScrollRect : Behaviour { public float verticalNormalizedPosition = 1f; }
}

namespace TMPro
{
    public class TMP_LinkInfo
    {
        internal string id;
        internal int firstCharacter, length;
        public string GetLinkID() => id;
    }

    public class TMP_TextInfo { public TMP_LinkInfo[] linkInfo = new TMP_LinkInfo[0]; }

    public class TMP_Text : UnityEngine.UI.Graphic
    {
        string _text = "";
        public TMP_TextInfo textInfo = new TMP_TextInfo();

        /// <summary>Setting the text finds its link tags, as the text's layout would.</summary>
        public string text
        {
            get => _text;
            set
            {
                _text = value ?? "";
                var links = new List<TMP_LinkInfo>();
                int visible = 0, last = 0;
                string open = null; int start = 0;
                foreach (Match m in Regex.Matches(_text, "<(/?)link(?:=\"?([^\">]*)\"?)?>"))
                {
                    visible += Regex.Replace(_text.Substring(last, m.Index - last), "<[^>]*>", "").Length;
                    last = m.Index + m.Length;
                    if (m.Groups[1].Value == "") { open = m.Groups[2].Value; start = visible; }
                    else if (open != null) { links.Add(new TMP_LinkInfo { id = open, firstCharacter = start, length = visible - start }); open = null; }
                }
                textInfo.linkInfo = links.ToArray();
            }
        }

        /// <summary>The text without its tags, as it reads on screen.</summary>
        public string visibleText => Regex.Replace(_text, "<[^>]*>", "");
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_InputField : UnityEngine.UI.Selectable
    {
        string _text = "";
        public UnityEvent<string> onValueChanged = new UnityEvent<string>();
        public UnityEvent<string> onEndEdit = new UnityEvent<string>();
        public string text
        {
            get => _text;
            set { value ??= ""; if (_text == value) return; _text = value; onValueChanged.Invoke(value); }
        }
    }

    public static class TMP_TextUtilities
    {
        /// <summary>
        /// No renderer lays the text out here: it stands on one line from the text's transform, one unit a
        /// character, so a click at x falls on the visible character (x - left edge). Returns the link's index, or -1.
        /// </summary>
        public static int FindIntersectingLink(TMP_Text text, UnityEngine.Vector3 position, UnityEngine.Camera camera)
        {
            int character = (int)Math.Floor(position.x - text.transform.position.x);
            var links = text.textInfo.linkInfo;
            for (int i = 0; i < links.Length; i++)
                if (character >= links[i].firstCharacter && character < links[i].firstCharacter + links[i].length) return i;
            return -1;
        }
    }
}
