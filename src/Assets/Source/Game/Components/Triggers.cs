/*
 * Declares delegates for a parameterless trigger, for disabling with a traffic car object, and for
 * enabling.
 */
using Assets.Source.Vehicles.TrafficCars;
using UnityEngine;

namespace Assets.Source.Game.Components
{
    public delegate void onTrigger();
    public delegate void onDisableTrigger(GameObject trafficCar);
    public delegate void onEnableTrigger();
}
