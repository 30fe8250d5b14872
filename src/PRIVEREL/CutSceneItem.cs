/*
 * Cut-scene element that plays named Animator states and swaps sprites on its listed Image
 * components, resizing each Image to fit its new sprite.
 */
using System.Collections;
using UnityEngine;
using CalviVio;
using UnityEngine.UI;
using System.Collections.Generic;

namespace PRIVEREL
{    
    /// <summary>
    /// Item
    /// </summary>
    public class CutSceneItem : MonoBehaviour
    {
        [SerializeField]
        protected Animator _animator;
        [SerializeField]
        protected List<Image> _images = new List<Image>();
        
        public IEnumerator PlayRoutine(string name)
        {
            _animator.Play(name);
            // Waits one frame so Animator.Play has taken effect before waiting on the animation.
            yield return 0;
            yield return new WaitForAnimation(_animator);
        }
        
        public Image GetImage(string name)
        {
            // Returns the first Image whose GameObject name matches, or null.
            return _images.Find(x => x.name == name);
        }
        
        public void ChangeSprite(string imageName, Sprite sprite)
        {
            var setImage = GetImage(imageName);
            if(setImage != null)
            {
                setImage.sprite = sprite;
                // Sizes the Image to the sprite's pixel rect; for example, a 128x64 sprite gives
                // sizeDelta (128, 64). An unknown imageName is ignored.
                setImage.rectTransform.sizeDelta = new Vector2(setImage.sprite.rect.width,setImage.sprite.rect.height);
            }
        }
    }
}
