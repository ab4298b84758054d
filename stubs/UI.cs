// Stand-in for Unity's UnityEngine.UI Slider and TextMeshPro's TextMeshProUGUI: the values a HUD
// shows, kept for the host to print.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        private float current;
        private float max = 1;

        public float minValue
        {
            get { return 0; }
        }

        public float maxValue
        {
            get { return max; }
            set { max = value; this.value = current; }
        }

        /// <summary>
        /// Kept between minValue and maxValue.
        /// </summary>
        public float value
        {
            get { return current; }
            set { current = System.Math.Clamp(value, minValue, max); }
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text = "";

        public void SetText(string sourceText)
        {
            text = sourceText;
        }
    }
}
