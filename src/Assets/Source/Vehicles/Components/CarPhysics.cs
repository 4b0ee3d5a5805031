/*
 * Serializable vehicle mass together with forward and side tilt amounts.
 */
using UnityEngine;

namespace Assets.Source.Vehicles.Components
{
    [System.Serializable]
    public struct CarPhysics
    {
        public float vehicleMass;
        public float forwardTiltAmount;
        public float sideTiltAmount;
    }
}
