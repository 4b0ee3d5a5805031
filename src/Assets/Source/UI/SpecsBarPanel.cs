/*
 * Draws three stat bars, speed, handling and braking, from values in GarageMaster. Awake checks
 * the inspector references and switches each fill image to horizontal filling; Start draws the
 * bars once and Update redraws them every half second. updateBar handles one bar: the fill length
 * comes from the current value read as a percentage, the color is blended from beginColor to
 * endColor, a marker is placed at the bar's limit and the current value is printed.
 */
using System;
using Assets.Source.DataControl.CarsData;
using Assets.Source.DataControl.VehiclesData;
using Assets.Source.GarageSystem;
using Assets.Source.UI.Base;
using UnityEngine;
using UnityEngine.UI;
using TrafficRacerUtility;

namespace Assets.Source.UI
{
    /// <summary>
    /// This class holds the car's bars win panel stuff.
    /// </summary>
    public class SpecsBarPanel : BasePanel
    {
        [Header("Speed bar elements")]
        public RectTransform speedBarParent;
        public Image speedBarFillImage;
        public Image speedBarMarkerImage;
        public Text speedBarValueText;

        [Header("Handling bar elements")]
        public RectTransform handlingBarParent;
        public Image handlingBarFillImage;
        public Image handlingBarMarkerImage;
        public Text handlingBarValueText;

        [Header("Braking bar elements")]
        public RectTransform brakingBarParent;
        public Image brakingBarFillImage;
        public Image brakingBarMarkerImage;
        public Text brakingBarValueText;

        [Header("Colors")]
        public Color beginColor = Color.green;
        public Color endColor = Color.red;

        private Color _applyColor = Color.white;

        private float _mappedValue;

        /// <summary>
        /// Counts scaled seconds, so while Time.timeScale is 0 the bars stop refreshing.
        /// </summary>
        private float _counter = 0.5f;

        public void Awake()
        {
			initializePanel ();
		}

        public void Start()
        {
            updateBar(speedBarParent, speedBarFillImage, speedBarMarkerImage, speedBarValueText, GarageMaster.instance.speedLimitVal, GarageMaster.instance.speed);
            updateBar(handlingBarParent, handlingBarFillImage, handlingBarMarkerImage, handlingBarValueText, GarageMaster.instance.handlingLimitVal, GarageMaster.instance.handling);
            updateBar(brakingBarParent, brakingBarFillImage, brakingBarMarkerImage, brakingBarValueText, GarageMaster.instance.brakingLimitVal, GarageMaster.instance.braking);
        }

        public void Update()
        {
            _counter -= Time.deltaTime;
            if (_counter <= 0) {
                _counter = 0.5f;
                updateBar(speedBarParent, speedBarFillImage, speedBarMarkerImage, speedBarValueText, GarageMaster.instance.speedLimitVal, GarageMaster.instance.speed);
                updateBar(handlingBarParent, handlingBarFillImage, handlingBarMarkerImage, handlingBarValueText, GarageMaster.instance.handlingLimitVal, GarageMaster.instance.handling);
                updateBar(brakingBarParent, brakingBarFillImage, brakingBarMarkerImage, brakingBarValueText, GarageMaster.instance.brakingLimitVal, GarageMaster.instance.braking);
            }
        }

        public override void initializePanel()
        {
			initializeBars ();
		}

		private void initializeBars() {
			// The null check only logs; the assignments below still run on whatever was assigned.
			if (speedBarParent == null || speedBarFillImage == null || speedBarMarkerImage == null || speedBarValueText == null)
			{
				UnityEngine.Debug.LogError("Some Speed bar UI element is null");
			}
			// A Filled image with the horizontal method is what lets fillAmount in updateBar
			// shorten the bar.
			speedBarFillImage.type = Image.Type.Filled;
			speedBarFillImage.fillMethod = Image.FillMethod.Horizontal;

			if (handlingBarParent == null || handlingBarFillImage == null || handlingBarMarkerImage == null || handlingBarValueText == null)
			{
				UnityEngine.Debug.LogError("Some Handling bar UI element is null");
			}
			handlingBarFillImage.type = Image.Type.Filled;
			handlingBarFillImage.fillMethod = Image.FillMethod.Horizontal;

			if (brakingBarParent == null || brakingBarFillImage == null || brakingBarMarkerImage == null || brakingBarValueText == null)
			{
				UnityEngine.Debug.LogError("Some Braking bar UI element is null");
			}
			brakingBarFillImage.type = Image.Type.Filled;
			brakingBarFillImage.fillMethod = Image.FillMethod.Horizontal;
		}

        public void updateBar(RectTransform parentTransform, Image barFillImage, Image markerImage, Text valueText, ushort garageValueMax, ushort garageValCurrent)
        {
            // The current value is read as a percentage: 75 gives fillAmount 0.75, and Image keeps
            // fillAmount within 0 to 1.
            float fillValue = garageValCurrent * 0.01f;

            Vector3 newMarkerPosition;

            if (barFillImage.fillAmount != fillValue)
            {
                barFillImage.fillAmount = fillValue;
            }

            // The current value goes through getMappedValue with ranges 0 to the limit and 0 to 1;
            // Color.Lerp clamps its blend factor, so the color never goes beyond endColor.
            _mappedValue = UtilityMethods.getMappedValue(garageValCurrent, 0, garageValueMax, 0, 1);
            _applyColor = Color.Lerp(beginColor, endColor, _mappedValue);
            if (barFillImage.color != _applyColor)
            {
                barFillImage.color = _applyColor;
            }

            float valueMax = garageValueMax;

            float parWidth = parentTransform.sizeDelta.x;
            float halfWidth = parWidth / 2;
            float posInPercent = valueMax / 100;
            // Marker x works out to limit/100 times the width minus half the width: with width 200
            // and limit 80, posX is -60, so the marker sits at x 60, which is 80 percent across a
            // bar whose pivot is centered.
            float posX = posInPercent * (-halfWidth - halfWidth) + halfWidth;
            newMarkerPosition = new Vector3(-posX, markerImage.rectTransform.localPosition.y, 0);
            markerImage.rectTransform.localPosition = newMarkerPosition;

            // The label shows the current value, not the limit.
            valueText.text = garageValCurrent.ToString();
        }
    }
}
