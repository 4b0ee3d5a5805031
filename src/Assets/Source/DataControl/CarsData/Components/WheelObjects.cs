/*
 * Serializable pairing of a garage wheel prefab with an icon sprite, in a struct named
 * WheelObjects.
 */
using Assets.Source.GarageSystem.Components;
using UnityEngine;

namespace Assets.Source.DataControl.CarsData.Components
{
    [System.Serializable]
    public struct WheelObjects
    {
        public GarageWheel garageWheelPrefab;
        public Sprite wheelIconSprite;
    }
}
