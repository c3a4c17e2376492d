// Stand-in for TextMesh Pro's UI text (TMPro, not rebuilt): the text is kept, nothing is drawn.
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        private string m_Text = "";

        public string text
        {
            get => m_Text;
            set => m_Text = value ?? "";
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
