/*
 * Serializable group of a vehicle's body transform, its mesh renderer and a paint colour.
 */
using Assets.Source.GarageSystem.Components;
using UnityEngine;

namespace Assets.Source.Vehicles.Components
{
    [System.Serializable]
    public struct CarBody
    {
        public Transform vehicleBodyTransform;
        public MeshRenderer vehicleMesh;
        public Color paintColor;
    }
}
