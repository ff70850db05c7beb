// Stand-in for Unity's UI widgets (no Unity on this machine): Image, Text and Slider hold what they show.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        float fill = 1;
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    public class Slider : MonoBehaviour
    {
        [System.Serializable] public class SliderEvent : UnityEvent<float> { }
        public float minValue = 0, maxValue = 1;
        public SliderEvent onValueChanged = new SliderEvent();
        [SerializeField] float m_Value;
        public float value
        {
            get { return m_Value; }
            set { var v = Mathf.Clamp(value, minValue, maxValue); if (v == m_Value) return; m_Value = v; onValueChanged.Invoke(v); }
        }
    }
}
