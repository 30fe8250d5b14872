/*
 * A singleton component that exposes this scene's FadeController to adventure code.
 */
using UnityEngine;

namespace PRIVEREL
{
    public class AdventureFadeManager : CalviVio.SingletonMonoBehaviour<AdventureFadeManager>
    {
        [SerializeField]
        private FadeController _controller;

        public FadeController controller { get { return _controller; } }
    }
}
