/*
 * Gives scene code a static reference to the traffic container transform; it is not kept across
 * scene loads, so a new scene's copy can take the place of the destroyed one.
 */
using Assets.Source.Utilities;
using UnityEngine;

namespace Assets.Source.Containers
{
	public class ContainerMaster : MonoBehaviour, ISingleton
	{
		public static ContainerMaster instance;

		public Transform trafficContainer;

		public void Awake()
		{
			singleton();
		}

		public void singleton()
		{
			if (instance != null)
			{
				DestroyImmediate(this.gameObject);
				return;
			}

			instance = this;
		}
	}
}
