using UnityEngine;
using UnityEngine.EventSystems;

namespace SRF.UI
{
    /// <summary>
    /// Simple behaviour to allow UI controls to be set unselectable (i.e. avoid UI navigation issues)
    /// </summary>
    [AddComponentMenu("SRF/UI/Unselectable")]
    public sealed class Unselectable : SRMonoBehaviour, ISelectHandler
    {
        private bool _suspectedSelected;
        
        /// <summary>
        /// Only records the selection. Calling SetSelectedGameObject from inside a select event
        /// re-enters the EventSystem's selection change, which it rejects.
        /// </summary>
        public void OnSelect(BaseEventData eventData)
        {
            _suspectedSelected = true;
        }

        void Update()
        {
            if (!_suspectedSelected)
            {
                return;
            }

            // Clears only if this object is still selected, so a control chosen since then keeps
            // focus.
            if (EventSystem.current.currentSelectedGameObject == CachedGameObject)
            {
                EventSystem.current.SetSelectedGameObject(null);
            }
            _suspectedSelected = false;
        }
    }
}
