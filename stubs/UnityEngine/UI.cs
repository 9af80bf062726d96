// Stand-in for the engine's UI controls (UnityEngine.UI): Text, Image, Slider and Dropdown keep
// their values; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = string.Empty;
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    /// <summary>
    /// The value stays within minValue and maxValue.
    /// </summary>
    public class Slider : MonoBehaviour
    {
        private float m_value;
        private float m_maxValue = 1;

        public float minValue { get; set; }

        public float maxValue
        {
            get { return m_maxValue; }
            set
            {
                m_maxValue = value;
                this.value = m_value;
            }
        }

        public float value
        {
            get { return m_value; }
            set { m_value = Mathf.Clamp(value, minValue, maxValue); }
        }
    }

    public class Dropdown : MonoBehaviour
    {
        public class OptionData
        {
            public string text;
        }

        private int m_value;

        public List<OptionData> options { get; set; } = new List<OptionData>();

        /// <summary>
        /// The index of the chosen option, kept within the options.
        /// </summary>
        public int value
        {
            get { return m_value; }
            set { m_value = Mathf.Clamp(value, 0, Mathf.Max(0, options.Count - 1)); }
        }

        public void ClearOptions()
        {
            options.Clear();
            m_value = 0;
        }

        public void AddOptions(List<string> p_options)
        {
            p_options.ForEach(o => options.Add(new OptionData { text = o }));
        }
    }
}
