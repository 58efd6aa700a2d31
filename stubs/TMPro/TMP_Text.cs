// Stand-in for TextMesh Pro's TMP_Text: the text only, nothing is drawn.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : MonoBehaviour
    {
        public string text;
    }
}
