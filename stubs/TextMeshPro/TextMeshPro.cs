// Stands in for TextMeshPro's world-space text component (TMPro.TextMeshPro): state only, nothing is drawn.
using UnityEngine;

namespace TMPro
{
    public class TextMeshPro : MonoBehaviour
    {
        public string text = "";
        public Color color = Color.white;
        public float fontSize = 36;
    }
}
