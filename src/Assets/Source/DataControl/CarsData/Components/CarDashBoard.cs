/*
 * Serializable dashboard values for speed, distance and score; as ushorts, each holds 0 to 65535.
 */
using UnityEngine;

namespace Assets.Source.DataControl.CarsData.Components
{
    [System.Serializable]
    public struct CarDashBoard
    {
        public ushort actualRealSpeed;
        public ushort distanceTravelled;

        public ushort score;
    }
}
