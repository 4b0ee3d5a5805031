/*
 * Drives a loading indicator that stays visible for a set time after Start. While it is shown,
 * each frame spins the panel and fills, then drains, a radial image. Update keeps the anchor
 * object's active state matched to the shown flag, so clearing the flag hides the anchor and stops
 * the animation.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Source.UI.Loading.Base;

namespace Assets.Source.Loading
{
	public class Indicator : MonoBehaviour
	{
		public Image loadingIndicator;
		public GameObject anchorIndicator;
		public Transform loadingPanel;

		private float fillAmount;
		private bool isFilled;
		public float loadingScreenDuration = 3f;

		public float fillSpeed = 2f;
		public float rotationSpeed = 30f;

		private bool isLoadingShown = true;
		private float duration;

		public void Start()
		{
			// Keep the configured time here, because loadingScreenDuration is counted down and
			// then restored from this value after each showing.
			duration = loadingScreenDuration;
			showLoading(true);
		}

		public void Update()
		{
			if(anchorIndicator.activeSelf != isLoadingShown)
			{
				anchorIndicator.SetActive(isLoadingShown);
			}
			if (isLoadingShown)
			{
				updateIndicator();
			}
		}

		private void updateIndicator()
		{
			loadingPanel.Rotate(new Vector3(0, 0, rotationSpeed) * Time.deltaTime, Space.World);
			if (!isFilled)
			{
				// With fillSpeed 2 the image goes from empty to full in 0.5 seconds and back in
				// another 0.5, so one cycle takes a second.
				fillAmount += Time.deltaTime * fillSpeed;
				loadingIndicator.fillAmount = fillAmount;
				if (fillAmount >= 1f)
				{
					isFilled = true;
					loadingIndicator.fillClockwise = true;
				}
			}
			// Not an else: the frame that reaches full also starts draining, and the fill
			// direction flips with it.
			if (isFilled)
			{
				fillAmount -= Time.deltaTime * fillSpeed;
				loadingIndicator.fillAmount = fillAmount;
				if (fillAmount <= 0f)
				{
					isFilled = false;
					loadingIndicator.fillClockwise = false;
				}
			}
			loadingScreenDuration -= Time.deltaTime;
			if(loadingScreenDuration <= 0f)
			{
				isLoadingShown = false;
				loadingScreenDuration = duration;
			}
		}

		public void showLoading(bool isOn)
		{
			isLoadingShown = isOn;
		}
	}
}
