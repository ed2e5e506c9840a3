// Stand-in for TextMesh Pro (TMPro): text components that hold their text and colour.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    /// <summary>
    /// The text component src uses (abstract in TextMesh Pro; concrete here so a scene placeholder can carry it).
    /// </summary>
    public class TMP_Text : MaskableGraphic
    {
        [SerializeField] private string m_text = "";

        public virtual string text
        {
            get { return m_text; }
            set { m_text = value ?? ""; }
        }

        /// <summary>The colour's alpha.</summary>
        public float alpha
        {
            get { return color.a; }
            set { Color c = color; c.a = value; color = c; }
        }
    }

    /// <summary>An input field; text is what the player typed.</summary>
    public class TMP_InputField : Selectable
    {
        [SerializeField] private string m_Text = "";

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }
    }
}
