/*
 * Sits on a garage car prefab and holds its body renderer, parts parent and wheel anchors. It also
 * keeps per-corner lists of wheel variants and hidden stat, unlock and price values. visibleWheels
 * shows one wheel variant at each corner, and getPaint and setPaint read and change the body
 * colour. The race player creator copies the renderer, parts parent and anchors from it, then
 * removes it.
 */
using Assets.Source.Vehicles.Components;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Source.GarageSystem.Components
{
	[System.Serializable]
	public class GarageCar : MonoBehaviour
	{

        public MeshRenderer bodyMeshObject;
        public Transform partsParentTransform;

		[HideInInspector]
		public ushort speedDefalutVal;
		[HideInInspector]
		public ushort speedLimitVal;
		[HideInInspector]
		public ushort speed;

		[HideInInspector]
		public ushort handlingDefaultVal;
		[HideInInspector]
		public ushort handlingLimitVal;
		[HideInInspector]
		public ushort handling;

		[HideInInspector]
		public ushort brakingDefaultVal;
		[HideInInspector]
		public ushort brakingLimitVal;
		[HideInInspector]
		public ushort braking;

		[HideInInspector]
		public bool isUnlocked;
		[HideInInspector]
		public ushort price;

		[SerializeField]
		public WheelsAnchors wheelsAnchors;

		[HideInInspector]
		public List<GameObject> wheelsFL = new List<GameObject>();
		[HideInInspector]
		public List<GameObject> wheelsFR = new List<GameObject>();
		[HideInInspector]
		public List<GameObject> wheelsRL = new List<GameObject>();
		[HideInInspector]
		public List<GameObject> wheelsRR = new List<GameObject>();

		public WheelsAnchors getResourceObject()
		{
			return wheelsAnchors;
		}

		/// <summary>
		/// Shows the wheel at index in each corner list and hides the others, calling SetActive
		/// only when the state changes. The count comes from wheelsFL alone, so every list needs at
		/// least that many entries. Example: with three variants, index 5 is clamped to 2; with
		/// none, count minus 1 wraps to 255 and the loops do not run.
		/// </summary>
		public void visibleWheels(byte index)
		{
			byte count;

			// FL
			count = (byte)wheelsFL.Count;

			if (index > (byte)(count - 1))	// count is one-based, index is zero-based
			{
				index = (byte)(count - 1);	// zero-based transform
			}

			if (index < 0)
			{
				index = 0;
			}

			for (byte i = 0; i < count; i++)
			{
				if (i != index)
				{
					if (wheelsFL[i].activeSelf)
						wheelsFL[i].SetActive(false);
				}
				else
				{
					if (!wheelsFL[i].activeSelf)
						wheelsFL[i].SetActive(true);
				}
			}

			// FR
			for (byte i = 0; i < count; i++)
			{
				if (i != index)
				{
					if (wheelsFR[i].activeSelf)
						wheelsFR[i].SetActive(false);
				}
				else
				{
					if (!wheelsFR[i].activeSelf)
						wheelsFR[i].SetActive(true);
				}
			}

			// RL
			for (byte i = 0; i < count; i++)
			{
				if (i != index)
				{
					if (wheelsRL[i].activeSelf)
						wheelsRL[i].SetActive(false);
				}
				else
				{
					if (!wheelsRL[i].activeSelf)
						wheelsRL[i].SetActive(true);
				}
			}

			// RR
			for (byte i = 0; i < count; i++)
			{
				if (i != index)
				{
					if (wheelsRR[i].activeSelf)
						wheelsRR[i].SetActive(false);
				}
				else
				{
					if (!wheelsRR[i].activeSelf)
						wheelsRR[i].SetActive(true);
				}
			}
		}

		public Color getPaint()
		{
			return bodyMeshObject.material.color;
		}

		/// <summary>
		/// Assigning through material changes this renderer's own material instance, not the shared
		/// asset.
		/// </summary>
		public void setPaint(Color paint, int index)
		{
			if (bodyMeshObject.material.color != paint)
			{
				bodyMeshObject.material.color = paint;
			}
		}

	}
}
