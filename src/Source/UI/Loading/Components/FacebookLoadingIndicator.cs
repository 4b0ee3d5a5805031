/*
 * Rotates an indicator in discrete steps: every counterValue seconds it turns by angleIncrement.
 * For example, 45 degrees every 0.25 seconds makes a full turn in 2 seconds.
 */
using UnityEngine;

namespace Source.UI.Loading.Components
{
	public class FacebookLoadingIndicator : MonoBehaviour
	{
		public Transform indicator;
		public float angleIncrement = 45f;

		private float counter;
		public float counterValue = 0.25f;

		public void Start()
		{
			counter = counterValue;
		}

		public void Update()
		{
			counter -= Time.deltaTime;
			if(counter <= 0f)
			{
				counter = counterValue;
				indicator.Rotate(new Vector3(0f, 0f, angleIncrement));
			}
		}
	}
}
