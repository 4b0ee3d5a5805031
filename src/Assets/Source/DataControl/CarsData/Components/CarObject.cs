/*
 * Serializable holder for the garage car prefab of a car entry.
 */
using Assets.Source.GarageSystem.Components;
using UnityEngine;

namespace Assets.Source.DataControl.CarsData.Components
{
    [System.Serializable]
    public struct CarObject
    {
        public GarageCar garageCarPrefab;
    }
}
