// Stand-in for TextMesh Pro: a UI label that holds its text (rich-text tags are kept as written).
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : MaskableGraphic
    {
        public string text = "";
    }

    public class TextMeshProUGUI : TMP_Text { }
}
