/*
 * Each frame, maps t through Mathf.Lerp (t clamped to 0..1) onto the range from..to, and calls the
 * onValueChange callback only when the result differs from the last value. Nothing here changes t,
 * so something outside must drive it.
 */
using UnityEngine;

namespace PRIVEREL
{
    public class ParameterAnimation : MonoBehaviour
    {
        public float value = 0.0f;
        public float oldValue = 0.0f;
        public float from = 0.0f;
        [SerializeField]
        public float to = 0.0f;
        public float t = 0.0f;

        private System.Action _onValueChange = () => { };
        public System.Action onValueChange
        {
            set { _onValueChange = value; }
        }

        void Awake()
        {
        }

        public void Setup(float from, float to)
        {
            this.from = from;
            this.to = to;
            value = from;
            // Matching oldValue to value here means the first Update fires nothing unless t
            // already maps away from the from value.
            oldValue = value;
        }

        public void Update()
        {
            value = Mathf.Lerp(from, to, t);
            if (value != oldValue)
            {
                _onValueChange();
                oldValue = value;
            }
        }
    }
}
