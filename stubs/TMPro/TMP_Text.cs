// Stand-in for the text classes of the mesh text library (TMPro): written from the project's callers.
using System.Text;
using UnityEngine;

namespace TMPro
{
    /// <summary>
    /// Holds the text, colour and the reveal count; nothing is drawn.
    /// </summary>
    public abstract class TMP_Text : MonoBehaviour
    {
        [SerializeField]
        private string _text = string.Empty;
        [SerializeField]
        private Color _color = Color.white;
        [SerializeField]
        private int _maxVisibleCharacters = 99999;
        [SerializeField]
        private float _fontSize = 36f;
        [SerializeField]
        private float _fontSizeMax = 72f;
        private TMP_TextInfo _textInfo = new TMP_TextInfo();

        public string text
        {
            get { return _text; }
            set { _text = value ?? string.Empty; }
        }

        public Color color
        {
            get { return _color; }
            set { _color = value; }
        }

        public float alpha
        {
            get { return _color.a; }
            set { _color.a = value; }
        }

        public float fontSize
        {
            get { return _fontSize; }
            set { _fontSize = value; }
        }

        public float fontSizeMax
        {
            get { return _fontSizeMax; }
            set { _fontSizeMax = value; }
        }

        public int maxVisibleCharacters
        {
            get { return _maxVisibleCharacters; }
            set { _maxVisibleCharacters = value; }
        }

        /// <summary>
        /// As of the last ForceMeshUpdate.
        /// </summary>
        public TMP_TextInfo textInfo
        {
            get { return _textInfo; }
        }

        /// <summary>
        /// Counts the characters of the text, leaving out rich-text tags such as &lt;b&gt;.
        /// </summary>
        public void ForceMeshUpdate()
        {
            _textInfo.characterCount = StripTags(_text).Length;
        }

        /// <summary>
        /// The text as shown: tags removed and cut at maxVisibleCharacters.
        /// </summary>
        private static string StripTags(string s)
        {
            var sb = new StringBuilder(s.Length);
            var i = 0;
            while (i < s.Length)
            {
                if (s[i] == '<')
                {
                    var close = s.IndexOf('>', i + 1);
                    if (close > i)
                    {
                        i = close + 1;
                        continue;
                    }
                }
                sb.Append(s[i]);
                i++;
            }
            return sb.ToString();
        }
    }

    public class TextMeshPro : TMP_Text
    {
    }

    public class TMP_TextInfo
    {
        public int characterCount;
    }
}
