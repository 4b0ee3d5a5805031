/*
 * Cycles logo sprites behind a black overlay that fades in and out. Transition moves the overlay
 * alpha between 0 and 1; on reaching 1 it shows the next sprite, resets the zoom and reverses
 * direction, and on reaching 0 it reverses again. EnlargeImage meanwhile grows the logo scale
 * every frame, and Update clears swap after both have run.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Source.UI.Screens
{
    /// <summary>
    /// This class holds the logo screen stuff.
    /// </summary>
    public class LogoScreen : MonoBehaviour
    {
        public Sprite[] Images;
        public Image Logo;
        public Image BlackBackground;

        public float transitionSpeed;
        private float time;
        /// <summary>
        /// Alpha starts at 1 with sign +1, so the very first frame already swaps sprites and starts
        /// fading the overlay out.
        /// </summary>
        private float alpha = 1;
        private Color tempColor;

        private int sign = 1;

        private bool isTransiting = true;

        bool swap;
        int currentSprite = 0;
        Vector2 newScale = Vector2.one;

        // Use this for initialization
        public void Start()
        {
            Logo = GetComponent<Image>();
        }

        // Update is called once per frame
        public void Update()
        {
            Transition();
            EnlargeImage();

            if (swap)
            {
                swap = false;
            }

        }

        public void Transition()
        {
            if (isTransiting)
            {
                time = sign * Time.deltaTime;
                
                // With transitionSpeed 2 and a 0.016 s frame, alpha moves 0.032 per frame, so one
                // fade takes about half a second.
                alpha += time * transitionSpeed;
                alpha = Mathf.Clamp01(alpha);

                if (alpha >= 1 && !swap)
                {
                    swap = true;
                    SwapImage();

                    sign *= -1;

                    ResetSize();
                }
                else if (alpha <= 0 && !swap)
                {
                    sign *= -1;
                }
                
                // tempColor is never given RGB values, so its default zeros keep the overlay black
                // and only its alpha changes.
                tempColor.a = alpha;
                BlackBackground.color = tempColor;
            }
        }

        public void EnlargeImage()
        {
            // Scale grows by 0.01 per second on both axes, so it reaches 1.05 five seconds after
            // the last reset.
            newScale.x += Time.deltaTime * 0.01f;
            newScale.y += Time.deltaTime * 0.01f;
            Logo.rectTransform.localScale = newScale;
        }

        public void ResetSize()
        {
            newScale = Vector2.one;
        }

        public void SwapImage()
        {

            currentSprite++;

            // Wraps back to the first sprite after the last one.
            if (currentSprite == Images.Length)
            {
                currentSprite = 0;
            }

            Logo.sprite = Images[currentSprite];
        }
    }
}
