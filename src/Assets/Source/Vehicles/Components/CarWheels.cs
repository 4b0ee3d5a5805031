/*
 * Serializable list of axles together with the angle the wheels turn by.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Source.Vehicles.Components
{
    [System.Serializable]
    public struct CarWheels
    {
        [SerializeField]
        public List<Axle> axles;
        public float wheelTurnAngle;
    }
}
