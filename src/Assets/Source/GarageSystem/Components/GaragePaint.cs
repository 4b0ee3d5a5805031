/*
 * Holds a paint option's colour together with its unlock flag and hidden price.
 */
using UnityEngine;

namespace Assets.Source.GarageSystem.Components
{
    public class GaragePaint : MonoBehaviour
    {
        public Color paintColor;

        [ShowOnly]
        public bool isUnlocked;
        [HideInInspector]
        public ushort price;
    }
}
