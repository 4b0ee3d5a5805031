/*
 * Serializable group of the four wheel anchor transforms, so they show as one block in the
 * inspector.
 */
using UnityEngine;

namespace Assets.Source.Vehicles.Components
{
    [System.Serializable]
    public class WheelsAnchors
    {
        public Transform anchorFL;
        public Transform anchorFR;
        public Transform anchorRL;
        public Transform anchorRR;
    }
}
