// Stand-in for TextMesh Pro (TMPro): text components that keep their text, colour, face colour
// and font size; the start shows their text. Written from the game's calls.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : MonoBehaviour
    {
        [SerializeField] string textValue = "";
        [SerializeField] Color textColor = Color.white;
        [SerializeField] Color textFaceColor = Color.white;
        [SerializeField] float textFontSize = 2;

        public string text { get => textValue; set => textValue = value; }
        public Color color { get => textColor; set => textColor = value; }
        public Color faceColor { get => textFaceColor; set => textFaceColor = value; }
        public float fontSize { get => textFontSize; set => textFontSize = value; }
    }

    public class TextMeshPro : TMP_Text { }

    public class TextMeshProUGUI : TMP_Text { }
}
