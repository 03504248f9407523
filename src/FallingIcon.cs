/*
 * A reusable floating icon that shows a number or a sprite, fades it out with DOTween and
 * deactivates itself once it is fully transparent. Deactivation is what lets IconsBurster treat it
 * as free again.
 */
namespace EvnoTra
{
    using DG.Tweening;
    using UnityEngine;
    using UnityEngine.UI;

    public class FallingIcon : MonoBehaviour
    {
        public bool UseText;
        public Text NumberText;
        public bool UseImage;
        public Image ObjectImage;

        public Color FullColor;
        private SpriteRenderer spriteRenderer;

        /// <summary>
        /// The alpha is compared exactly to 0. This works because DOFade sets the alpha to its end
        /// value of 0 when the tween finishes.
        /// </summary>
        private void Update()
        {
            if (UseText)
            {
                if (NumberText.color.a == 0)
                {
                    gameObject.SetActive(false);
                }
            }
            if (UseImage)
            {
                if (ObjectImage.color.a == 0)
                {
                    gameObject.SetActive(false);
                }
            }
        }

        public void SetAnimation()
        {
            if(UseText)
            {
                // The colour is reset to FullColor before each fade. A reused icon still at alpha
                // 0 would otherwise be switched off again on its next Update.
                NumberText.color = FullColor;
                NumberText.DOFade(0, 1);
            }
            if(UseImage)
            {
                ObjectImage.color = FullColor;
                // The image fades over 3 seconds, while the text fades over 1.
                ObjectImage.DOFade(0, 3);
            }
        }

        public void SetNumber(double value)
        {
            // The number is formatted as currency with 2 decimal places.
            NumberText.text = NumberFormater.Currency(value, 2);
        }

        public void SetImage(Sprite image)
        {
            ObjectImage.sprite = image;
        }

    }
}
