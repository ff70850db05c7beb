// Stand-in for Unity's UI widgets (no Unity on this machine): Image, Text and Slider hold what they show.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        float fill = 1;
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    public class Slider : MonoBehaviour
    {
        float val;
        public float value { get { return val; } set { val = Mathf.Clamp01(value); } }
    }
}
