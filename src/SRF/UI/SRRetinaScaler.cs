/*
 * Once at start, switches the sibling CanvasScaler to constant pixel size with a fixed scale
 * factor when the screen density exceeds a threshold.
 */
using SRF.UI;
using UnityEngine;

namespace SRF.UI
{
    [RequireComponent(typeof(UnityEngine.UI.CanvasScaler))]
    [AddComponentMenu("SRF/UI/Retina Scaler")]
    public class SRRetinaScaler : SRMonoBehaviour
    {
        [SerializeField] private float _retinaScale = 2f;
        [SerializeField] private int _thresholdDpi = 250;

        public int ThresholdDpi
        {
            get { return _thresholdDpi; }
        }

        public float RetinaScale
        {
            get { return _retinaScale; }
        }

        void Start()
        {
            var dpi = Screen.dpi;
            // Screen.dpi is 0 when the density is unknown, and the scaler is then left as
            // configured.
            if (dpi <= 0)
            {
                return;
            }

            // The test is strictly greater than. With the defaults, 326 dpi gives scale factor 2,
            // while exactly 250 dpi leaves the existing settings.
            if (dpi > ThresholdDpi)
            {
                var scaler = GetComponent<UnityEngine.UI.CanvasScaler>();
                scaler.uiScaleMode = UnityEngine.UI.CanvasScaler.ScaleMode.ConstantPixelSize;
                scaler.scaleFactor = RetinaScale;
            }
        }
    }

}
