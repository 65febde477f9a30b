// Stand-in for TextMeshPro (namespace TMPro: TMP_Text, TextMeshProUGUI, TMP_Dropdown, and the
// enums with Unity's values) (Unity is not on this machine; README, "Stand-ins"). State only: the text,
// colour and layout settings are kept; nothing is rendered.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public enum HorizontalAlignmentOptions { Left = 0x1, Center = 0x2, Right = 0x4, Justified = 0x8, Flush = 0x10, Geometry = 0x20 }
    public enum FontWeight { Thin = 100, ExtraLight = 200, Light = 300, Regular = 400, Medium = 500, SemiBold = 600, Bold = 700, Heavy = 800, Black = 900 }

    public abstract partial class TMP_Text : MaskableGraphic
    {
        [SerializeField] protected string m_text = "";
        [SerializeField] protected float m_fontSize = 36f;

        public virtual string text { get => m_text; set { m_text = value ?? ""; SetVerticesDirty(); } }
        /// <summary>No font metrics here: a character is taken as half the font size wide, a line as the size high.</summary>
        public float preferredWidth
        {
            get { float w = 0f; foreach (var l in m_text.Split('\n')) w = Mathf.Max(w, l.Length * m_fontSize * 0.5f); return w; }
        }
        public float preferredHeight => m_text.Split('\n').Length * m_fontSize;
    }

    public partial class TextMeshProUGUI : TMP_Text { }

    public partial class TMP_Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
            public OptionData(Sprite image) { this.image = image; }
            public string text;
            public Sprite image;
        }
        [Serializable] public class DropdownEvent : UnityEvent<int> { }

        [SerializeField] TMP_Text m_CaptionText;
        [SerializeField] int m_Value;
        [NonSerialized] List<OptionData> m_Options = new List<OptionData>();
        [NonSerialized] DropdownEvent m_OnValueChanged = new DropdownEvent();

        public int value
        {
            get => m_Value;
            set
            {
                int v = Mathf.Clamp(value, 0, Math.Max(0, m_Options.Count - 1));
                if (m_Value == v) return;
                m_Value = v; RefreshShownValue(); m_OnValueChanged.Invoke(m_Value);
            }
        }
        public void RefreshShownValue()
        {
            if (m_CaptionText != null) m_CaptionText.text = m_Value < m_Options.Count ? m_Options[m_Value].text ?? "" : "";
        }
        public void AddOptions(List<string> options) { foreach (var s in options) m_Options.Add(new OptionData(s)); RefreshShownValue(); }
        public void ClearOptions() { m_Options.Clear(); m_Value = 0; RefreshShownValue(); }
    }
}
