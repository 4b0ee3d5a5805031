/*
 * Tracks pointer state on a UI element for the input classes. buttonPressed follows pointer down
 * and up, buttonClicked is set by a click and cleared about 0.02 s later, and buttonToggled flips
 * on each click. Update also ramps InputValue between 0 and 1 at inputSensitivity per second,
 * upward while pressed and downward while released.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;
using Assets.Source.DataControl.SettingsData;

namespace Assets.Source.InputSystem.Components
{
    public class UIButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
    {
        [HideInInspector]
        public float inputSensitivity = 1.5f;
        private float inputValue;

        public bool buttonPressed;
        public bool buttonClicked;
        public bool buttonToggled;

        public float InputValue
        {
            get { return inputValue; }
            private set { inputValue = value; }
        }

        public void Start()
        {
            // The 1.5 default is replaced by the settings value here, so reads before Start see
            // 1.5.
            inputSensitivity = SettingsDataContainer.instance.buttonsSensitivity;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            buttonPressed = true;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            buttonPressed = false;
        }

        public void Update()
        {
            if (buttonPressed)
            {
                inputValue += Time.deltaTime * inputSensitivity;
            }
            else
            {
                inputValue -= Time.deltaTime * inputSensitivity;
            }
            inputValue = Mathf.Clamp(inputValue, 0, 1);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            buttonClicked = true;
            buttonToggled = !buttonToggled;
            // buttonClicked stays set until the coroutine resumes at least 0.02 s later, so a
            // per-frame poll such as the horn check can read it as true on one or more frames,
            // depending on frame time.
            StartCoroutine(releaseButton());
        }

        public bool getButtonDown()
        {
            return buttonClicked;
        }

        public bool getButton()
        {
            return buttonPressed;
        }

        public bool getButtonToggle()
        {
            return buttonToggled;
        }

        /// <summary>
        /// Disabling or enabling clears the pressed, clicked and InputValue state, so a button
        /// hidden mid-press does not stay held; buttonToggled keeps its value.
        /// </summary>
        public void OnDisable()
        {
            buttonPressed = false;
            buttonClicked = false;
            inputValue = 0;
        }

        public void OnEnable()
        {
            buttonPressed = false;
            buttonClicked = false;
            inputValue = 0;
        }

        IEnumerator releaseButton()
        {
            yield return new WaitForSeconds(0.02f);
            buttonClicked = false;
        }
    }
}
