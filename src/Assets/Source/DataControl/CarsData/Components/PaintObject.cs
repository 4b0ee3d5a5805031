/*
 * Serializable pairing of a garage paint prefab with a Unity colour value.
 */
using Assets.Source.GarageSystem.Components;
using UnityEngine;

namespace Assets.Source.DataControl.CarsData.Components
{
    [System.Serializable]
    public struct PaintObject
    {
        public GaragePaint garagePaintPrefab;
        public Color garagePaintColor;
    }
}
