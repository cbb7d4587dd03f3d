// Stand-in for TextMesh Pro's TMPro.TextMeshProUGUI: a UI text label.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TextMeshProUGUI : Graphic
    {
        [SerializeField] string m_text = "";
        [SerializeField] float m_fontSize = 36;

        public string text { get => m_text; set => m_text = value; }
        /// <summary>Half the font size per character: a plain estimate of the laid-out width.</summary>
        public float preferredWidth => (m_text?.Length ?? 0) * m_fontSize * 0.5f;
    }
}
