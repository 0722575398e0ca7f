// Stand-in for TextMesh Pro (TMPro): TextMeshProUGUI and FontStyles. Written from the project's callers; not TextMesh Pro's code.
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;

namespace TMPro
{
    /// <summary>Font style flags of a text (the project sets Normal and Bold).</summary>
    [Flags]
    public enum FontStyles
    {
        Normal = 0,
        Bold = 1
    }

    /// <summary>
    /// A UI text: keeps its text, its colour (from Graphic) and its font style.
    /// </summary>
    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
        [SerializeField] private string m_text = "";
        [SerializeField] private FontStyles m_fontStyle = FontStyles.Normal;

        public string text
        {
            get { return m_text; }
            set { m_text = value ?? ""; }
        }

        public FontStyles fontStyle
        {
            get { return m_fontStyle; }
            set { m_fontStyle = value; }
        }

        /// <summary>
        /// Sets the text from a format in which "{0}" stands for the value, "{0:N}" for the value with N decimals.
        /// </summary>
        public void SetText(string format, float arg0)
        {
            text = Regex.Replace(format ?? "", @"\{0(?::(\d+))?\}", m =>
                m.Groups[1].Success
                    ? arg0.ToString("F" + m.Groups[1].Value, CultureInfo.InvariantCulture)
                    : arg0.ToString(CultureInfo.InvariantCulture));
        }
    }
}
